/*
 * Request surface shared by the switcher, the singleton and the per-type pools: Add returns the
 * plugin for a connection string, and the other four forward a request.
 */
using com.mireto.pyrusium.contracts;

namespace com.mireto.pyrusconnect.edge
{
    public interface IAdapterPool
    {
        IPlugin Add(string connectionString);
        string Get(RequestParams requestParams);
        string Post(RequestParams requestParams);
        void Put(RequestParams requestParams);
        void Delete(RequestParams requestParams);
    }
}

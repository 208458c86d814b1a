/*
 * Adds runtime configuration to the request operations of an adapter pool.
 */
namespace com.mireto.pyrusconnect.edge
{
    public interface IAdapterFactory : IAdapterPool
    {
        void Config(string configUrl);
    }
}

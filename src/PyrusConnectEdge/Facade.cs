/*
 * Async entry points take loosely typed input, either a string or an object array. They turn it
 * into a connection string or RequestParams and run the work on a thread-pool task against the
 * process-wide SingletonClinical. When the input carries no connection string, the one given to
 * the constructor is used. Put, Delete and Config complete with a null result.
 */
using System;
using System.Threading.Tasks;

namespace com.mireto.pyrusconnect.edge
{
    public class Facade
    {
        private readonly string _defaultConnectionString;

        public Facade() { }

        public Facade(string connectionString)
        {
            _defaultConnectionString = connectionString;
        }

        /// <summary>
        /// Replaces the singleton's switcher for the whole process, so every Facade instance is
        /// affected, not just this one.
        /// </summary>
        public Facade(IAdapterFactory switcher, string connectionString = null)
            : this(connectionString)
        {
            SingletonClinical.Instance.UseSwitcher(switcher);
        }


        public async Task<Object> Name(object input)
        {
            // Accepts "adapter=Mock" or ["adapter=Mock"]; null or an empty array falls back to the
            // default. Add creates or reuses the plugin, and only its Name is returned.
            string connectionString = RequestParams.AsSingleString(input) ?? _defaultConnectionString;

            return await Task.Factory.StartNew(() =>
                    SingletonClinical.Instance.Add(connectionString).Name);
        }

        public async Task<Object> Version(object input)
        {
            string connectionString = RequestParams.AsSingleString(input) ?? _defaultConnectionString;

            return await Task.Factory.StartNew(() =>
                    SingletonClinical.Instance.Add(connectionString).Version);
        }

        public async Task<Object> Get(object input)
        {
            // Get and Delete expect [url, connectionString?, headersJson?]. Post and Put put the
            // body second. A parsing error faults the returned task before any work is queued.
            var taskParams = RequestParams.Create(input, _defaultConnectionString, false);

            return await Task.Factory.StartNew(() =>
                SingletonClinical.Instance.Get(taskParams));
        }

        public async Task<Object> Post(object input)
        {
            var taskParams = RequestParams.Create(input, _defaultConnectionString, true);

            return await Task.Factory.StartNew(() =>
                SingletonClinical.Instance.Post(taskParams));
        }

        public async Task<Object> Put(object input)
        {
            var taskParams = RequestParams.Create(input, _defaultConnectionString, true);

            return await Task.Factory.StartNew<String>(() =>
            {
                SingletonClinical.Instance.Put(taskParams);
                return null;
            });
        }

        public async Task<Object> Delete(object input)
        {
            var taskParams = RequestParams.Create(input, _defaultConnectionString, false);

            return await Task.Factory.StartNew<String>(() =>
            {
                SingletonClinical.Instance.Delete(taskParams);
                return null;
            });
        }

        public async Task<Object> Config(object input)
        {
            // The settings apply to the shared singleton, so cache and expiry change for all
            // callers.
            String configUrl = RequestParams.AsSingleString(input);
            return await Task.Factory.StartNew<String>(() =>
            {
                SingletonClinical.Instance.Config(configUrl);
                return null;
            });
        }
    }
}

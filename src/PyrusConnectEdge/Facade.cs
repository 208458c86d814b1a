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

        public Facade(IAdapterFactory switcher, string connectionString = null)
            : this(connectionString)
        {
            SingletonClinical.Instance.UseSwitcher(switcher);
        }


        public async Task<Object> Name(object input)
        {
            string connectionString = RequestParams.AsSingleString(input) ?? _defaultConnectionString;
        
            var connectionString2 = connectionString; 
            var ck = await Task.Factory.StartNew(() => 
                    SingletonClinical.Instance.Add(connectionString2).Name);

            return ck;
        }

        public async Task<Object> Version(object input)
        {
            string connectionString = RequestParams.AsSingleString(input) ?? _defaultConnectionString;

            var connectionString2 = connectionString;
            var version = await Task.Factory.StartNew(() =>
                    SingletonClinical.Instance.Add(connectionString2).Version);

            return version;
        }

        public async Task<Object> Get(object input)
        {
            var taskParams = RequestParams.Create(input, _defaultConnectionString, false);

            var getResult = await Task.Factory.StartNew(() =>
                SingletonClinical.Instance.Get(taskParams));

            return getResult;
        }

        public async Task<Object> Post(object input)
        {
            var taskParams = RequestParams.Create(input, _defaultConnectionString, true);

            var postResult = await Task.Factory.StartNew(() =>
                SingletonClinical.Instance.Post(taskParams));

            return postResult;
        }

        public async Task<Object> Put(object input)
        {
            var taskParams = RequestParams.Create(input, _defaultConnectionString, true);

            var putResult = await Task.Factory.StartNew<String>(() =>
            {
                SingletonClinical.Instance.Put(taskParams);
                return null;
            });

            return putResult;
        }

        public async Task<Object> Delete(object input)
        {
            var taskParams = RequestParams.Create(input, _defaultConnectionString, false);

            var putResult = await Task.Factory.StartNew<String>(() =>
            {
                SingletonClinical.Instance.Delete(taskParams);
                return null;
            });

            return putResult;
        }

        public async Task<Object> Config(object input)
        {
            String configUrl = RequestParams.AsSingleString(input);
            var putResult = await Task.Factory.StartNew<String>(() =>
            {
                SingletonClinical.Instance.Config(configUrl);
                return null;
            });
            return putResult;
        }
    }
}

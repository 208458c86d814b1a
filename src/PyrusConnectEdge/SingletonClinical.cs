/*
 * Process-wide holder that forwards every request to a replaceable IAdapterFactory, which defaults
 * to a new AdapterSwitcher. The static constructor creates the single instance. UseSwitcher swaps
 * the target for every later call from any Facade.
 */
using Common;

namespace com.mireto.pyrusconnect.edge
{
    public sealed class SingletonClinical : IAdapterFactory
    {
        private static readonly SingletonClinical TheInstance;

        private IAdapterFactory _switcher;

        static SingletonClinical()
        {
            TheInstance = new SingletonClinical();
        }

        /// <summary>
        /// Private by default, so the static instance is the only one.
        /// </summary>
        SingletonClinical()
        {
            _switcher = new AdapterSwitcher();
        }

        /// <summary>
        /// After the swap, the previous switcher and its pools are no longer used through this
        /// class.
        /// </summary>
        public void UseSwitcher(IAdapterFactory switcher)
        {
            _switcher = switcher;
        }

        public static SingletonClinical Instance
        {
            get
            {
                return TheInstance;
            }
        }

        public com.mireto.pyrusium.contracts.IPlugin Add(string connectionString)
        {
            return _switcher.Add(connectionString);
        }

        public string Get(RequestParams requestParams)
        {
            return _switcher.Get(requestParams);
        }

        public string Post(RequestParams requestParams)
        {
            return _switcher.Post(requestParams);
        }

        public void Put(RequestParams requestParams)
        {
            _switcher.Put(requestParams);
        }

        public void Delete(RequestParams requestParams)
        {
            _switcher.Delete(requestParams);
        }

        public void Config(string configUrl)
        {
            _switcher.Config(configUrl);
        }
    }
}

/*
 * Routes each request to a pool of clinical-system adapters chosen by the "adapter" key of its
 * connection string. Pools are created on first use, one per adapter type, and kept in a
 * concurrent dictionary. Every request method resolves the adapter type (EmisWeb when the key is
 * absent), gets or creates that pool, and forwards the call. Config reads query-string style
 * settings: it switches the shared StringCache and, when an expiry is given, stores it and clears
 * all pools. Pools read the expiry only when they are built, so clearing them makes the new value
 * take effect.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using Common;
// ReSharper disable ArrangeThisQualifier

namespace com.mireto.pyrusconnect.edge
{
    public class AdapterSwitcher : IAdapterFactory
    {
        private readonly ConcurrentDictionary<AdapterType, ClinicalSystemPool> _clinicalSystemPools;
        /// <summary>
        /// Expiry in minutes passed to each pool when it is created. It stays 0 until Config sets
        /// it, and pools treat 0 as their 1440-minute default and a negative value as never
        /// expiring.
        /// </summary>
        protected int AdapterExpiryMinutes;

        public AdapterSwitcher()
        {
            _clinicalSystemPools = new ConcurrentDictionary<AdapterType, ClinicalSystemPool>();
        }

        public int PoolCount
        {
            get
            {
                return _clinicalSystemPools.Count;
            }
        }

        public void Reset()
        {
            _clinicalSystemPools.Clear();
        }

        public com.mireto.pyrusium.contracts.IPlugin Add(string connectionString)
        {
            var pool = GetClinicalSystemPool(connectionString);
            return pool.Add(connectionString);
        }

        public string Get(RequestParams requestParams)
        {
            var pool = GetClinicalSystemPool(requestParams.ConnectionString);
            return pool.Get(requestParams);
        }

        public string Post(RequestParams requestParams)
        {
            var pool = GetClinicalSystemPool(requestParams.ConnectionString);
            return pool.Post(requestParams);
        }

        public void Put(RequestParams requestParams)
        {
            var pool = GetClinicalSystemPool(requestParams.ConnectionString);
            pool.Put(requestParams);
        }

        public void Delete(RequestParams requestParams)
        {
            var pool = GetClinicalSystemPool(requestParams.ConnectionString);
            pool.Delete(requestParams);
        }

        public void Config(string configUrl)
        {
            // Example: "cfg?adapterCache=true&adapterExpiry=30" yields ADAPTERCACHE=TRUE and
            // ADAPTEREXPIRY=30. Without exactly one '?', the whole string is parsed as the query.
            // Upper-casing makes both keys and values case-insensitive. Only the text between the
            // first and second '=' is kept as the value. A key repeated in the query makes
            // ToDictionary throw.
            var parts = configUrl.Split('?');
            var urlParts = parts.Length == 2 ? parts[1] : configUrl;
            var ucParts = urlParts.ToUpperInvariant().Split('&');
            var keyValuePairs = ucParts.Where(kvp => kvp.Contains('='))
                .Select(kvp => kvp.Split('='))
                .ToDictionary(kvp => kvp[0], kvp => kvp[1]);
            if (keyValuePairs.ContainsKey("ADAPTERCACHE"))
            {
                StringCache.Enabled = keyValuePairs["ADAPTERCACHE"] == "TRUE";
            }
            if (keyValuePairs.ContainsKey("ADAPTEREXPIRY"))
            {
                // A value that doesn't parse sets the field to 0, which means the default expiry.
                // Reset is needed because existing pools captured the old expiry at creation;
                // clearing them also drops every cached adapter.
                Int32.TryParse(keyValuePairs["ADAPTEREXPIRY"], out AdapterExpiryMinutes);
                Reset();
            }
        }

        protected ClinicalSystemPool GetClinicalSystemPool(string connectionString)
        {
            AdapterType adapterType = GetClinicalSystemType(connectionString);

            return GetClinicalSystemPool(adapterType);
        }

        private static AdapterType GetClinicalSystemType(string connectionString)
        {
            // Enum.TryParse with ignoreCase accepts "tppsystmone". It also accepts a numeric
            // string, including one that names no member, and such a value later reaches the
            // NotImplementedException branch when a pool builds its adapter.
            var adapterString = GetValueForKey(connectionString, "adapter", AdapterType.EmisWeb.ToString());

            AdapterType adapterType;

            if (!Enum.TryParse(adapterString, true, out adapterType))
            {
                throw new ArgumentException("The connection string contains an invalid adapter type");
            }

            return adapterType;
        }

        private ClinicalSystemPool GetClinicalSystemPool(AdapterType adapterType)
        {
            // Under contention GetOrAdd may run the factory more than once, but only one pool per
            // type is stored and returned to all callers. Building a pool does not build an
            // adapter.
            return _clinicalSystemPools.GetOrAdd(adapterType, CreateClinicalSystemPool);
        }

        private static string GetValueForKey(string connectionString, string key, string defaultValue = null)
        {
            try
            {
                // DbConnectionStringBuilder parses "adapter=Mock;..." pairs and looks keys up
                // case-insensitively. A malformed string throws ArgumentException, which is
                // rewrapped with a plainer message.
                var builder = new System.Data.Common.DbConnectionStringBuilder { ConnectionString = connectionString };

                return builder.ContainsKey(key) ? builder[key].ToString() : defaultValue;
            }
            catch (ArgumentException argEx)
            {
                throw new ArgumentException("Invalid connection string", argEx);
            }
            
        }
        private ClinicalSystemPool CreateClinicalSystemPool(AdapterType adapterType)
        {
            // TppSystmOne gets the single-instance pool, whose entry points all run under one
            // lock. Every other type gets a ClinicalSystemList.
            return IsSynchronous(adapterType) ? ClinicalSystemSingleInstance.Create(adapterType, AdapterExpiryMinutes)
                                              : ClinicalSystemList.Create(adapterType, AdapterExpiryMinutes);
        }
        private static bool IsSynchronous(AdapterType adapterType)
        {
            return adapterType == AdapterType.TppSystmOne;
        }
    }
}

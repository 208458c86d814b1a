/*
 * Base for pools that hand out clinical-system plugins per connection string. It holds the adapter
 * type and the cache expiry, and builds a new ClinicalSystem around the adapter matching the type.
 * Each request method looks up or creates the plugin through GetClinicalSystem, then forwards the
 * URL, data and headers to it. Subclasses decide how plugins are stored, reused, counted and
 * reset.
 */
using System;
using ClinicalSystemWrapper;
using com.mireto.pyrusium.contracts;
using Common;
using EmisAdapter;
using EmisAdapter.EmisFhir1;
using Moq;

// ReSharper disable ArrangeThisQualifier

namespace com.mireto.pyrusconnect.edge
{
    public abstract class ClinicalSystemPool : IAdapterPool
    {
        /// <summary>
        /// Used when the requested expiry is 0; 1440 minutes is one day.
        /// </summary>
        protected const int DefaultCacheExpiryMinutes = 1440;

        protected readonly TimeSpan CacheExpiry;

        public abstract long Count { get; }

        public AdapterType AdapterType { get; protected set; }

        public abstract void Reset();
        
        /// <summary>
        /// Builds a new adapter on every call, with no reuse here; caching is left to the subclass.
        /// Any value outside the named members falls to the default branch.
        /// </summary>
        protected ClinicalSystem CreateClinicalSystem(string connectionString)
        {
            IClinicalSystemAdapter adapter;
            // ReSharper disable once SwitchStatementMissingSomeCases
            switch (AdapterType)
            {
                case AdapterType.Mock:
                    adapter = MockFactory.CreateClinicalSystemAdapter(connectionString);
                    break;
                case AdapterType.EmisWeb:
                    adapter = new EmisWebAdapter(new EmisJsonConverter1(), connectionString);
                    break;
                case AdapterType.InpsVision:
                    adapter = new InpsAdapter.InpsVisionAdapter(connectionString);
                    break;
                case AdapterType.TppSystmOne:
                    adapter = new TppAdapter.TppSystmOneAdapter(connectionString);
                    break;
                case AdapterType.VisionApi:
                    adapter = new VisionRestApiAdapter.VisionAdapter(connectionString);
                    break;
                default:
                    throw new NotImplementedException("Adapter type (%s) not implemented");
            }
            return new ClinicalSystem(adapter);
        }

        protected ClinicalSystemPool(AdapterType adapterType, int cacheExpiryMinutes)
        {
            // Mapping example: 0 gives 1440 minutes, 30 gives 30 minutes, and -5 gives
            // TimeSpan.MaxValue so cached plugins never age out.
            if (cacheExpiryMinutes == 0)
            {
                cacheExpiryMinutes = DefaultCacheExpiryMinutes;
            }
            CacheExpiry = cacheExpiryMinutes < 0 ? TimeSpan.MaxValue : TimeSpan.FromMinutes(cacheExpiryMinutes);
            AdapterType = adapterType;
        }

        /// <summary>
        /// Returns the plugin cached for this connection string, or creates and stores one.
        /// </summary>
        protected abstract IPlugin GetClinicalSystem(string connectionString);

        /// <summary>
        /// Resolves the plugin without sending a request, so callers can read properties such as
        /// Name or Version.
        /// </summary>
        public virtual IPlugin Add(string connectionString)
        {
            return GetClinicalSystem(connectionString);
        }

        public virtual string Get(RequestParams requestParams)
        {
            var clinicalSystem = GetClinicalSystem(requestParams.ConnectionString);
            return clinicalSystem.Get(requestParams.Url, requestParams.Headers);
        }

        public virtual string Post(RequestParams requestParams)
        {
            var clinicalSystem = GetClinicalSystem(requestParams.ConnectionString);
            return clinicalSystem.Post(requestParams.Url, requestParams.Data, requestParams.Headers);
        }

        public virtual void Put(RequestParams requestParams)
        {
            var clinicalSystem = GetClinicalSystem(requestParams.ConnectionString);
            clinicalSystem.Put(requestParams.Url, requestParams.Data, requestParams.Headers);
        }

        public virtual void Delete(RequestParams requestParams)
        {
            var clinicalSystem = GetClinicalSystem(requestParams.ConnectionString);
            clinicalSystem.Delete(requestParams.Url, requestParams.Headers);
        }

        /// <summary>
        /// Stores a newly created plugin under the given connection string in the subclass's own
        /// structure.
        /// </summary>
        protected abstract void AddClinicalSystem(string connectionString, IPlugin clinicalSystem);

    }
}

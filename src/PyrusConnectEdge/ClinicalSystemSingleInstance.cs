/*
 * Pool that keeps at most one plugin, the one for the last connection string used. A request for a
 * different connection string, or one made after the expiry has elapsed, replaces it with a newly
 * created plugin. Every request entry point takes the same lock. Because of that, the
 * check-and-replace of the connection, plugin and creation time cannot interleave between callers,
 * and requests to the adapter run one at a time.
 */
using System;
using com.mireto.pyrusium.contracts;
// ReSharper disable MemberCanBePrivate.Global
// ReSharper disable ArrangeThisQualifier

namespace com.mireto.pyrusconnect.edge
{
    public class ClinicalSystemSingleInstance : ClinicalSystemPool
    {

        protected ClinicalSystemSingleInstance(AdapterType adapterType, int cacheExpiryMinutes)
            : base(adapterType, cacheExpiryMinutes)
        {
            // MaxValue marks that nothing has been created yet; Reset restores it.
            _created = DateTime.MaxValue;
        }

        public static ClinicalSystemPool Create(AdapterType adapterType, int cacheExpiryMinutes = 0)
        {
            return new ClinicalSystemSingleInstance(adapterType, cacheExpiryMinutes);
        }

        public override long Count
        {
            get { return _currentClinicalSystem == null ? 0 : 1; }
        }

        private readonly object _thisLock = new object();

        private IPlugin _currentClinicalSystem;
        private string _currentConnection;
        private DateTime _created;

        protected override com.mireto.pyrusium.contracts.IPlugin GetClinicalSystem(string connectionString)
        {
            // Reuses the current plugin when it is still valid; otherwise creates one, stores it
            // and returns it.
            return UseCurrentClinicalSystem(connectionString) ?? AddNewClinicalSystem(connectionString);
        }

        private IPlugin UseCurrentClinicalSystem(string connection)
        {
            // Connection strings are compared by exact string equality, so two strings that differ
            // only in key order or spacing still force a new plugin.
            if ((_currentConnection == null) || (_currentClinicalSystem == null) || (_currentConnection != connection))
            {
                return null;
            }

            // Example: with the default expiry, a plugin created at 10:00 is reused until 10:00
            // the next day and replaced after that. Age is measured with local DateTime.Now.
            return DateTime.Now.Subtract(_created) <= CacheExpiry ? _currentClinicalSystem : null;
        }

        private IPlugin AddNewClinicalSystem(string connectionString)
        {
            // The previous plugin is only overwritten; nothing here disposes it.
            AddClinicalSystem(connectionString, CreateClinicalSystem(connectionString));
            return _currentClinicalSystem;
        }

        protected override void AddClinicalSystem(string connectionString, IPlugin clinicalSystem)
        {
            _currentConnection = connectionString;
            _currentClinicalSystem = clinicalSystem;
            _created = DateTime.Now;
        }

        public override void Reset()
        {
            _currentClinicalSystem = null;
            _currentConnection = null;
            _created = DateTime.MaxValue;
        }

        /// <summary>
        /// The lock wraps the whole base call, so resolving the plugin and using it happen as one
        /// step for each caller.
        /// </summary>
        public override IPlugin Add(string connectionString)
        {
            lock (_thisLock)
            {
                return base.Add(connectionString);
            }
        }

        public override string Get(RequestParams requestParams)
        {
            lock (_thisLock)
            {
                return base.Get(requestParams);
            }
        }

        public override string Post(RequestParams requestParams)
        {
            lock (_thisLock)
            {
                return base.Post(requestParams);
            }
        }

        public override void Put(RequestParams requestParams)
        {
            lock (_thisLock)
            {
                base.Put(requestParams);
            }
        }

        public override void Delete(RequestParams requestParams)
        {
            lock (_thisLock)
            {
                base.Delete(requestParams);
            }
        }
    }
}

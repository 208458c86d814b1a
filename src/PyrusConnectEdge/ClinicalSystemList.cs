using System;
using System.Collections.Concurrent;
using com.mireto.pyrusium.contracts;
// ReSharper disable ArrangeThisQualifier

namespace com.mireto.pyrusconnect.edge
{
    public class ClinicalSystemList : ClinicalSystemPool
    {
        private readonly ConcurrentDictionary<string, Tuple<IPlugin, DateTime>> _clinicalSystems =
            new ConcurrentDictionary<string, Tuple<IPlugin, DateTime>>();

        protected ClinicalSystemList(AdapterType adapterType, int cacheExpiryMinutes)
            : base(adapterType, cacheExpiryMinutes)
        {
        }

        public static ClinicalSystemPool Create(AdapterType adapterType, int cacheExpiryMinutes = 0)
        {
            return new ClinicalSystemList(adapterType, cacheExpiryMinutes);
        }

        public override long Count
        {
            get { return _clinicalSystems.Count; }
        }

        protected override IPlugin GetClinicalSystem(string connectionString)
        {
            Tuple<IPlugin, DateTime> current;
            if (_clinicalSystems.TryGetValue(connectionString, out current)
                && DateTime.Now.Subtract(current.Item2) <= CacheExpiry)
            {
                return current.Item1;
            }

            var clinicalSystem = CreateClinicalSystem(connectionString);
            AddClinicalSystem(connectionString, clinicalSystem);
            return clinicalSystem;
        }

        protected override void AddClinicalSystem(string connectionString, IPlugin clinicalSystem)
        {
            _clinicalSystems[connectionString] = Tuple.Create(clinicalSystem, DateTime.Now);
        }

        public override void Reset()
        {
            _clinicalSystems.Clear();
        }
    }
}

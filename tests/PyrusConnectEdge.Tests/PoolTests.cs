using System;
using System.IO;
using System.Reflection;
using com.mireto.pyrusconnect.edge;
using Xunit;

namespace PyrusConnectEdge.Tests
{
    // The pools behind AdapterSwitcher: which pool an adapter gets, what it keeps and for how long
    public class PoolTests
    {
        private static readonly FieldInfo CacheExpiry =
            typeof(ClinicalSystemPool).GetField("CacheExpiry", BindingFlags.NonPublic | BindingFlags.Instance);

        private readonly Switcher _switcher = new Switcher();
        private readonly string _store = Path.GetTempFileName();

        public PoolTests()
        {
            File.WriteAllText(_store, "{ \"users\": [], \"patients\": [] }");
        }

        private class Switcher : AdapterSwitcher
        {
            public ClinicalSystemPool PoolFor(string connectionString)
            {
                return GetClinicalSystemPool(connectionString);
            }
        }

        private string Connection(string adapter, string user)
        {
            return "adapter=" + adapter + ";data=" + _store + ";user=" + user;
        }

        private static void ExpireAll(ClinicalSystemPool pool)
        {
            CacheExpiry.SetValue(pool, TimeSpan.FromTicks(-1));
        }

        [Fact]
        public void Tpp_pool_keeps_one_system_replaced_by_another_connection_or_on_expiry()
        {
            var first = Connection("TppSystmOne", "G1");
            var second = Connection("TppSystmOne", "G2");
            var pool = _switcher.PoolFor(first);
            Assert.IsType<ClinicalSystemSingleInstance>(pool);

            var system = _switcher.Add(first);
            Assert.Same(system, _switcher.Add(first));
            Assert.NotSame(system, _switcher.Add(second));
            Assert.Equal(1, pool.Count);
            Assert.NotSame(system, _switcher.Add(first));

            ExpireAll(pool);
            Assert.NotSame(_switcher.Add(first), _switcher.Add(first));
            pool.Reset();
            Assert.Equal(0, pool.Count);
        }

        [Fact]
        public void Other_pools_keep_a_system_per_connection_until_it_expires()
        {
            var first = Connection("EmisWeb", "G1");
            var pool = _switcher.PoolFor(first);
            Assert.IsType<ClinicalSystemList>(pool);

            var system = _switcher.Add(first);
            Assert.NotSame(system, _switcher.Add(Connection("EmisWeb", "G2")));
            Assert.Same(system, _switcher.Add(first));
            Assert.Equal(2, pool.Count);

            ExpireAll(pool);
            Assert.NotSame(system, _switcher.Add(first));
            Assert.Equal(2, pool.Count);
            pool.Reset();
            Assert.Equal(0, pool.Count);
        }

        [Fact]
        public void Config_expiry_reaches_pools_already_made()
        {
            var connection = Connection("InpsVision", "G1");
            var system = _switcher.Add(connection);
            Assert.Equal(TimeSpan.FromMinutes(1440), CacheExpiry.GetValue(_switcher.PoolFor(connection)));

            _switcher.Config("pyrus://config?AdapterExpiry=5");
            Assert.Equal(TimeSpan.FromMinutes(5), CacheExpiry.GetValue(_switcher.PoolFor(connection)));
            Assert.NotSame(system, _switcher.Add(connection));

            _switcher.Config("AdapterExpiry=-1");
            Assert.Equal(TimeSpan.MaxValue, CacheExpiry.GetValue(_switcher.PoolFor(connection)));
            _switcher.Config("AdapterExpiry=never");
            Assert.Equal(TimeSpan.FromMinutes(1440), CacheExpiry.GetValue(_switcher.PoolFor(connection)));
        }
    }
}

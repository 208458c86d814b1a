using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Common
{
    // Answers kept by key while the adapter cache is enabled; turning it off drops what every cache kept
    public class StringCache
    {
        private static bool _enabled;
        private static int _generation;
        private readonly ConcurrentDictionary<string, string> _values = new ConcurrentDictionary<string, string>();
        private int _valuesGeneration;

        public static bool Enabled
        {
            get { return _enabled; }
            set
            {
                if (!value)
                {
                    Interlocked.Increment(ref _generation);
                }
                _enabled = value;
            }
        }

        public string Get(string key, Func<string> fetch)
        {
            if (!Enabled)
            {
                return fetch();
            }
            var generation = _generation;
            if (_valuesGeneration != generation)
            {
                _values.Clear();
                _valuesGeneration = generation;
            }
            return _values.GetOrAdd(key, k => fetch());
        }

        public void Clear()
        {
            _values.Clear();
        }
    }
}

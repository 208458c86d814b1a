using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Common
{
    // Answers kept by key while the adapter cache is enabled; turning it off drops what every cache kept, and an answer
    // fetched while the cache was cleared is not kept
    public class StringCache
    {
        private static bool _enabled;
        private static int _generation;
        private readonly ConcurrentDictionary<string, string> _values = new ConcurrentDictionary<string, string>();
        private int _valuesGeneration;
        private int _clears;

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
                Clear();
                _valuesGeneration = generation;
            }
            string value;
            if (_values.TryGetValue(key, out value))
            {
                return value;
            }
            var clears = _clears;
            value = fetch();
            lock (_values)
            {
                if (clears == _clears)
                {
                    _values.TryAdd(key, value);
                }
            }
            return value;
        }

        public void Clear()
        {
            lock (_values)
            {
                _clears++;
                _values.Clear();
            }
        }
    }
}

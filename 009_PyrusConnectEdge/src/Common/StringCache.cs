using System;
using System.Collections.Concurrent;

namespace Common
{
    // Answers kept by key while the adapter cache is enabled
    public class StringCache
    {
        private readonly ConcurrentDictionary<string, string> _values = new ConcurrentDictionary<string, string>();

        public static bool Enabled { get; set; }

        public string Get(string key, Func<string> fetch)
        {
            return Enabled ? _values.GetOrAdd(key, k => fetch()) : fetch();
        }

        public void Clear()
        {
            _values.Clear();
        }
    }
}

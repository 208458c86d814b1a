/*
 * Parses the loosely typed arguments of a facade call into URL, body, connection string and
 * headers. Create reads fixed positions from an object array, shifting the connection string and
 * headers one place right when a body is expected. AsSingleString accepts a bare string or the
 * first element of an array. HeadersFromString turns a JSON array of key/value objects into a
 * NameValueCollection.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

// ReSharper disable InconsistentNaming

namespace com.mireto.pyrusconnect.edge
{
    public class RequestParams
    {
        public string Url
        {
            get;
            private set;
        }

        public string Data
        {
            get;
            private set;
        }

        public string ConnectionString
        {
            get;
            private set;
        }

        public NameValueCollection Headers
        {
            get;
            private set;
        }

        /// <summary>
        /// Instances come only from Create. Headers are parsed here, so invalid header JSON fails
        /// while the request is being built.
        /// </summary>
        private RequestParams(string url, string data, string connectionString, string headers)
        {
            Url = url;
            Data = data;
            ConnectionString = connectionString;
            Headers = HeadersFromString(headers);
        }
        /// <summary>
        /// Example: '[{"key":"Accept","value":"application/json"},{"key":"X"}]' yields only Accept,
        /// because entries with an empty key or value are skipped. Valid JSON that is not an array
        /// gives an empty collection, and a repeated key adds another value under the same name.
        /// </summary>
        public static NameValueCollection HeadersFromString(string headers)
        {
            var headerCollection = new NameValueCollection();
            if (String.IsNullOrEmpty(headers)) return headerCollection;
            try
            {
                var array = JsonConvert.DeserializeObject(headers) as JArray;
                if (array == null) return headerCollection;
                foreach (var inner in array)
                {
                    var key = inner.Value<string>("key");
                    var value = inner.Value<string>("value");
                    if (String.IsNullOrEmpty(key) || String.IsNullOrEmpty(value)) continue;
                    headerCollection.Add(key, value);
                }
                return headerCollection;
            }
            catch (JsonReaderException readException)
            {
                throw new ArgumentException("Headers must be a valid JSON array", readException);
            }

        }

        /// <summary>
        /// Example without a body: ["/Patient/1", "adapter=Mock", headersJson] gives url,
        /// connection and headers at 0, 1, 2. With a body: ["/Patient", "{...}", "adapter=Mock"]
        /// gives data at 1 and connection at 2; headers at 3 is absent, so the collection is empty.
        /// A missing connection falls back to the default. Elements are cast to string, so a
        /// non-string element throws InvalidCastException.
        /// </summary>
        public static RequestParams Create(object argsObj, string defaultConnectionString, bool expectData)
        {
            object[] args = argsObj as object[];
            if (args == null || args.Length == 0)
            {
                throw new ArgumentException("Task parameters not provided");
            }

            if (args.Length > 4)
            {
                throw new ArgumentException("Too many task parameters, expected max 4");
            }
            int connValuePos = 0;
            string dataValue = null;
            if (expectData)
            {
                connValuePos = 1;
                dataValue = GetItem(args, connValuePos);
            }

            var url = GetItem(args, 0);
            var headersValue = GetItem(args, connValuePos + 2);
            var connValue = GetItem(args, connValuePos + 1);
            return new RequestParams(url, dataValue, connValue ?? defaultConnectionString, headersValue);
        }

        // for connectionString and name where only one string is expected
        public static string AsSingleString(object argsObj)
        {
            // first try for single arg
            string result = argsObj as string;
            if (result != null)
            {
                return result;
            }

            // then array with first (or none)
            object[] args = argsObj as object[];
            if (args == null || args.Length == 0)
            {
                return null;
            }

            // A first element that is not a string yields null instead of throwing.
            return args[0] as string;
        }
        
        private static string GetItem(IList<object> args, int index)
        {
            // Trailing optional arguments may be omitted; an index past the end reads as null.
            if (index >= args.Count)
            {
                return null;
            }
            return (string)args[index]; 
        }
   }
}

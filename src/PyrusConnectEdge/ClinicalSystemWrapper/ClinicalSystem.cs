using System;
using System.Collections.Specialized;
using System.Linq;
using com.mireto.pyrusium.contracts;
using Common;
using Newtonsoft.Json.Linq;

namespace ClinicalSystemWrapper
{
    // The plug-in over one clinical-system adapter: request urls are routed onto the adapter's members
    //   GET    metadata | Session | Patient/{id} | Patient/{id}/$everything | Patient?{query}
    //          | Organization?{query} | Practitioner?{query}
    //   POST   Patient (data: the new patient)
    //   PUT    Patient/{id} (data: the values to change)
    //   DELETE Patient/{id}
    public class ClinicalSystem : IPlugin
    {
        private readonly IClinicalSystemAdapter _adapter;
        private readonly StringCache _cache = new StringCache();

        public ClinicalSystem(IClinicalSystemAdapter adapter)
        {
            _adapter = adapter;
        }

        public string Name
        {
            get { return Software("name"); }
        }

        public string Version
        {
            get { return Software("version"); }
        }

        public IPluginInvoker Invoker { get; set; }

        public string Get(string url, NameValueCollection headers)
        {
            return _cache.Get(url, () =>
            {
                string query;
                var path = Parse(url, out query);
                switch (Route(path))
                {
                    case "metadata":
                        return _adapter.GetMetadata();
                    case "session":
                        return _adapter.GetCurrentSession();
                    case "organization":
                        return _adapter.GetOrganization(query);
                    case "practitioner":
                        return _adapter.GetUser(query);
                    case "patient":
                        return _adapter.PatientSearch(query);
                    case "patient/{id}":
                        return _adapter.GetPatient(path[1]);
                    case "patient/{id}/$everything":
                        return _adapter.GetPatientRecord(path[1]);
                }
                throw NoRoute("GET", url);
            });
        }

        public string Post(string url, string data, NameValueCollection headers)
        {
            string query;
            if (Route(Parse(url, out query)) != "patient") throw NoRoute("POST", url);
            var created = _adapter.CreatePatient(data);
            _cache.Clear();
            return created;
        }

        public void Put(string url, string data, NameValueCollection headers)
        {
            _adapter.UpdatePatient(PatientId("PUT", url), data);
            _cache.Clear();
        }

        public void Delete(string url, NameValueCollection headers)
        {
            _adapter.DeletePatient(PatientId("DELETE", url));
            _cache.Clear();
        }

        private string PatientId(string method, string url)
        {
            string query;
            var path = Parse(url, out query);
            if (Route(path) != "patient/{id}") throw NoRoute(method, url);
            return path[1];
        }

        private string Software(string key)
        {
            var metadata = _adapter.GetMetadata();
            return metadata == null ? null : (string)JObject.Parse(metadata).SelectToken("software." + key);
        }

        // "/Patient/1/$everything?x=y" gives { "patient", "1", "$everything" } and the query "x=y"
        private static string[] Parse(string url, out string query)
        {
            var parts = (url ?? String.Empty).TrimStart('/').Split(new[] { '?' }, 2);
            query = parts.Length == 2 ? parts[1] : null;
            var path = parts[0].TrimEnd('/').Split('/');
            path[0] = path[0].ToLowerInvariant();
            return path;
        }

        private static string Route(string[] path)
        {
            return String.Join("/", path.Select((segment, i) => i == 1 ? "{id}" : segment));
        }

        private static ArgumentException NoRoute(string method, string url)
        {
            return new ArgumentException(String.Format("No {0} route for '{1}'", method, url));
        }
    }
}

// Stand-in for the clinical systems behind the adapters (EMIS Web, INPS Vision, TPP SystmOne, Vision API),
// which can't be had: the part the four adapter stand-ins share. Each answers from a patient store, a JSON
// file named by the connection string's data= key ({ "organizations": [..], "users": [..], "patients":
// [{ "id": .., .., "record": [..] }] }), read once and then kept in memory for every adapter over that file.
// The connection string's user= key names the signed-in user (an id in "users").
using System;
using System.Collections.Concurrent;
using System.Data.Common;
using System.IO;
using System.Linq;
using Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ClinicalAdapters
{
    public abstract class StoreAdapter : IClinicalSystemAdapter
    {
        private static readonly ConcurrentDictionary<string, JObject> Stores = new ConcurrentDictionary<string, JObject>();
        private static readonly string[] StringParameters = { "family", "given", "name", "address", "city" };

        private readonly string _systemName;
        private readonly JObject _store;
        private readonly JObject _session;

        protected StoreAdapter(string systemName, string connectionString)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            if (!builder.ContainsKey("data"))
            {
                throw new ArgumentException("The connection string names no patient store (data=...)");
            }
            _systemName = systemName;
            _store = Stores.GetOrAdd(Path.GetFullPath((string)builder["data"]), path => JObject.Parse(File.ReadAllText(path)));
            var userId = builder.ContainsKey("user") ? (string)builder["user"] : null;
            lock (_store)
            {
                _session = new JObject
                {
                    ["system"] = systemName,
                    ["user"] = Find("users", userId),
                    ["started"] = DateTime.Now
                };
            }
        }

        public string GetPatient(string id)
        {
            lock (_store)
            {
                var patient = Find("patients", id);
                return patient == null ? null : ToJson(WithoutRecord(patient));
            }
        }

        public string GetPatientRecord(string id)
        {
            lock (_store)
            {
                var patient = Find("patients", id);
                return patient == null ? null : ToJson(patient);
            }
        }

        public string PatientSearch(string query)
        {
            lock (_store)
            {
                return ToJson(new JArray(Search("patients", query).Select(WithoutRecord)));
            }
        }

        public string GetOrganization(string query)
        {
            lock (_store)
            {
                return ToJson(new JArray(Search("organizations", query)));
            }
        }

        public string GetUser(string query)
        {
            lock (_store)
            {
                return ToJson(new JArray(Search("users", query)));
            }
        }

        public string GetCurrentSession()
        {
            return ToJson(_session);
        }

        public string GetMetadata()
        {
            var software = new JObject { ["name"] = _systemName, ["version"] = GetType().Assembly.GetName().Version.ToString() };
            return ToJson(new JObject { ["resourceType"] = "CapabilityStatement", ["software"] = software });
        }

        public string CreatePatient(string data)
        {
            var patient = JObject.Parse(data);
            lock (_store)
            {
                var patients = (JArray)_store["patients"];
                var ids = patients.Select(p => Int32.TryParse((string)p["id"], out var n) ? n : 0);
                patient["id"] = (ids.DefaultIfEmpty(0).Max() + 1).ToString();
                patients.Add(patient);
                return ToJson(patient);
            }
        }

        public void UpdatePatient(string id, string data)
        {
            var changes = JObject.Parse(data);
            changes.Remove("id");
            lock (_store)
            {
                Existing(id).Merge(changes);
            }
        }

        public void DeletePatient(string id)
        {
            lock (_store)
            {
                Existing(id).Remove();
            }
        }

        protected virtual string ToJson(JToken token)
        {
            return token.ToString(Formatting.None);
        }

        private JObject Existing(string patientId)
        {
            var patient = Find("patients", patientId);
            if (patient == null)
            {
                throw new ArgumentException("No patient with id " + patientId);
            }
            return patient;
        }

        private JObject Find(string list, string id)
        {
            return _store[list].Children<JObject>().FirstOrDefault(item => (string)item["id"] == id);
        }

        // query "key=value&..." keeps the items whose every named value matches, as a FHIR server does: a string
        // parameter's value starts with the given text, any other (a token such as gender) is the whole text (any case)
        private JObject[] Search(string list, string query)
        {
            var terms = (query ?? String.Empty).Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(term => term.Split(new[] { '=' }, 2).Select(Uri.UnescapeDataString).ToArray());
            return _store[list].Children<JObject>()
                .Where(item => terms.All(t => t.Length == 2 && Matches((string)item[t[0]] ?? String.Empty, t[0], t[1])))
                .ToArray();
        }

        private static bool Matches(string value, string parameter, string text)
        {
            return StringParameters.Contains(parameter)
                ? value.StartsWith(text, StringComparison.OrdinalIgnoreCase)
                : value.Equals(text, StringComparison.OrdinalIgnoreCase);
        }

        private static JObject WithoutRecord(JObject patient)
        {
            var copy = (JObject)patient.DeepClone();
            copy.Remove("record");
            return copy;
        }
    }
}

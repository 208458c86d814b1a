// Stand-in for the HL7 profile validator (DigitalHealth.Hl7ProfileValidator.FhirCodeChecker): asks a FHIR
// terminology server ({endpoint}/CodeSystem/$validate-code) whether a SNOMED CT (SCT) or LOINC (LN) code exists.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using DigitalHealth.Hl7ProfileValidator.Interfaces;

namespace DigitalHealth.Hl7ProfileValidator
{
    public class FhirCodeChecker
    {
        private static readonly Dictionary<string, string> Systems = new Dictionary<string, string>
        {
            { "SCT", "http://snomed.info/sct" },
            { "LN", "http://loinc.org" }
        };

        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
        private readonly string _endpoint;
        private readonly ILogger _logger;

        public FhirCodeChecker(string endpoint, ILogger logger)
        {
            _endpoint = endpoint;
            _logger = logger;
        }

        public bool Checks(string codingSystem) => codingSystem != null && Systems.ContainsKey(codingSystem);

        // Throws when the server can't be asked.
        public bool IsValidCode(string codingSystem, string code)
        {
            var url = $"{_endpoint?.TrimEnd('/')}/CodeSystem/$validate-code?url={Uri.EscapeDataString(Systems[codingSystem])}&code={Uri.EscapeDataString(code)}";
            _logger.Log($"GET {url}");
            using (var json = JsonDocument.Parse(Client.GetStringAsync(url).GetAwaiter().GetResult()))
            {
                return json.RootElement.GetProperty("parameter").EnumerateArray()
                    .Any(p => p.GetProperty("name").GetString() == "result" && p.GetProperty("valueBoolean").GetBoolean());
            }
        }
    }
}

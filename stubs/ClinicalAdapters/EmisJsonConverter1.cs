// Stand-in for EMIS's FHIR (version 1) JSON converter (EmisAdapter.EmisFhir1.EmisJsonConverter1): the store
// already holds FHIR-style JSON, so it only writes a resource as compact JSON.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace EmisAdapter.EmisFhir1
{
    public class EmisJsonConverter1
    {
        public string Serialize(JToken resource)
        {
            return resource.ToString(Formatting.None);
        }
    }
}

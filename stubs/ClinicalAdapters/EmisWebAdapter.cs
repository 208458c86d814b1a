// Stand-in for EMIS Web's adapter (EmisAdapter.EmisWebAdapter): EMIS Web can't be had, so it answers from
// the patient store that its connection string names (see StoreAdapter), writing each answer through its converter.
using ClinicalAdapters;
using EmisAdapter.EmisFhir1;
using Newtonsoft.Json.Linq;

namespace EmisAdapter
{
    public class EmisWebAdapter : StoreAdapter
    {
        private readonly EmisJsonConverter1 _converter;

        public EmisWebAdapter(EmisJsonConverter1 converter, string connectionString)
            : base("EMIS Web", connectionString)
        {
            _converter = converter;
        }

        protected override string ToJson(JToken token)
        {
            return _converter.Serialize(token);
        }
    }
}

// Stand-in for NHapi 2.x (NHapi.Base.validation): the rules a parser applies to each primitive value it reads.
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace NHapi.Base.validation
{
    public interface IValidationContext
    {
        bool IsValid(string typeName, string value);
    }
}

namespace NHapi.Base.validation.impl
{
    // Numbers, sequence ids, dates and times must have their HL7 form.
    public class StrictValidation : IValidationContext
    {
        private static readonly Dictionary<string, Regex> Rules = new Dictionary<string, Regex>
        {
            { "NM", new Regex(@"^[+-]?\d*\.?\d*$") },
            { "SI", new Regex(@"^\d*$") },
            { "DT", new Regex(@"^\d{4}(\d{2}(\d{2})?)?$") },
            { "TM", new Regex(@"^\d{2}(\d{2}(\d{2}(\.\d{1,4})?)?)?([+-]\d{4})?$") }
        };

        public bool IsValid(string typeName, string value) => !Rules.TryGetValue(typeName, out var rule) || rule.IsMatch(value);
    }
}

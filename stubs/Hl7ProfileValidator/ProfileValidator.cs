// Stand-in for the HL7 profile validator (DigitalHealth.Hl7ProfileValidator.ProfileValidator): checks a
// parsed message against a conformance profile: which segments, groups, fields and components must be
// there, may be there or must not, how often each may repeat, and each value's length, constant value
// and code. A coded value (CE, CWE, CNE) is looked up in the table its coding system names, else in the
// profile's table; SNOMED CT and LOINC codes are asked of the FHIR terminology server when checkExternalCodes.
using System;
using System.Collections.Generic;
using System.Linq;
using DigitalHealth.Hl7ProfileValidator.Interfaces;
using DigitalHealth.Hl7ProfileValidator.Models;
using NHapi.Base;
using NHapi.Base.Model;
using NHapi.Base.Util;

namespace DigitalHealth.Hl7ProfileValidator
{
    public class ProfileValidator
    {
        private readonly bool _checkExternalCodes;
        private readonly ICodeStore _codeStore;
        private readonly FhirCodeChecker _fhirCodeChecker;
        private readonly ILogger _logger;

        public ProfileValidator(bool checkExternalCodes, ICodeStore codeStore, FhirCodeChecker fhirCodeChecker, ILogger logger)
        {
            _checkExternalCodes = checkExternalCodes;
            _codeStore = codeStore;
            _fhirCodeChecker = fhirCodeChecker;
            _logger = logger;
        }

        public ProfileValidatorResult Validate(IMessage message, MessageProfile profile)
        {
            var terser = new Terser(message);
            var result = new ProfileValidatorResult
            {
                MessageType = $"{terser.Get("/MSH-9-1")}^{terser.Get("/MSH-9-2")}",
                SenderName = terser.Get("/MSH-4-1"),
                SenderHpio = terser.Get("/MSH-4-2"),
                ReceiverName = terser.Get("/MSH-6-1"),
                ReceiverHpio = terser.Get("/MSH-6-2")
            };
            if (message.GetStructureName() != profile.MsgStructID)
            {
                result.Hl7Exceptions.Add(new HL7Exception($"Error: Message structure '{message.GetStructureName()}' does not match the profile's '{profile.MsgStructID}'"));
            }
            ValidateGroup(message, profile.Children, result.Hl7Exceptions);
            _logger.Log($"{result.MessageType} validated against {profile.MsgStructID}: {result.Hl7Exceptions.Count} problem(s)");
            return result;
        }

        private void ValidateGroup(IGroup group, IEnumerable<ProfileElement> elements, IList<HL7Exception> errors)
        {
            foreach (var element in elements)
            {
                var structures = group.Names.Contains(element.Name) ? group.GetAll(element.Name) : new IStructure[0];
                CheckCount(element, structures.Length, $"{element.Kind} '{element.Name}'", errors);
                foreach (var structure in structures)
                {
                    if (structure is IGroup child)
                    {
                        ValidateGroup(child, element.Children, errors);
                    }
                    else
                    {
                        ValidateSegment((ISegment)structure, element, errors);
                    }
                }
            }
        }

        private void ValidateSegment(ISegment segment, ProfileElement profile, IList<HL7Exception> errors)
        {
            for (var i = 0; i < profile.Children.Count; i++)
            {
                var field = profile.Children[i];
                var location = $"{profile.Name}-{i + 1}";
                var reps = segment.GetField(i + 1).Where(t => !IsEmpty(t)).ToArray();
                CheckCount(field, reps.Length, $"Field {location} ({field.Name})", errors);
                foreach (var rep in reps)
                {
                    ValidateType(rep, field, location, errors);
                }
            }
        }

        private void ValidateType(IType type, ProfileElement profile, string location, IList<HL7Exception> errors)
        {
            type = type is Varies varies ? varies.Data : type;
            if (type is IComposite composite)
            {
                var components = composite.Components;
                for (var i = 0; i < profile.Children.Count; i++)
                {
                    var component = i < components.Length && !IsEmpty(components[i]) ? components[i] : null;
                    CheckCount(profile.Children[i], component == null ? 0 : 1, $"Component {location}.{i + 1} ({profile.Children[i].Name})", errors);
                    if (component != null)
                    {
                        ValidateType(component, profile.Children[i], $"{location}.{i + 1}", errors);
                    }
                }
                if (type.TypeName == "CE" || type.TypeName == "CWE" || type.TypeName == "CNE")
                {
                    CheckCode(Value(components[0]), Value(components[2]) ?? profile.Table, location, errors);
                    CheckCode(Value(components[3]), Value(components[5]), location, errors);
                }
            }
            else if (type is IPrimitive primitive)
            {
                var value = primitive.Value;
                if (profile.Length > 0 && value.Length > profile.Length)
                {
                    errors.Add(new HL7Exception($"Error: {location} value '{value}' is longer than {profile.Length}"));
                }
                if (profile.ConstantValue != null && value != profile.ConstantValue)
                {
                    errors.Add(new HL7Exception($"Error: {location} value '{value}' must be '{profile.ConstantValue}'"));
                }
                CheckCode(value, profile.Table, location, errors);
            }
        }

        private void CheckCode(string code, string table, string location, IList<HL7Exception> errors)
        {
            if (string.IsNullOrEmpty(code) || table == null)
            {
                return;
            }
            if (_codeStore.HasTable(table))
            {
                if (!_codeStore.IsValidCode(table, code))
                {
                    errors.Add(new HL7Exception($"Warn: Code '{code}' not found in table '{table}' at {location}"));
                }
            }
            else if (_checkExternalCodes && _fhirCodeChecker.Checks(table))
            {
                try
                {
                    if (!_fhirCodeChecker.IsValidCode(table, code))
                    {
                        errors.Add(new HL7Exception($"Warn: Code '{code}' not found in '{table}' by the terminology server at {location}"));
                    }
                }
                catch (Exception e)
                {
                    errors.Add(new HL7Exception($"Warn: Code '{code}' in '{table}' could not be checked at {location}: {e.Message}"));
                }
            }
        }

        private static void CheckCount(ProfileElement element, int count, string what, IList<HL7Exception> errors)
        {
            if (element.Usage == "X" && count > 0)
            {
                errors.Add(new HL7Exception($"Error: {what} is not supported but is present"));
            }
            else if (count < element.Min)
            {
                errors.Add(new HL7Exception($"Error: {what} is required but missing"));
            }
            if (element.Max != "*" && count > int.Parse(element.Max))
            {
                errors.Add(new HL7Exception($"Error: {what} repeats {count} times, at most {element.Max}"));
            }
        }

        private static string Value(IType type) => string.IsNullOrEmpty((type as IPrimitive)?.Value) ? null : ((IPrimitive)type).Value;

        private static bool IsEmpty(IType type)
        {
            if (type is Varies varies)
            {
                return varies.Data == null || IsEmpty(varies.Data);
            }
            return type is IComposite composite ? composite.Components.All(IsEmpty) : string.IsNullOrEmpty(((IPrimitive)type).Value);
        }
    }
}

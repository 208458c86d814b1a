/*
 * Validates HL7 v2 message files in versions 2.3.1 and 2.4 against XML conformance profiles and a
 * set of extra rules, and turns every problem found into a text result item. ValidateFile and
 * ValidateFolder check their input, then pass each file to ValidateMessage. ValidateMessage parses
 * the text, loads a code store chosen by the message version and a profile chosen by the message
 * structure, and runs the profile validator. It then appends findings from CheckObxEds,
 * CheckExtraRules, the ASCII scan and CheckCxeDataTypes, in that order. The rule helpers pick
 * their work from MSH-9-1 and cast the message to the matching generated class. The timestamp
 * checks of one message share the static _offset, so ValidateMessage resets it before the walk
 * starts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NHapi.Base;
using NHapi.Base.Model;
using NHapi.Base.Model.Primitive;
using NHapi.Base.Parser;
using NHapi.Base.validation;
using NHapi.Base.validation.impl;
using NHapi.Base.Util;
using DigitalHealth.Hl7ProfileValidator;
using DigitalHealth.Hl7ProfileValidator.Interfaces;
using DigitalHealth.Hl7ProfileValidator.Models;
using NHapi.Model.V24.Datatype;
using NHapi.Model.V24.Group;
using NHapi.Model.V24.Segment;
using ED = NHapi.Model.V24.Datatype.ED;
using ID = NHapi.Model.V24.Datatype.ID;
using OBX = NHapi.Model.V24.Segment.OBX;

namespace SecureMessagingConformance
{
    public class Hl7MessageValidator : IHl7MessageValidator
    {
        /// <summary>
        /// Root folder under which resources/securemessaging/codes and
        /// resources/securemessaging/profiles are looked up; ValidateMessage joins it to those
        /// paths with '/'.
        /// </summary>
        private readonly string _basePath;
        /// <summary>
        /// Passed unchanged to each FhirCodeChecker that the profile validator uses.
        /// </summary>
        private readonly string _fhirEndpoint;
        /// <summary>
        /// Holds the GMT offset of the first timestamp in the current message that has an explicit
        /// offset, or -1 while none has been seen. Because it is static, every instance and every
        /// call shares it. CheckTs compares later offsets against it.
        /// </summary>
        private static int _offset = -1;

        public Hl7MessageValidator(string basePath, string fhirEndpoint)
        {
            _basePath = basePath;
            _fhirEndpoint = fhirEndpoint;
        }

        /// <summary>
        /// Validates one file. A blank path or a missing file throws ArgumentException; any failure
        /// after that comes back inside the result instead.
        /// </summary>
        public Hl7MessageValidatorResult ValidateFile(string hl7FilePath, string conformanceTest)
        {
            if (string.IsNullOrWhiteSpace(hl7FilePath))
            {
                throw new ArgumentException("File path cannot be null or empty", nameof(hl7FilePath));
            }

            var fileInfo = new FileInfo(hl7FilePath);
            if (!fileInfo.Exists)
            {
                throw new ArgumentException($"File '{hl7FilePath}' does not exist");
            }

            return ValidateMessage(fileInfo, conformanceTest);
        }

        public IList<Hl7MessageValidatorResult> ValidateFolder(string folder, string conformanceTest)
        {
            if (string.IsNullOrWhiteSpace(folder))
            {
                throw new ArgumentException("Folder cannot be null or empty", nameof(folder));
            }

            var directoryInfo = new DirectoryInfo(folder);
            if (!directoryInfo.Exists)
            {
                throw new ArgumentException($"Folder '{folder}' does not exist");
            }

            IList<Hl7MessageValidatorResult> results = new List<Hl7MessageValidatorResult>();

            // Only files directly in the folder are scanned; subfolders are not entered.
            foreach (var fileInfo in directoryInfo.GetFiles())
            {
                // EndsWith here is case-sensitive, so a file named 'a.HL7' is skipped. Each
                // matching file gives one result, even when its validation failed.
                if (fileInfo.Name.EndsWith(".hl7"))
                {
                    var result = ValidateMessage(fileInfo, conformanceTest);
                    results.Add(result);
                }
            }

            return results;
        }

        private Hl7MessageValidatorResult ValidateMessage(FileInfo fileInfo, string conformanceTest)
        {
            // Any exception thrown while reading, parsing, loading resources or running the checks
            // is caught below and reported as a single 'Error:' item, so callers get a result for
            // every file.
            try
            {
                var pipeParser = new PipeParser();
                // StrictValidation makes the parser apply NHapi's strict rules for primitive
                // values, so a value that breaks them can make Parse throw and end in the catch.
                pipeParser.ValidationContext = new StrictValidation();

                var fileContents = File.ReadAllText(fileInfo.FullName);
                // PipeParser picks the message class from MSH-9. The later casts to REF_I12,
                // RRI_I12, MDM_T02 or ACK_T02 rely on that class matching MSH-9-1.
                var message = (AbstractMessage)pipeParser.Parse(fileContents);

                // This reset must run before CheckCxeDataTypes, whose timestamp checks read and
                // set _offset.
                _offset = -1; // Reset offset (not thread safe)
                // Only version 2.3.1 or 2.4 selects a code store; any other version throws and
                // ends in the catch.
                var codeStoreFile = GetCodeStoreFile(message.Version);
                ICodeStore codeStore = new ProfileCodeStore(File.ReadAllText($"{_basePath}/resources/securemessaging/codes/{codeStoreFile}"));

                var profileParser = new ProfileParser();
                // The structure name selects the profile file; for example, 'REF_I12' loads
                // 'REF_I12_v24.xml'.
                var profileFile = GetProfileFile(message.GetStructureName());
                RuntimeProfile runtimeProfile = profileParser.Parse(File.ReadAllText($"{_basePath}/resources/securemessaging/profiles/{profileFile}"));

                var logger = new DebugLogger();

                // The same DebugLogger instance is shared by the validator and the FHIR code
                // checker.
                var profileValidator = new ProfileValidator(true, codeStore, new FhirCodeChecker(_fhirEndpoint, logger), logger);
                var profileValidatorResult = profileValidator.Validate(message, runtimeProfile.Message);

                var exceptions = profileValidatorResult.Hl7Exceptions;

                // Extra findings are appended after the profile's own. The output therefore lists
                // profile findings first, then ED code-table warnings, extra rules, the ASCII
                // result, and the coded-type and timestamp findings.
                foreach (var hl7Exception in CheckObxEds(message, codeStore))
                {
                    exceptions.Add(hl7Exception);
                }

                foreach (var hl7Exception in CheckExtraRules(message, codeStore))
                {
                    exceptions.Add(hl7Exception);
                }

                // The scan runs over the raw file text, so any line feed between segments counts
                // as a failure; see IsAscii.
                if (!IsAscii(fileContents))
                {
                    exceptions.Add(new HL7Exception("Error: message contains non-ASCII characters"));
                }

                foreach (var hl7Exception in CheckCxeDataTypes(message))
                {
                    exceptions.Add(hl7Exception);
                }

                // Map to result.
                var results = Map(exceptions);

                // Message type, sender and receiver come from the profile validator and are filled
                // only on this success path.
                return new Hl7MessageValidatorResult()
                {
                    Results = results,
                    ConformanceTest = conformanceTest,
                    TestDescription = "Validate HL7 v2 Message",
                    File = fileInfo.Name,
                    MessageType = profileValidatorResult.MessageType,
                    ReceiverName = profileValidatorResult.ReceiverName,
                    ReceiverHpio = profileValidatorResult.ReceiverHpio,
                    SenderName = profileValidatorResult.SenderName,
                    SenderHpio = profileValidatorResult.SenderHpio
                };
            }
            catch (Exception e)
            {
                // The failure result holds one item carrying the exception message and leaves the
                // message type and party details unset.
                return new Hl7MessageValidatorResult()
                {
                    Results = new List<ResultItem>() {new ResultItem() {Message = $"Error: {e.Message}"}},
                    ConformanceTest = conformanceTest,
                    TestDescription = "Validate HL7 v2 Message",
                    File = fileInfo.Name
                };
            }
        }

        /// <summary>
        /// Walks a v2.4 message depth first. For a group, it recurses into every repetition of each
        /// child name; for a segment, it checks each repetition of each field. Only whole field
        /// values are inspected, so a CE nested inside another composite is not reached. The 'as'
        /// casts keep only V24 datatype classes; a matching TypeName on another class yields null
        /// and is skipped.
        /// </summary>
        private static void ProcessStructure24(IStructure structure, IList<HL7Exception> hl7Exceptions)
        {
            var group = structure as IGroup;
            var segment = structure as ISegment;

            if (group != null)
            {
                foreach (var structureName in group.Names)
                {
                    var structures = @group.GetAll(structureName);

                    if (structures != null)
                    {
                        foreach (var structure1 in structures)
                        {
                            ProcessStructure24(structure1, hl7Exceptions);
                        }
                    }
                }
            }
            else if (segment != null)
            {
                // NHapi numbers fields from 1, so the loop runs up to NumFields inclusive.
                for (var fieldIndex = 1; fieldIndex <= segment.NumFields(); fieldIndex++)
                {
                    var types = segment.GetField(fieldIndex);
                    for (var repetition = 0; repetition < types.Count(); repetition++)
                    {
                        var type = types[repetition];
                        switch (type.TypeName)
                        {
                            // Each coded type passes its primary and alternate identifiers, with
                            // their coding systems, to CheckCxe.
                            case "CE":
                            {
                                var ce = type as CE;
                                if (ce != null)
                                {
                                    CheckCxe(ce.Identifier.Value, ce.NameOfCodingSystem.Value, ce.AlternateIdentifier.Value, ce.NameOfAlternateCodingSystem.Value, hl7Exceptions);
                                }
                            }
                                break;
                            case "CNE":
                            {
                                var cne = type as CNE;
                                if (cne != null)
                                {
                                    CheckCxe(cne.Identifier.Value, cne.NameOfCodingSystem.Value, cne.AlternateIdentifier.Value, cne.NameOfAlternateCodingSystem.Value, hl7Exceptions);
                                }
                            }
                                break;
                            case "CWE":
                            {
                                var cwe = type as CWE;
                                if (cwe != null)
                                {
                                    CheckCxe(cwe.Identifier.Value, cwe.NameOfCodingSystem.Value, cwe.AlternateIdentifier.Value, cwe.NameOfAlternateCodingSystem.Value, hl7Exceptions);
                                }
                            }
                                break;
                            // Timestamps go to CheckTs, which also reads and may set the shared
                            // _offset.
                            case "TS":
                            {
                                var ts = type as NHapi.Model.V24.Datatype.TS;
                                if (ts != null)
                                {
                                    CheckTs(ts.Components, hl7Exceptions);
                                }
                            }
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does the same walk as ProcessStructure24 but matches the v2.3.1 datatype classes; it is
        /// used for MDM and ACK messages.
        /// </summary>
        private static void ProcessStructure231(IStructure structure, IList<HL7Exception> hl7Exceptions)
        {
            var group = structure as IGroup;
            var segment = structure as ISegment;

            if (group != null)
            {
                foreach (var structureName in group.Names)
                {
                    var structures = @group.GetAll(structureName);

                    if (structures != null)
                    {
                        foreach (var structure1 in structures)
                        {
                            ProcessStructure231(structure1, hl7Exceptions);
                        }
                    }
                }
            }
            else if (segment != null)
            {
                for (var fieldIndex = 1; fieldIndex <= segment.NumFields(); fieldIndex++)
                {
                    var types = segment.GetField(fieldIndex);
                    for (var repetition = 0; repetition < types.Count(); repetition++)
                    {
                        var type = types[repetition];
                        switch (type.TypeName)
                        {
                            case "CE":
                            {
                                var ce = type as NHapi.Model.V231.Datatype.CE;
                                if (ce != null)
                                {
                                    CheckCxe(ce.Identifier.Value, ce.NameOfCodingSystem.Value, ce.AlternateIdentifier.Value, ce.NameOfAlternateCodingSystem.Value, hl7Exceptions);
                                }
                            }
                                break;
                            case "CNE":
                            {
                                var cne = type as NHapi.Model.V231.Datatype.CNE;
                                if (cne != null)
                                {
                                    CheckCxe(cne.Identifier.Value, cne.NameOfCodingSystem.Value, cne.AlternateIdentifier.Value, cne.NameOfAlternateCodingSystem.Value, hl7Exceptions);
                                }
                            }
                                break;
                            case "CWE":
                            {
                                var cwe = type as NHapi.Model.V231.Datatype.CWE;
                                if (cwe != null)
                                {
                                    CheckCxe(cwe.Identifier.Value, cwe.NameOfCodingSystem.Value, cwe.AlternateIdentifier.Value, cwe.NameOfAlternateCodingSystem.Value, hl7Exceptions);
                                }
                            }
                                break;
                            case "TS":
                            {
                                var ts = type as NHapi.Model.V231.Datatype.TS;
                                if (ts != null)
                                {
                                    CheckTs(ts.Components, hl7Exceptions);
                                }
                            }
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks the primary pair and the alternate pair independently, then forbids naming the
        /// same coding system twice. For example, '123' with 'SCT' plus '456' with 'SCT' gives one
        /// same-value error, while '123' with an empty system gives a missing-system error.
        /// </summary>
        private static void CheckCxe(string identifier, string nameOfCodingSystem, string alternateIdentifier, string nameOfAlternativeCodingSystem, IList<HL7Exception> hl7Exceptions)
        {
            CheckCode(identifier, nameOfCodingSystem, hl7Exceptions);

            CheckCode(alternateIdentifier, nameOfAlternativeCodingSystem, hl7Exceptions);

            if (!string.IsNullOrEmpty(nameOfCodingSystem) && !string.IsNullOrEmpty(nameOfAlternativeCodingSystem) && nameOfCodingSystem == nameOfAlternativeCodingSystem)
            {
                hl7Exceptions.Add(new HL7Exception($"Error: Coding system and Alternate Coding system cannot have the same value ({nameOfCodingSystem})"));
            }
        }

        /// <summary>
        /// Reads each part of the timestamp that its length shows to be present, so a part that
        /// cannot be parsed throws and is reported by the catch. The thresholds follow
        /// YYYYMMDDHHMMSS: 4 characters reach the year, 6 the month, 8 the day, 10 the hour, 12 the
        /// minute and 14 the second. Fractional seconds are read only when there is a '.' and at
        /// least 16 characters.
        /// </summary>
        private static void CheckTs(IType[] components, IList<HL7Exception> hl7Exceptions)
        {
            // An empty component array leaves nothing to check.
            if(components.Length > 0)
            {
                try
                {
                    var tsComponentOne = (components[0] as TSComponentOne);
                    if (tsComponentOne != null)
                    {
                        if (tsComponentOne.Value.Length < 4) tsComponentOne.Year.ToString();
                        if (tsComponentOne.Value.Length >= 4) tsComponentOne.Year.ToString();
                        if (tsComponentOne.Value.Length >= 6) tsComponentOne.Month.ToString();
                        if (tsComponentOne.Value.Length >= 8) tsComponentOne.Day.ToString();
                        if (tsComponentOne.Value.Length >= 10) tsComponentOne.Hour.ToString();
                        if (tsComponentOne.Value.Length >= 12) tsComponentOne.Minute.ToString();
                        if (tsComponentOne.Value.Length >= 14) tsComponentOne.Second.ToString();
                        if (tsComponentOne.Value.Length >= 16 && tsComponentOne.Value.Contains(".")) tsComponentOne.FractSecond.ToString();
                        // A timestamp that has seconds and a '-' carries a GMT offset. The first
                        // such offset sets _offset, and later ones must match it. For example,
                        // '20200101120000+1000' sets 1000; a later '20200101130000+0930' gives 930
                        // and an error.
                        if (tsComponentOne.Value.Length >= 14 && tsComponentOne.Value.Contains("-"))
                        {
                            if (tsComponentOne.GMTOffset != _offset && _offset != -1)
                            {
                                hl7Exceptions.Add(new HL7Exception($"Error: Offset for this TS with value: '{components[0]}' does not match {_offset}."));
                            }
                            if (_offset == -1) _offset = tsComponentOne.GMTOffset;
                        }

                        // Applies the same rule to offsets written with '+'; the first offset
                        // seen, of either sign, becomes the reference.
                        if (tsComponentOne.Value.Length >= 14 && tsComponentOne.Value.Contains("+"))
                        {
                            if (tsComponentOne.GMTOffset != _offset && _offset != -1)
                            {
                                hl7Exceptions.Add(new HL7Exception($"Error: Offset for this TS with value: '{components[0]}' does not match {_offset}."));
                            }
                            if (_offset == -1) _offset = tsComponentOne.GMTOffset;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Parse failures from any of the property reads above land here as one error
                    // that quotes the whole component.
                    hl7Exceptions.Add(new HL7Exception($"Error: Cannot validate TS Component Value: '{components[0]}' with error: {e.Message}"));
                }
            }
        }

        /// <summary>
        /// Chooses the datatype walker from MSH-9-1, compared case-insensitively. REF and RRI are
        /// walked with the v2.4 classes, MDM and ACK with the v2.3.1 classes, and any other type
        /// gets no checks here.
        /// </summary>
        private static IList<HL7Exception> CheckCxeDataTypes(AbstractMessage abstractMessage)
        {
            IList<HL7Exception> hl7Exceptions = new List<HL7Exception>();

            var msh91 = new Terser(abstractMessage).Get("/MSH-9-1");

            if (msh91.ToLower() == "ref" || msh91.ToLower() == "rri")
            {
                ProcessStructure24(abstractMessage, hl7Exceptions);
            }

            if (msh91.ToLower() == "mdm" || msh91.ToLower() == "ack")
            {
                ProcessStructure231(abstractMessage, hl7Exceptions);
            }
            return hl7Exceptions;
        }

        /// <summary>
        /// Flags a code that has no coding system and a coding system that has no code. Both
        /// present, or both empty, passes; null and empty are treated alike.
        /// </summary>
        private static void CheckCode(string code, string codeSystem, IList<HL7Exception> hl7Exceptions)
        {
            // Validate the identifier in conjunction with a coding system value
            if (!string.IsNullOrEmpty(code))
            {
                if(string.IsNullOrEmpty(codeSystem))
                {
                    hl7Exceptions.Add(new HL7Exception($"Error: identifier '{code}' specified without the coding system"));
                }
            }
            else if (!string.IsNullOrEmpty(codeSystem))
            {
                hl7Exceptions.Add(new HL7Exception($"Error: coding system '{codeSystem}' specified without the identifier"));
            }
        }

        /// <summary>
        /// Null means no coding system was given and passes. Any other value must equal 'LN' or
        /// 'SCT' exactly, including case, so 'ln' is reported; fieldType only labels the message.
        /// </summary>
        private static void CheckForCodingSystem(string fieldType, string codingSystem,
            IList<HL7Exception> hl7Exceptions)
        {
            if (codingSystem != null)
            {
                if (codingSystem != "LN" && codingSystem != "SCT")
                {
                    hl7Exceptions.Add(new HL7Exception($"Error: Found {codingSystem}. '{fieldType}' must have a coding system value of LN or SCT."));
                }
            }
        }

        /// <summary>
        /// Checks the ED parts of OBX-5 against HL7 tables in the code store: encoding against
        /// HL70299, data subtype against HL70291 and type of data against HL70191. Only OBX
        /// segments whose first OBX-2 repetition is 'ED' are checked. MDM messages hold OBX
        /// segments directly, REF messages nest them under OBSERVATION and RESULTS_NOTES groups,
        /// and other types return an empty list.
        /// </summary>
        private static IList<HL7Exception> CheckObxEds(AbstractMessage abstractMessage, ICodeStore codeStore)
        {
            IList<HL7Exception> hl7Exceptions = new List<HL7Exception>();

            var msh91 = new Terser(abstractMessage).Get("/MSH-9-1");

            if (msh91.ToLower() == "mdm")
            {
                var mdm = (NHapi.Model.V231.Message.MDM_T02)abstractMessage;
                foreach (NHapi.Model.V231.Segment.OBX obx in mdm.OBXs)
                {
                    if (((NHapi.Model.V231.Datatype.ID)obx.GetField(2, 0)).Value == "ED")
                    {
                        var ed = ((Varies)obx.GetField(5, 0)).Data as NHapi.Model.V231.Datatype.ED;

                        ValidateCode("OBX-5(4)", ed.Encoding.Value, "HL70299", codeStore, hl7Exceptions);
                        ValidateCode("OBX-5(3)", ed.DataSubtype.Value, "HL70291", codeStore, hl7Exceptions);
                        ValidateCode("OBX-5(2)", ed.TypeOfData.Value, "HL70191", codeStore, hl7Exceptions);
                    }
                }
            }
            else if (msh91.ToLower() == "ref")
            {
                var ref_i12 = (NHapi.Model.V24.Message.REF_I12)abstractMessage;
                foreach (var observation in ref_i12.OBSERVATIONs)
                {
                    foreach (var resultsNotes in observation.RESULTS_NOTESs)
                    {
                        var obx = resultsNotes.OBX;

                        if (((ID)obx.GetField(2, 0)).Value == "ED")
                        {
                            var ed = ((Varies)obx.GetField(5, 0)).Data as NHapi.Model.V24.Datatype.ED;

                            ValidateCode("OBX-5(4)", ed.Encoding.Value, "HL70299", codeStore, hl7Exceptions);
                            ValidateCode("OBX-5(3)", ed.DataSubtype.Value, "HL70291", codeStore, hl7Exceptions);
                            ValidateCode("OBX-5(2)", ed.TypeOfData.Value, "HL70191", codeStore, hl7Exceptions);
                        }
                    }
                }
            }
            return hl7Exceptions;
        }

        /// <summary>
        /// Skips the lookup when the table or the code is empty, so an absent component is never
        /// reported here. A failed lookup is a 'Warn:' rather than an 'Error:', and profileId only
        /// labels the message.
        /// </summary>
        private static void ValidateCode(string profileId, string code, string codeSystem, ICodeStore codeStore, ICollection<HL7Exception> exceptions)
        {
            if (!string.IsNullOrEmpty(codeSystem) && !string.IsNullOrEmpty(code) && !codeStore.IsValidCode(codeSystem, code))
            {
                exceptions.Add(new HL7Exception($"Warn: Code '{code}' not found in table '{codeSystem}' with profile '{profileId}'"));
            }
        }

        /// <summary>
        /// Maps the parsed message version to a code-store file by exact string match; any other
        /// version, such as '2.5', throws.
        /// </summary>
        private static string GetCodeStoreFile(string version)
        {
            if (version == "2.3.1")
            {
                return "v231_code_store.xml";
            }
            if (version == "2.4")
            {
                return "v24_code_store.xml";
            }
            throw new Exception($"Unsupported message version '{version}'");
        }

        /// <summary>
        /// Maps the parsed structure name to its profile file; the suffix names the HL7 version
        /// that each profile targets. An unknown name throws, and ValidateMessage reports that as
        /// an error result.
        /// </summary>
        private static string GetProfileFile(string messageType)
        {
            if (messageType == "ACK_T02")
            {
                return "ACK_T02_v231.xml";
            }
            if (messageType == "MDM_T02")
            {
                return "MDM_T02_v231.xml";
            }
            if (messageType == "REF_I12")
            {
                return "REF_I12_v24.xml";
            }
            if (messageType == "RRI_I12")
            {
                return "RRI_I12_v24.xml";
            }
            throw new Exception($"Unsupported message type '{messageType}'");
        }

        /// <summary>
        /// Keeps each exception's message text in order. An empty list becomes a single 'No
        /// formatting errors found' item, so the result list is never empty.
        /// </summary>
        private static IList<ResultItem> Map(ICollection<HL7Exception> exceptions)
        {
            var results = exceptions.Select(e => new ResultItem
            {
                Message = e.Message
            }).ToList();

            if (results.Count == 0)
            {
                results.Add(new ResultItem()
                {
                    Message = "No formatting errors found in message"
                });
            }

            return results;
        }

        /// <summary>
        /// Accepts characters from space through 127, plus carriage return, which is the HL7
        /// segment separator. Every other control character fails, including tab and line feed, so
        /// a file saved with CRLF line endings is reported. File.ReadAllText has already decoded
        /// the bytes, so characters are tested by their decoded values.
        /// </summary>
        private static bool IsAscii(string str)
        {
            foreach (var val in str)
            {
                if (val > 127 || (val < ' ' && val != '\r'))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Applies per-type rules chosen from MSH-9-1, compared case-insensitively. ACK and RRI
        /// forbid MSH-10 matching MSA-2, and MDM forbids MSH-10 matching TXA-12. RRI and REF check
        /// MSH-18 and the PRD roles, and REF also checks each OBX according to its OBX-2 type. Each
        /// branch casts the message to the generated class for its type.
        /// </summary>
        private static IList<HL7Exception> CheckExtraRules(AbstractMessage abstractMessage, ICodeStore codeStore)
        {
            IList<HL7Exception> hl7Exceptions = new List<HL7Exception>();

            var msh91 = new Terser(abstractMessage).Get("/MSH-9-1");

            if (msh91.ToLower() == "ack")
            {
                CheckMessageResponseIdNotmatchV231((NHapi.Model.V231.Message.ACK_T02)abstractMessage, hl7Exceptions);
            }
            else if (msh91.ToLower() == "mdm")
            {
                CheckDocIdNotmatchMessageIdV231((NHapi.Model.V231.Message.MDM_T02)abstractMessage, hl7Exceptions);
            }
            else if (msh91.ToLower() == "rri")
            {
                var rri_i12 = (NHapi.Model.V24.Message.RRI_I12) abstractMessage;
                CheckRriI12Msh(rri_i12, hl7Exceptions);
                CheckMessageResponseIdNotmatchV24(rri_i12, hl7Exceptions);
            }
            else if (msh91.ToLower() == "ref")
            {
                var ref_i12 = (NHapi.Model.V24.Message.REF_I12) abstractMessage;
                CheckRefI12Msh(ref_i12, hl7Exceptions);
                // Passed by reference to CheckObxEd for every OBX segment, so a PDF found in any
                // observation satisfies the rule and any later PDF is flagged.
                var wasObxFoundWithEd = false;

                foreach (var observation in ref_i12.OBSERVATIONs)
                {
                    foreach (var resultsNotes in observation.RESULTS_NOTESs)
                    {
                        var obx = resultsNotes.OBX;
                        var obx2 = (ID) obx.GetField(2, 0);

                        // Only ED, FT and the coded types CE, CNE and CWE have rules; other OBX-2
                        // values are not checked.
                        switch (obx2.Value)
                        {
                            case "ED":
                                CheckObxEd(obx, ref wasObxFoundWithEd, codeStore, hl7Exceptions);
                                break;
                            case "FT":
                                CheckFtIsFromAuspdi(obx, codeStore, hl7Exceptions);
                                break;
                            case "CE":
                            case "CNE":
                            case "CWE":
                                CheckObx3And5(obx, obx2.Value, hl7Exceptions);
                                break;
                        }
                    }
                }

                // Raised once per message when no OBX-3 identifier was 'PDF', even if other ED
                // segments exist.
                if (!wasObxFoundWithEd)
                {
                    hl7Exceptions.Add(new HL7Exception($"Error: No 'OBX' segment of 'ED' type with a PDF was found."));
                }
            }

            return hl7Exceptions;
        }

        /// <summary>
        /// Checks one ED-typed OBX. OBX-3 must hold an AUSPDI code with coding system 'AUSPDI', and
        /// each of the four ED parts in OBX-5 must be non-empty. The flag records the first OBX-3
        /// of 'PDF', and each later 'PDF' adds a duplicate error. An empty OBX-3 identifier skips
        /// the PDF and table checks but still gets the coding-system error unless the system is
        /// 'AUSPDI'.
        /// </summary>
        private static void CheckObxEd(OBX obx, ref bool wasObxFoundWithEd, ICodeStore codeStore, IList<HL7Exception> hl7Exceptions)
        {
            var cwe = (CE) obx.GetField(3, 0);
            if (cwe.Identifier.Value != null && !string.IsNullOrEmpty(cwe.Identifier.Value))
            {
                if (cwe.Identifier.Value == "PDF" && !wasObxFoundWithEd)
                {
                    wasObxFoundWithEd = true;
                }
                else if (cwe.Identifier.Value == "PDF" & wasObxFoundWithEd)
                {
                    hl7Exceptions.Add(new HL7Exception($"Error: Multiple 'OBX' segment with an 'ED' containing PDF found."));
                }

                if (!codeStore.IsValidCode("AUSPDI", cwe.Identifier.Value))
                {
                    hl7Exceptions.Add(new HL7Exception($"Error: 'ED' identifier is not from AUSPDI"));
                }
            }
            if (cwe.NameOfCodingSystem.Value == null || cwe.NameOfCodingSystem.Value != "AUSPDI")
            {
                hl7Exceptions.Add(new HL7Exception($"Error: Coding system does not match 'AUSPDI'"));
            }

            // If OBX-5 does not hold a v2.4 ED, the cast gives null and the component checks are
            // skipped.
            var data = ((Varies)obx.GetField(5, 0)).Data as NHapi.Model.V24.Datatype.ED;
            if (data != null)
            {
                if (data.TypeOfData.Value == null || string.IsNullOrEmpty(data.TypeOfData.Value))
                {
                    hl7Exceptions.Add(new HL7Exception($"Error: ED 'type of data' must have a value"));
                }
                if (data.DataSubtype.Value == null || string.IsNullOrEmpty(data.DataSubtype.Value))
                {
                    hl7Exceptions.Add(new HL7Exception($"Error: ED 'data subtype' must have a value"));
                }
                if (data.Encoding.Value == null || string.IsNullOrEmpty(data.Encoding.Value))
                {
                    hl7Exceptions.Add(new HL7Exception($"Error: ED 'encoding' must have a value"));
                }
                if (data.Data.Value == null || string.IsNullOrEmpty(data.Data.Value))
                {
                    hl7Exceptions.Add(new HL7Exception($"Error: ED 'data' must have a value"));
                }
            }
        }

        /// <summary>
        /// An FT-typed OBX needs an OBX-3 identifier found in the AUSPDI table and a coding system
        /// of exactly 'AUSPDI'. A missing identifier and a wrong system are reported separately, so
        /// one segment can give two errors.
        /// </summary>
        private static void CheckFtIsFromAuspdi(OBX obx, ICodeStore codeStore, IList<HL7Exception> hl7Exceptions)
        {
            var cwe = (CE) obx.GetField(3, 0);
            if (cwe.Identifier.Value != null && !string.IsNullOrEmpty(cwe.Identifier.Value))
            {
                if (!codeStore.IsValidCode("AUSPDI", cwe.Identifier.Value))
                {
                    hl7Exceptions.Add(new HL7Exception($"Error: 'FT' identifier is not from AUSPDI"));
                }
            }
            else
            {
                hl7Exceptions.Add(new HL7Exception($"Error: 'FT' identifier is missing"));
            }
            if (cwe.NameOfCodingSystem.Value == null || cwe.NameOfCodingSystem.Value != "AUSPDI")
            {
                hl7Exceptions.Add(new HL7Exception($"Error: Coding system does not match 'AUSPDI'"));
            }
        }

        /// <summary>
        /// The OBX-3 coding system is labelled 'CE' in its message whatever OBX-2 says. OBX-5 must
        /// hold the datatype class named by OBX-2, and its coding system goes through the same
        /// LN-or-SCT rule; a different class gives a type-mismatch error instead.
        /// </summary>
        private static void CheckObx3And5(OBX obx, string dataType, IList<HL7Exception> hl7Exceptions)
        {
            var cwe = (CE) obx.GetField(3, 0);
            CheckForCodingSystem("CE", cwe.NameOfCodingSystem.Value, hl7Exceptions);

            var varies = (Varies) obx.GetField(5, 0);

            if (dataType == "CWE")
            {
                var dataCwe = varies.Data as CWE;
                if (dataCwe != null)
                {
                    CheckForCodingSystem("CWE", dataCwe.NameOfCodingSystem.Value, hl7Exceptions);
                }
                else
                {
                    hl7Exceptions.Add(new HL7Exception($"Error: Type mismatch between OBX-2 (CWE) and OBX-5"));
                }
            }
            else if (dataType == "CNE")
            {
                var dataCne = varies.Data as NHapi.Model.V24.Datatype.CNE;
                if (dataCne != null)
                {
                    CheckForCodingSystem("CNE", dataCne.NameOfCodingSystem.Value, hl7Exceptions);
                }
                else
                {
                    hl7Exceptions.Add(new HL7Exception($"Error: Type mismatch between OBX-2 (CNE) and OBX-5"));
                }
            }
            else if (dataType == "CE")
            {
                var dataCe = varies.Data as CE;
                if (dataCe != null)
                { 
                    CheckForCodingSystem("CE", dataCe.NameOfCodingSystem.Value, hl7Exceptions);
                }
                else
                {
                    hl7Exceptions.Add(new HL7Exception($"Error: Type mismatch between OBX-2 (CE) and OBX-5"));
                }
            }
        }

        /// <summary>
        /// MSH-18 may have at most one repetition, and each repetition must be exactly 'ASCII'; an
        /// absent MSH-18 has no repetitions and passes both checks. Every provider-role repetition
        /// across all PRD segments is counted, and 'IR' and 'AP' must each appear exactly once. For
        /// example, two PRDs with role 'IR' and none with 'AP' give both 'More than one PRD with
        /// role IR' and 'AP was not found'.
        /// </summary>
        private static void CheckRefI12Msh(NHapi.Model.V24.Message.REF_I12 refI12, IList<HL7Exception> hl7Exceptions)
        {
            if (refI12.MSH.CharacterSetRepetitionsUsed > 1)
            {
                hl7Exceptions.Add(new HL7Exception("Error: Invalid character set used"));
            }

            foreach (var characterSet in refI12.MSH.GetCharacterSet())
            {
                if (characterSet.Value != "ASCII")
                {
                    hl7Exceptions.Add(new HL7Exception("Error: Character code must be '' or 'ASCII'"));
                }
            }

            var numPrdRoleIr = 0;
            var numPrdRoleAp = 0;
            foreach(var providerContact in refI12.PROVIDER_CONTACTs)
            {
                // Roles are counted per repetition, so one PRD listing both IR and AP counts
                // toward each.
                var numRoles = providerContact.PRD.ProviderRoleRepetitionsUsed;
                for(var k = 0; k < numRoles; k++)
                {
                    var role = providerContact.PRD.GetProviderRole(k);
                    switch(role.Identifier.Value)
                    {
                        case "IR":
                            numPrdRoleIr++;
                            break;
                        case "AP":
                            numPrdRoleAp++;
                            break;
                    }
                }
            }

            if (numPrdRoleIr == 0)
            {
                hl7Exceptions.Add(new HL7Exception("Error: PRD with role 'IR' was not found"));
            }
            else if (numPrdRoleIr > 1)
            {
                hl7Exceptions.Add(new HL7Exception("Error: More than one PRD with role 'IR' was found"));
            }

            if (numPrdRoleAp == 0)
            {
                hl7Exceptions.Add(new HL7Exception("Error: PRD with role 'AP' was not found"));
            }
            else if (numPrdRoleAp > 1)
            {
                hl7Exceptions.Add(new HL7Exception("Error: More than one PRD with role 'AP' was found"));
            }
        }

        /// <summary>
        /// Applies the same checks as CheckRefI12Msh to the RRI_I12 structure.
        /// </summary>
        private static void CheckRriI12Msh(NHapi.Model.V24.Message.RRI_I12 rriI12, IList<HL7Exception> hl7Exceptions)
        {
            if (rriI12.MSH.CharacterSetRepetitionsUsed > 1)
            {
                hl7Exceptions.Add(new HL7Exception("Error: Invalid character set used"));
            }

            foreach (var characterSet in rriI12.MSH.GetCharacterSet())
            {
                if (characterSet.Value != "ASCII")
                {
                    hl7Exceptions.Add(new HL7Exception("Error: Character code must be '' or 'ASCII'"));
                }
            }

            var numPrdRoleIr = 0;
            var numPrdRoleAp = 0;
            foreach(var providerContact in rriI12.PROVIDER_CONTACTs)
            {
                var numRoles = providerContact.PRD.ProviderRoleRepetitionsUsed;
                for(var k = 0; k < numRoles; k++)
                {
                    var role = providerContact.PRD.GetProviderRole(k);
                    switch(role.Identifier.Value)
                    {
                        case "IR":
                            numPrdRoleIr++;
                            break;
                        case "AP":
                            numPrdRoleAp++;
                            break;
                    }
                }
            }

            if (numPrdRoleIr == 0)
            {
                hl7Exceptions.Add(new HL7Exception("Error: PRD with role 'IR' was not found"));
            }
            else if (numPrdRoleIr > 1)
            {
                hl7Exceptions.Add(new HL7Exception("Error: More than one PRD with role 'IR' was found"));
            }

            if (numPrdRoleAp == 0)
            {
                hl7Exceptions.Add(new HL7Exception("Error: PRD with role 'AP' was not found"));
            }
            else if (numPrdRoleAp > 1)
            {
                hl7Exceptions.Add(new HL7Exception("Error: More than one PRD with role 'AP' was found"));
            }
        }

        /// <summary>
        /// MSH-10 of the response must differ from MSA-2, the control ID being acknowledged. Two
        /// null values compare equal in C#, so they also add the error.
        /// </summary>
        private static void CheckMessageResponseIdNotmatchV24(NHapi.Model.V24.Message.RRI_I12 mess, IList<HL7Exception> hl7Exceptions)
        {
            if (mess.MSH.MessageControlID.Value == mess.MSA.MessageControlID.Value)
            {
                hl7Exceptions.Add(new HL7Exception($"Error: MSH messageid shall NOT match MSA message id"));
            }
        }

        /// <summary>
        /// Applies the same rule to the v2.3.1 ACK_T02 structure.
        /// </summary>
        private static void CheckMessageResponseIdNotmatchV231(NHapi.Model.V231.Message.ACK_T02 mess, IList<HL7Exception> hl7Exceptions)
        {
            if (mess.MSH.MessageControlID.Value == mess.MSA.MessageControlID.Value)
            {
                hl7Exceptions.Add(new HL7Exception($"Error: MSH messageid shall NOT match MSA message id"));
            }
        }

        /// <summary>
        /// MSH-10 must differ from the entity identifier, the first component of TXA-12, the unique
        /// document number.
        /// </summary>
        private static void CheckDocIdNotmatchMessageIdV231(NHapi.Model.V231.Message.MDM_T02 mess, IList<HL7Exception> hl7Exceptions)
        {
            if (mess.MSH.MessageControlID.Value == mess.TXA.UniqueDocumentNumber.EntityIdentifier.Value)
            {
                hl7Exceptions.Add(new HL7Exception($"Error: MSH messageid shall NOT match TXA Unique Document Number"));
            }
        }
    }
}

using System;
using System.IO;
using System.Linq;
using FhirTerminologyServer;
using Xunit;

namespace SecureMessagingConformance.Tests
{
    public class Hl7MessageValidatorTests
    {
        private static readonly TerminologyServer Server = TerminologyServer.Start();
        private readonly Hl7MessageValidator _validator = new Hl7MessageValidator(AppContext.BaseDirectory, Server.Endpoint);

        private static string[] Problems(Hl7MessageValidatorResult result) => result.Results.Select(r => r.Message).ToArray();

        [Fact]
        public void ValidateFile_ConformingReferral_FindsNoProblem()
        {
            var result = _validator.ValidateFile(Messages.Write(Messages.Folder(), "ref.hl7", Messages.Referral), "MP1");

            Assert.Equal(new[] { "No formatting errors found in message" }, Problems(result));
            Assert.Equal("REF^I12", result.MessageType);
            Assert.Equal("Gatton Medical Clinic", result.SenderName);
            Assert.Equal("8003627500000328", result.ReceiverHpio);
        }

        [Fact]
        public void ValidateFile_FaultyReferral_ListsEachProblem()
        {
            var faulty = Messages.Referral
                .Replace("|ASCII|", "|ASCII~8859/1|")
                .Replace("~AP^Author^HL70286", "")
                .Replace("|Citizen^John^^^Mr^^L||19650412|M", "|||19650412|Q")
                .Replace("|20240905|", "|20241305|")
                .Replace("69896004^Rheumatoid arthritis^SCT\r", "999999^Unknown^SCT\r")
                .Replace("|O^Outpatient^HL70284|", "|O^Outpatient|")
                .Replace("8003619900015717^HPII", "8003619900015717^HPII|20240101000000+0930")
                .Replace("Brown^Peter", "Brown^P\u00e9ter")
                .Replace("29545-1^Physical findings^LN", "29545-1^Physical findings^L")
                + "OBX|3|ED|PDF^Display format in PDF^AUSPDI||^application^pdf^^JVBERi0xLjQK||||||F\r";

            var problems = Problems(_validator.ValidateFile(Messages.Write(Messages.Folder(), "ref.hl7", faulty), "MP1"));

            Assert.Contains("Error: Field PID-5 (Patient Name) is required but missing", problems);
            Assert.Contains("Warn: Code 'Q' not found in table 'HL70001' at PID-8", problems);
            Assert.Contains("Warn: Code '999999' not found in 'SCT' by the terminology server at RF1-10", problems);
            Assert.Contains("Error: Invalid character set used", problems);
            Assert.Contains("Error: Character code must be '' or 'ASCII'", problems);
            Assert.Contains("Error: PRD with role 'AP' was not found", problems);
            Assert.Contains("Error: Multiple 'OBX' segment with an 'ED' containing PDF found.", problems);
            Assert.Contains("Error: ED 'encoding' must have a value", problems);
            Assert.Contains("Error: Found L. 'CE' must have a coding system value of LN or SCT.", problems);
            Assert.Contains("Error: message contains non-ASCII characters", problems);
            Assert.Contains("Error: identifier 'O' specified without the coding system", problems);
            Assert.Contains("Error: Offset for this TS with value: '20240101000000+0930' does not match 1000.", problems);
            Assert.Contains(problems, p => p.StartsWith("Error: Cannot validate TS Component Value: '20241305'"));
        }

        [Fact]
        public void ValidateFolder_ValidatesEachHl7File()
        {
            var folder = Messages.Folder();
            Messages.Write(folder, "1_rri.hl7", new MessageGeneratorV24().GenerateRriI12(Messages.Referral, 1));
            Messages.Write(folder, "2_ack.hl7", "MSH|^~\\&|A^A^L|F^800^AUSHICPR|B^B^L|G^801^AUSHICPR|20240306090500+1000||ACK^T02|same-id|P|2.3.1|||NE|NE\rMSA|AA|same-id\r");
            Messages.Write(folder, "3_mdm.hl7", "MSH|^~\\&|A^A^L|F^800^AUSHICPR|B^B^L|G^801^AUSHICPR|20240306090500+1000||MDM^T02|doc-1|P|2.3.1|||AL|NE\rEVN|T02\r" +
                "PID|1||123^^^AUSHIC^NI||Citizen^John\rPV1|1|O\rTXA|1|CN|application|||||||||doc-1|||||AU\r" +
                "OBX|1|ED|PDF^Display format in PDF^AUSPDI||^application^pdf^Base64^JVBERi0xLjQK||||||F\r");
            Messages.Write(folder, "4_ref.hl7", Messages.Referral.Substring(0, Messages.Referral.IndexOf("OBR")));
            Messages.Write(folder, "notes.txt", "not a message");

            var results = _validator.ValidateFolder(folder, "MP6").OrderBy(r => r.File).ToList();

            Assert.Equal(new[] { "1_rri.hl7", "2_ack.hl7", "3_mdm.hl7", "4_ref.hl7" }, results.Select(r => r.File));
            Assert.Equal(new[] { "No formatting errors found in message" }, Problems(results[0]));
            Assert.Equal(new[] { "Error: MSH messageid shall NOT match MSA message id" }, Problems(results[1]));
            Assert.Equal(new[] { "Error: MSH messageid shall NOT match TXA Unique Document Number" }, Problems(results[2]));
            Assert.Contains("Error: No 'OBX' segment of 'ED' type with a PDF was found.", Problems(results[3]));
            Assert.Contains("Error: SegGroup 'OBSERVATION' is required but missing", Problems(results[3]));
        }

        [Fact]
        public void Validate_WhatCannotBeValidated()
        {
            var folder = Messages.Folder();

            Assert.Throws<ArgumentException>(() => _validator.ValidateFile(Path.Combine(folder, "missing.hl7"), "MP1"));
            Assert.Throws<ArgumentException>(() => _validator.ValidateFolder(Path.Combine(folder, "missing"), "MP1"));
            var unknown = _validator.ValidateFile(Messages.Write(folder, "adt.hl7", "MSH|^~\\&|A|B|C|D|20240306||ADT^A01^ADT_A01|adt-1|P|2.4\r"), "MP1");
            Assert.Equal(new[] { "Error: No message structure 'ADT_A01' is known for HL7 version '2.4'" }, Problems(unknown));
            var notNumeric = _validator.ValidateFile(Messages.Write(folder, "ref.hl7", Messages.Referral.Replace("PID|1|", "PID|one|")), "MP1");
            Assert.Equal(new[] { "Error: The value 'one' is not a valid SI" }, Problems(notNumeric));
        }
    }
}

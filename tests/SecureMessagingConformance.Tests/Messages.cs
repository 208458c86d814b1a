using System;
using System.IO;

namespace SecureMessagingConformance.Tests
{
    // HL7 messages the tests work on, and a folder to write them to.
    internal static class Messages
    {
        public const string Referral =
            "MSH|^~\\&|Referrer^R^L|Gatton Medical Clinic^8003621566684455^AUSHICPR|Inbox^I^L|Gatton Specialists^8003627500000328^AUSHICPR|20240305101500+1000||REF^I12^REF_I12|ref-0001|P|2.4|||AL|AL|AUS|ASCII|en^English^ISO6391\r" +
            "RF1|P^Pending^HL70283|R^Routine^HL70280|Med^Medical^HL70281||O^Outpatient^HL70284|REF-0001^GMC|20240305|20240905||69896004^Rheumatoid arthritis^SCT\r" +
            "PRD|RP^Referring Provider^HL70286~AP^Author^HL70286|Smith^Jane^^^Dr^^L|12 Main St^^Gatton^QLD^4343^AUS^B||^WPN^PH^^^^0754621111||8003619900015717^HPII\r" +
            "PRD|RT^Referred to Provider^HL70286~IR^Intended Recipient^HL70286|Brown^Peter^^^Dr^^L^^^20200101&20301231\r" +
            "PID|1||8003608833357361^^^AUSHIC^NI||Citizen^John^^^Mr^^L||19650412|M\r" +
            "OBR|1\r" +
            "OBX|1|ED|PDF^Display format in PDF^AUSPDI||^application^pdf^Base64^JVBERi0xLjQK||||||F\r" +
            "OBX|2|CE|29545-1^Physical findings^LN||69896004^Rheumatoid arthritis^SCT||||||F\r";

        public static string Folder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "smc-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static string Write(string folder, string name, string message)
        {
            var path = Path.Combine(folder, name);
            File.WriteAllText(path, message);
            return path;
        }
    }
}

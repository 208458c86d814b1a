// Example caller of SecureMessagingConformance, whose calling tool is absent. It runs each job on the HL7
// files of a folder (samples/ beside the program unless one is named):
//   1. generates the RRI^I12 response to each REF^I12 there for test types 1-4, into a responses folder;
//   2. finds the expected responses (AA, AE, AR, AA to each referral; AA to each MDM^T02) among all those files;
//   3. validates one generated response, then every .hl7 file of the folder.
// SNOMED CT and LOINC codes go to the FHIR terminology server at FHIR_ENDPOINT, else to the local stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FhirTerminologyServer;
using SecureMessagingConformance;

namespace SecureMessagingConformanceExample
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var samples = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "samples");
            var responses = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "responses");
            var fhirEndpoint = Environment.GetEnvironmentVariable("FHIR_ENDPOINT");
            using (var server = fhirEndpoint == null ? TerminologyServer.Start() : null)
            {
                fhirEndpoint = fhirEndpoint ?? server.Endpoint;
                Console.WriteLine($"FHIR terminology server: {fhirEndpoint}");

                Directory.CreateDirectory(responses);
                foreach (var old in Directory.GetFiles(responses, "*.hl7"))
                {
                    File.Delete(old);
                }
                var expected = new List<Mp6TestMessages>();
                var generator = new MessageGeneratorV24();
                foreach (var file in Directory.GetFiles(samples, "*.hl7").OrderBy(f => f))
                {
                    var message = File.ReadAllText(file);
                    var msh = message.Split('\r', '\n')[0].Split('|');
                    if (msh[0] != "MSH" || msh.Length < 10)
                    {
                        continue; // not an HL7 message: step 3 reports it
                    }
                    if (msh[8].StartsWith("MDM^T02"))
                    {
                        expected.Add(new Mp6TestMessages { ExpectedResponse = "AA", ExpectedMessageCode = "ACK", ExpectedMessageEvent = "T02", ExpectedMessageId = msh[9] });
                    }
                    if (!msh[8].StartsWith("REF^I12"))
                    {
                        continue;
                    }
                    Console.WriteLine($"\n1. RRI^I12 responses to {Path.GetFileName(file)} (message id {msh[9]})");
                    for (var testType = 1; testType <= 4; testType++)
                    {
                        var response = generator.GenerateRriI12(message, testType);
                        var name = $"{Path.GetFileNameWithoutExtension(file)}_RRI_test{testType}.hl7";
                        File.WriteAllText(Path.Combine(responses, name), response);
                        var segments = response.Split('\r', StringSplitOptions.RemoveEmptyEntries);
                        Console.WriteLine($"   test type {testType} -> {name}");
                        foreach (var segment in testType == 1 ? segments : segments.Where(s => s.StartsWith("MSA") || s.StartsWith("RF1")))
                        {
                            Console.WriteLine($"      {segment}");
                        }
                        var code = testType == 2 ? "AE" : testType == 3 ? "AR" : "AA";
                        expected.Add(new Mp6TestMessages { ExpectedResponse = code, ExpectedMessageCode = "RRI", ExpectedMessageEvent = "I12", ExpectedMessageId = msh[9] });
                    }
                }

                Console.WriteLine("\n2. Expected responses");
                var files = Directory.GetFiles(responses, "*.hl7").Concat(Directory.GetFiles(samples, "*.hl7")).ToArray();
                Print(new MessageResponseValidator().ValidateFiles(expected, files));

                Console.WriteLine("\n3. Validation against profiles, code stores and the extra rules");
                var validator = new Hl7MessageValidator(AppContext.BaseDirectory, fhirEndpoint);
                var first = Directory.GetFiles(responses, "*_RRI_test1.hl7").OrderBy(f => f).FirstOrDefault();
                if (first != null)
                {
                    Print(validator.ValidateFile(first, "Validate a generated response"));
                }
                foreach (var result in validator.ValidateFolder(samples, "Validate the sample messages"))
                {
                    Print(result);
                }
            }
        }

        private static void Print(Hl7MessageValidatorResult result)
        {
            Console.WriteLine($"== {result.ConformanceTest}: {result.TestDescription}{(result.File == null ? "" : $" ({result.File})")}");
            if (result.MessageType != null)
            {
                Console.WriteLine($"   {result.MessageType} from {result.SenderName} ({result.SenderHpio}) to {result.ReceiverName} ({result.ReceiverHpio})");
            }
            foreach (var item in result.Results)
            {
                Console.WriteLine($"   - {item.Message}");
            }
        }
    }
}

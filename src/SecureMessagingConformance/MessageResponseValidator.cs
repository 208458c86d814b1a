/*
 * Checks response files against expected HL7 acknowledgements. Each file is read as text and
 * searched for a code^event pair plus an MSA segment holding the expected acknowledgement code and
 * message id. Found flags on the caller's expectation objects are reset, set during matching, then
 * turned into one result line per expectation.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SecureMessagingConformance
{
    public class MessageResponseValidator : IMessageResponseValidator
    {
        public Hl7MessageValidatorResult ValidateFiles(List<Mp6TestMessages> testMessages, string[] filesToTest)
        {
            var totalResult = new List<ResultItem>();

            try
            {
                foreach (var testMessage in testMessages)
                {
                    // Found lives on the caller's objects, so this reset lets the same list be
                    // validated again without carrying over earlier matches.
                    testMessage.Found = false;
                }

                foreach (var fileToTest in filesToTest)
                {
                    var responseMessageContent = File.ReadAllText(fileToTest);

                    foreach (var testMessage in testMessages)
                    {
                        // For example, code "RRI" and event "I12" give "RRI^I12".
                        var eventCombo = $"{testMessage.ExpectedMessageCode}^{testMessage.ExpectedMessageEvent}";
                        var msaCombo = $"MSA|{testMessage.ExpectedResponse}|{testMessage.ExpectedMessageId}";

                        // Matching is plain substring search anywhere in the file. The !Found test
                        // plus break means each file claims at most one expectation, namely the
                        // first unmatched one in list order.
                        if (responseMessageContent.Contains(eventCombo) &&
                            responseMessageContent.Contains(msaCombo) &&
                            !testMessage.Found)
                        {
                            testMessage.Found = true;
                            break;
                        }
                    }
                }

                foreach (var testMessage in testMessages)
                {
                    if (testMessage.Found)
                    {
                        totalResult.Add(new ResultItem() { Message = $"Found response for {testMessage.ExpectedMessageCode}_{testMessage.ExpectedMessageEvent} with message Id: {testMessage.ExpectedMessageId}" });
                    }
                    else
                    {
                        totalResult.Add(new ResultItem() { Message = $"Error: Could not find response for {testMessage.ExpectedMessageCode}_{testMessage.ExpectedMessageEvent} with message Id: {testMessage.ExpectedMessageId}" });
                    }
                }
            }
            catch (Exception ex)
            {
                // Per-message results are only added after all files are scanned, so a failure
                // such as an unreadable file leaves just this line.
                totalResult.Add(new ResultItem() { Message = $"Error while processing messages. {ex.Message}" });
            }

            return new Hl7MessageValidatorResult()
            {
                ConformanceTest = "MP6 - Create RRI_I12 and ACK_T02 messages",
                TestDescription = "Check messageIds returned match messageIds for collection of generated messages",
                Results = totalResult
            };
        }
    }
}

using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace SecureMessagingConformance.Tests
{
    public class MessageResponseValidatorTests
    {
        private static Mp6TestMessages Expect(string response, string id) =>
            new Mp6TestMessages { ExpectedResponse = response, ExpectedMessageCode = "RRI", ExpectedMessageEvent = "I12", ExpectedMessageId = id };

        [Fact]
        public void ValidateFiles_FindsEachExpectedResponseOnce()
        {
            var folder = Messages.Folder();
            var generator = new MessageGeneratorV24();
            var files = new[] { 1, 3, 4 }.Select(t => Messages.Write(folder, $"rri{t}.hl7", generator.GenerateRriI12(Messages.Referral, t))).ToArray();
            var expected = new List<Mp6TestMessages> { Expect("AA", "ref-0001"), Expect("AR", "ref-0001"), Expect("AE", "ref-0001"), Expect("AA", "ref-0001") };

            var result = new MessageResponseValidator().ValidateFiles(expected, files);

            Assert.Equal(new[] { true, true, false, false }, expected.Select(e => e.Found));
            Assert.Equal("Found response for RRI_I12 with message Id: ref-0001", result.Results[0].Message);
            Assert.Equal("Error: Could not find response for RRI_I12 with message Id: ref-0001", result.Results[2].Message);
        }

        [Fact]
        public void ValidateFiles_ReportsAFileItCannotRead()
        {
            var missing = Path.Combine(Messages.Folder(), "missing.hl7");

            var result = new MessageResponseValidator().ValidateFiles(new List<Mp6TestMessages> { Expect("AA", "ref-0001") }, new[] { missing });

            Assert.StartsWith("Error while processing messages.", result.Results.Single().Message);
        }
    }
}

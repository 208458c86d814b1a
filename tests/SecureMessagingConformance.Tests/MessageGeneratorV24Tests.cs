using System;
using System.Globalization;
using NHapi.Base.Parser;
using NHapi.Base.Util;
using Xunit;

namespace SecureMessagingConformance.Tests
{
    public class MessageGeneratorV24Tests
    {
        private static Terser Generate(string referral, int testType, out string text)
        {
            text = new MessageGeneratorV24().GenerateRriI12(referral, testType);
            return new Terser(new PipeParser().Parse(text));
        }

        [Fact]
        public void GenerateRriI12_AnswersEachTestType()
        {
            for (var testType = 1; testType <= 4; testType++)
            {
                var rri = Generate(Messages.Referral, testType, out var text);

                Assert.StartsWith("MSH|^~\\&|Inbox^I^L|Gatton Specialists^8003627500000328^AUSHICPR|Referrer^R^L|Gatton Medical Clinic^", text);
                Assert.Equal("RRI_I12", rri.Get("/MSH-9-3"));
                Assert.NotEqual("ref-0001", rri.Get("/MSH-10"));
                Assert.Equal(new[] { "AA", "AE", "AR", "AA" }[testType - 1], rri.Get("/MSA-1"));
                Assert.Equal(testType == 4, rri.Get("/MSA-2") != "ref-0001");
                Assert.Equal(testType == 1 || testType == 4 ? "A" : "P", rri.Get("/RF1-1-1"));
                Assert.Equal(testType == 1 || testType == 4 ? "GUID" : null, rri.Get("/RF1-11-4"));
                Assert.Equal("REF-0001", rri.Get("/RF1-6-1"));
                Assert.Equal("IR", rri.Get("/PROVIDER_CONTACT(1)/PRD-1(1)-1"));
                Assert.Equal("8003608833357361", rri.Get("/PID-3-1"));
                // the name's validity range is copied, not only its precision
                Assert.Equal("20301231", rri.Get("/PROVIDER_CONTACT(1)/PRD-2-10-2"));
            }
        }

        [Fact]
        public void GenerateRriI12_StampsTheCurrentInstant()
        {
            // in the sender's offset when MSH-7 has one
            var stamp = Generate(Messages.Referral.Replace("20240305101500+1000", "20240305101500-0500"), 1, out _).Get("/MSH-7");
            Assert.EndsWith("-0500", stamp);
            var instant = new DateTimeOffset(DateTime.ParseExact(stamp.Substring(0, 14), "yyyyMMddHHmmss", CultureInfo.InvariantCulture), TimeSpan.FromHours(-5));
            Assert.InRange((DateTimeOffset.UtcNow - instant).TotalMinutes, -1, 1);

            // in the local offset when MSH-7 is empty
            stamp = Generate(Messages.Referral.Replace("20240305101500+1000", ""), 1, out _).Get("/MSH-7");
            Assert.Equal(DateTimeOffset.Now.ToString("zzz", CultureInfo.InvariantCulture).Replace(":", ""), stamp.Substring(14));
        }

        [Fact]
        public void GenerateRriI12_RejectsOtherMessages()
        {
            var ack = "MSH|^~\\&|A|B|C|D|20240306||ACK^T02|ack-1|P|2.3.1\rMSA|AA|mdm-1\r";

            Assert.Equal("Not an REF_I12", Assert.Throws<Exception>(() => new MessageGeneratorV24().GenerateRriI12(ack, 1)).Message);
        }
    }
}

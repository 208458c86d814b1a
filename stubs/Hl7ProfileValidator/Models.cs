// Stand-in for the HL7 profile validator (DigitalHealth.Hl7ProfileValidator): its interfaces and models,
// the runtime form of a conformance profile and the result of a validation.
using System.Collections.Generic;
using NHapi.Base;

namespace DigitalHealth.Hl7ProfileValidator.Interfaces
{
    public interface ICodeStore
    {
        bool HasTable(string table);

        bool IsValidCode(string table, string code);
    }

    public interface ILogger
    {
        void Log(string message);
    }
}

namespace DigitalHealth.Hl7ProfileValidator.Models
{
    public class RuntimeProfile
    {
        public MessageProfile Message { get; set; }
    }

    // A profile's HL7v2xStaticDef: the segments and groups of one message structure.
    public class MessageProfile
    {
        public string MsgStructID { get; set; }
        public IList<ProfileElement> Children { get; set; }
    }

    // A Segment, SegGroup, Field or Component of a profile, with what it holds in Children.
    public class ProfileElement
    {
        public string Kind { get; set; }
        public string Name { get; set; }
        public string Usage { get; set; }
        public int Min { get; set; }
        public string Max { get; set; }
        public int Length { get; set; }
        public string Table { get; set; }
        public string ConstantValue { get; set; }
        public IList<ProfileElement> Children { get; set; }
    }

    public class ProfileValidatorResult
    {
        public IList<HL7Exception> Hl7Exceptions { get; } = new List<HL7Exception>();
        public string MessageType { get; set; }
        public string SenderName { get; set; }
        public string SenderHpio { get; set; }
        public string ReceiverName { get; set; }
        public string ReceiverHpio { get; set; }
    }
}

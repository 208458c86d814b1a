using System.Collections.Generic;

namespace SecureMessagingConformance
{
    public class Hl7MessageValidatorResult
    {
        public string ConformanceTest { get; set; }
        public string TestDescription { get; set; }
        public string File { get; set; }
        public string MessageType { get; set; }
        public string ReceiverName { get; set; }
        public string ReceiverHpio { get; set; }
        public string SenderName { get; set; }
        public string SenderHpio { get; set; }

        public IList<ResultItem> Results { get; set; }
    }
}

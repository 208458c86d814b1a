/*
 * Holds one expected response (acknowledgement code, message code, event, id) plus a Found flag
 * set by validation.
 */
namespace SecureMessagingConformance
{
    public class Mp6TestMessages
    {
        public string ExpectedResponse { get; set; }
        public string ExpectedMessageCode { get; set; }
        public string ExpectedMessageEvent { get; set; }
        public string ExpectedMessageId { get; set; }

        public bool Found { get; set; }
    }
}

namespace SecureMessagingConformance
{
    public class ResultItem
    {
        public string Message { get; set; }
    }
}

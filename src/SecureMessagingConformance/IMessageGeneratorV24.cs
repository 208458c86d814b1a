namespace SecureMessagingConformance
{
    public interface IMessageGeneratorV24
    {
        string GenerateRriI12(string refMessage, int testType);
    }
}

using System.Collections.Generic;

namespace SecureMessagingConformance
{
    public interface IMessageResponseValidator
    {
        Hl7MessageValidatorResult ValidateFiles(List<Mp6TestMessages> testMessages, string[] filesToTest);
    }
}

using System.Collections.Generic;

namespace SecureMessagingConformance
{
    public interface IHl7MessageValidator
    {
        Hl7MessageValidatorResult ValidateFile(string hl7FilePath, string conformanceTest);

        IList<Hl7MessageValidatorResult> ValidateFolder(string folder, string conformanceTest);
    }
}

// Stand-in for the HL7 profile validator (DigitalHealth.Hl7ProfileValidator.DebugLogger): logs to the debug output.
using System.Diagnostics;
using DigitalHealth.Hl7ProfileValidator.Interfaces;

namespace DigitalHealth.Hl7ProfileValidator
{
    public class DebugLogger : ILogger
    {
        public void Log(string message) => Debug.WriteLine(message);
    }
}

// Stand-in for NHapi 2.x (NHapi.Base.HL7Exception): a problem found in an HL7 message.
using System;

namespace NHapi.Base
{
    public class HL7Exception : Exception
    {
        public HL7Exception(string message) : base(message)
        {
        }
    }
}

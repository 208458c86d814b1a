/*
 * Holds a version string and two enums with explicit values. ProtocolType skips 2 and 4, and
 * Affiliation starts at 1, so default(Affiliation) is 0, which matches no named member.
 */
using System.Resources;

namespace InspireShared.Constants
{
    public class DB
    {
        #region "Inspire Core"
        public const string VERSION = "1.0";

        public enum ProtocolType
        {
            Code2550 = 1,
            Code2591P1 = 3,
            Code2662 = 5,
            Code2591P2 = 6,
            Code9161 = 7,
            Code9819 = 8
        }

        public enum Affiliation
        {
            TELNOVO =  1,
            EvveLix = 2,
            Inspire = 3
        }

        #endregion
    }
}

/*
 * Holds an access code for a protocol period, linked by ProtocolPeriodId and its navigation
 * object, with an Assigned flag.
 */
namespace InspireShared.SimsModels
{
    public class GizmoCodes
    {
        public int Id { get; set; }
        public int ProtocolPeriodId { get; set; }
        public string AccessCode { get; set; }
        public bool Assigned { get; set; }

        public ProtocolPeriod ProtocolPeriod { get; set; }
    }
}

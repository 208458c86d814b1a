/*
 * Bundles two protocol records with a survey link string.
 */
using InspireShared.SimsModels;

namespace InspireShared.dto
{
    public class SurveyDto
    {
        public PatientProtocols PatientProtocol { get; set; }
        public PatientProtocols9819 PatientProtocol9819 { get; set; }
        public string RedcapSurveyLink { get; set; }
    }
}

using System;
using System.ComponentModel.DataAnnotations;

namespace InspireShared.dto
{
    /// <summary>
    /// DTO: Wraps a set of rules about how to display a particular survey on the Patient Homepage based on survey meta data provided by RedCap
    /// </summary>
    public class PatientRedCapMetaDto
    {
        public int PatientCaseId { get; set; }

        /// <summary>
        /// Only periods 0 through 4 pass validation.
        /// </summary>
        [Range(0, 4)]
        public int CurrentPeriod { get; set; }

        public int PatientProtocolsId { get; set; }

        public int PatientProtocols9819Id { get; set; }

        public string RedcapSurveyLink { get; set; }

        public DateTime? PeriodStartDate { get; set; }

        /// <summary>
        /// A null value passes Range. Only a value that is set must lie in 0–100.
        /// </summary>
        [Range(0, 100)]
        public int? PercentCompleted { get; set; }

        public DateTime? SurveyExpires { get; set; }
    }
}

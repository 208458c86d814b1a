/*
 * Holds a condition using the FHIR Condition status enums, with required case ID, statuses, type
 * and text. The constructor presets the Active and Confirmed statuses and the type "Bothers", the
 * same text as AppConstants.MOOD_BOTHERS, so a new instance passes Required on all three.
 */
using System;
using Hl7.Fhir.Model;
using System.ComponentModel.DataAnnotations;

namespace InspireShared.CentaurModels
{
    public class CentaurCondition
    {
        public CentaurCondition()
        {
            ClinicalStatus = Condition.ConditionClinicalStatusCodes.Active;
            VerificationStatus = Condition.ConditionVerificationStatus.Confirmed;
            Type = "Bothers";
        }

        [Required]
        public string CaseId { get; set; }
        public int? SetsId { get; set; }
        public int? SortOrder { get; set; }
        [Required]
        public Condition.ConditionClinicalStatusCodes ClinicalStatus { get; set; }
        [Required]
        public Condition.ConditionVerificationStatus VerificationStatus { get; set; }
        [Required]
        public string Type { get; set; }
        /// <summary>
        /// Text of 1 to 250 characters passes; an empty string or one of 251 characters fails.
        /// </summary>
        [Required]
        [StringLength(250, MinimumLength = 1, ErrorMessage = "condition text must be at least 1 characters.")]
        public string Text { get; set; }
        public DateTime? AssertedDate { get; set; }
        public string Id { get; set; }
    }
}

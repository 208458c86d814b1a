/*
 * Holds a goal with a FHIR Goal lifecycle status and required case and identifier IDs. Status is a
 * non-nullable enum, so Required always passes and an unset status is the enum's zero value.
 */
using System;
using Hl7.Fhir.Model;
using System.ComponentModel.DataAnnotations;

namespace InspireShared.CentaurModels
{
    public class CentaurGoal
    {
        [Required]
        public string CaseId { get; set; }
        [Required]
        public string IdentifierId { get; set; }
        public int? SetsId { get; set; }
        [Required]
        public Goal.GoalLifecycleStatus Status { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Outcome { get; set; }
        public DateTime? StartDate { get; set; }

        public string Id { get; set; }

        public string Note { get; set; }
    }
}

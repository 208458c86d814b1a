/*
 * Holds a patient with a required string CaseId; PatientId is protected, visible only to
 * subclasses.
 */
using System.ComponentModel.DataAnnotations;

namespace InspireShared.CentaurModels
{
  public class CentaurPatient
    {
        protected string PatientId { get; set; }

        [Required]
        public string CaseId { get; set; }
        public string Notes { get; set; }
    }
}

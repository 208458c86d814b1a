/*
 * Consent form model that adds a custom Validate step to its attribute rules. The progress
 * indicator is built lazily: the first two steps get the check and blue-circle images, and the
 * survey step falls back to the default image.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace InspireShared.dto
{
    public class ConsentDto :  IValidatableObject
    {
        private PreRegProgressDto _preRegProgressVM = null;
        public int PatientCaseID { get; set; }
        public int PatientProtocolsID { get; set; }

        [Display(Name = "consent")]
        public bool? ConsentStatus { get; set; }
        /// <summary>
        /// This bool is non-nullable, so Required never fails and false passes.
        /// </summary>
        [Required]
        public bool AgreesToPrivacyAndUse { get; set; }
        public bool ContactFutureStudies { get; set; }
        public List<LookUp4DDsDto> ConsentOptions { get; set; }
        public List<LookUp4DDsDto> FutureStudies { get; set; }
        public bool HasViewedConsent { get; set; }

        /// <summary>
        /// Yields at most one error, tied to ConsentStatus. Example: not viewed with ConsentStatus
        /// true gives the read-the-form error. Viewed with null gives the select error. Viewed with
        /// true or false gives no error.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            if (!HasViewedConsent)
            {
                yield return new ValidationResult("Please read the consent form before choosing Yes or No", new[] { "ConsentStatus" });
            }
            else if (!ConsentStatus.HasValue)
            {
                yield return new ValidationResult("You must select either Yes or No to continue", new[] { "ConsentStatus" });
            }
        }

        /// <summary>
        /// Created on first read and reused afterwards.
        /// </summary>
        public PreRegProgressDto PreRegProgressVM
        {
            get
            {
                if (_preRegProgressVM == null)
                {
                    _preRegProgressVM = new PreRegProgressDto("/images/progress-check.svg", "/images/progress-blue-circle.svg", null);
                }
                return _preRegProgressVM;
            }
        }
    }
}

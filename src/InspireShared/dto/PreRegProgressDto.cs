/*
 * Holds the image paths for three registration progress steps.
 */
namespace InspireShared.dto
{
    public class PreRegProgressDto
    {
        public string ConfirmStateUrl { get; set; }
        public string ConsentStateUrl { get; set; }
        public string SurveyStateUrl { get; set; }

        /// <summary>
        /// Replaces each null argument with the light-circle image but keeps empty strings, so
        /// (null, "x", null) yields light, x, light.
        /// </summary>
        public PreRegProgressDto(string confirmStateUrl, string consentStateUrl, string surveyStateUrl)
        {
            ConfirmStateUrl = confirmStateUrl ?? "/images/progress-light-circle.svg";
            ConsentStateUrl = consentStateUrl ?? "/images/progress-light-circle.svg";
            SurveyStateUrl = surveyStateUrl ?? "/images/progress-light-circle.svg";
        }

    }
}

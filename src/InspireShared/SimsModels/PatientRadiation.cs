/*
 * Records one radiation treatment under a diagnosis: type, area, site, laterality, doses, dates
 * and complications. Several coded choices are paired with an Other text field. Only
 * PatientDiagnosis is a typed reference; the other Id fields are plain integers.
 */
using System;

namespace InspireShared.SimsModels
{
    public class PatientRadiation
    {
        public int PatientRadiationId { get; set; }
        public int PatientDiagnosisId { get; set; }
        public int RadTypeId { get; set; }
        public string RadTypeOther { get; set; }
        public int RadAreaId { get; set; }
        public int RadSiteId { get; set; }
        public string RadSiteOther { get; set; }
        public int LateralityId { get; set; }
        /// <summary>
        /// SiteDose is a required int that reads 0 when unset, while BoostDose is nullable, so a
        /// missing boost is null but a missing site dose looks the same as zero.
        /// </summary>
        public int SiteDose { get; set; }
        public int RadUnitsOfMeasureId { get; set; }
        public int RadBoostSiteId { get; set; }
        public string RadBoostSiteOther { get; set; }
        public int? BoostDose { get; set; }
        public bool ChkUnavailable { get; set; }
        public bool ChkDoseEstimated { get; set; }
        public DateTime? DateStarted { get; set; }
        public DateTime? DateStopped { get; set; }
        public bool ChkDatesEstimated { get; set; }
        public string Complications { get; set; }
        public bool MarkArchived { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModifiedDate { get; set; }
        /// <summary>
        /// Nullable precision codes that go with DateStarted and DateStopped; this class does not
        /// interpret their values.
        /// </summary>
        public int? DateStartedPrecision { get; set; }
        public int? DateStoppedPrecision { get; set; }
        /// <summary>
        /// Decimal, nullable doses kept apart from the integer SiteDose and BoostDose; null means
        /// none was recorded.
        /// </summary>
        public decimal? HeadDoseInCGy { get; set; }
        public decimal? ChestDoseInCGy { get; set; }
        public decimal? TbiDoseInCGy { get; set; }

        public PatientDiagnosis PatientDiagnosis { get; set; }
    }
}

/*
 * Records one surgical procedure under a diagnosis: area, site, procedure and laterality codes,
 * the surgery date, node findings and complications, with a link back to the PatientDiagnosis.
 */
using System;

namespace InspireShared.SimsModels
{
    public class PatientSurgery
    {
        public int PatientSurgeryId { get; set; }
        public int PatientDiagnosisId { get; set; }
        public int TxAreaId { get; set; }
        public int TxSiteId { get; set; }
        public int TxProcedureId { get; set; }
        public string TxProcedureOther { get; set; }
        public int TxLateralityId { get; set; }
        /// <summary>
        /// A required DateTime, paired with SurgeryDateEstimated and the nullable
        /// SurgeryDatePrecision; when unset it reads as DateTime.MinValue.
        /// </summary>
        public DateTime DateOfSurgery { get; set; }
        public bool SurgeryDateEstimated { get; set; }
        /// <summary>
        /// Node findings are strings, so values are stored as given and are not checked as numbers
        /// here.
        /// </summary>
        public string NodesFound { get; set; }
        public string NodesRemoved { get; set; }
        public string Complications { get; set; }
        public bool MarkArchived { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModifiedDate { get; set; }
        public int? SurgeryDatePrecision { get; set; }
        public string TxSiteOther { get; set; }
        /// <summary>
        /// Two optional detail codes; null means no further detail was recorded.
        /// </summary>
        public int? TxProcedureDetailId { get; set; }
        public int? TxProcedureDetail2Id { get; set; }

        public PatientDiagnosis PatientDiagnosis { get; set; }
    }
}

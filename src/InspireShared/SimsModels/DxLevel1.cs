/*
 * Describes one top-level DxLevel1 entry with description, sort order, archive flag and audit
 * fields. It exposes its DxLevel2 children and the patient diagnoses that refer to it.
 */
using System;
using System.Collections.Generic;

namespace InspireShared.SimsModels
{
    public class DxLevel1
    {
        /// <summary>
        /// Both collections start as empty sets, so children and diagnoses can be added or
        /// enumerated without a null check.
        /// </summary>
        public DxLevel1()
        {
            DxLevel2 = new HashSet<DxLevel2>();
            PatientDiagnosis = new HashSet<PatientDiagnosis>();
        }

        public int DxLevel1Id { get; set; }
        public string Description { get; set; }
        public int SortOrder { get; set; }
        public bool MarkArchived { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModifiedDate { get; set; }

        public ICollection<DxLevel2> DxLevel2 { get; set; }
        public ICollection<PatientDiagnosis> PatientDiagnosis { get; set; }
    }
}

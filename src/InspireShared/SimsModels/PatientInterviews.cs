/*
 * Holds one patient interview record for a patient case as plain settable properties, with no
 * logic or validation. Ids such as PatientCaseId and SecurityQuestionId1 sit alongside the related
 * objects in the last three properties, and nothing here keeps each id matched to its object.
 */
using System;

namespace InspireShared.SimsModels
{
    //PatientInterviews
    public class PatientInterviews
    {
        public int PatientInterviewsId { get; set; }
        public int PatientCaseId { get; set; }
        /// <summary>
        /// Nullable bool: null means not recorded, which is distinct from false.
        /// </summary>
        public bool? NeedsInterpreter { get; set; }
        public string Language { get; set; }
        /// <summary>
        /// The Insurance1 and Insurance2 groups mirror each other field for field; all their fields
        /// accept null, so a second insurance can be left empty.
        /// </summary>
        public string Insurance1Number { get; set; }
        public string Insurance1Group { get; set; }
        public string Insurance1Subscriber { get; set; }
        public DateTime? Insurance1BirthDate { get; set; }
        public string Insurance2Number { get; set; }
        public string Insurance2Group { get; set; }
        public string Insurance2Subscriber { get; set; }
        public DateTime? Insurance2BirthDate { get; set; }
        public int? ReferralSourceId { get; set; }
        public string ReferralOther { get; set; }
        public string ReferralTypeValue { get; set; }
        public string ReferralDoctor { get; set; }
        /// <summary>
        /// These Has flags are strings, not bools, so the type enforces no set of allowed values.
        /// </summary>
        public string HasActiveSite { get; set; }
        public string HasMultipleDx { get; set; }
        /// <summary>
        /// Dx1 and Dx2 repeat one layout for two diagnoses; each date and its Precision and
        /// Estimated companions are separate nullable values with no rule linking them here.
        /// </summary>
        public int? Dx1Level1Id { get; set; }
        public int? Dx1Level2Id { get; set; }
        public string Dx1Additional { get; set; }
        public DateTime? Dx1Date { get; set; }
        public int? Dx1Precision { get; set; }
        public bool? Dx1DateEstimated { get; set; }
        public string Dx1Stage { get; set; }
        /// <summary>
        /// Treatment type ids are held together in one string; any splitting or joining happens
        /// outside this class.
        /// </summary>
        public string Dx1TxTypeIds { get; set; }
        public string Dx1TxTypeOther { get; set; }
        public string Dx1TxFinished { get; set; }
        public DateTime? Dx1LastTxDate { get; set; }
        public int? Dx1LastTxPrecision { get; set; }
        public bool? Dx1LastTxDateEstimated { get; set; }
        public int? Dx2Level1Id { get; set; }
        public int? Dx2Level2Id { get; set; }
        public string Dx2Additional { get; set; }
        public DateTime? Dx2Date { get; set; }
        public int? Dx2Precision { get; set; }
        public bool? Dx2DateEstimated { get; set; }
        public string Dx2Stage { get; set; }
        public string Dx2TxTypeIds { get; set; }
        public string Dx2TxTypeOther { get; set; }
        public string Dx2TxFinished { get; set; }
        public DateTime? Dx2LastTxDate { get; set; }
        public int? Dx2LastTxPrecision { get; set; }
        public bool? Dx2LastTxDateEstimated { get; set; }
        public string Concerns { get; set; }
        public string HasNutritionistInterest { get; set; }
        public string CompleteSurveyOnline { get; set; }
        public int? SecurityQuestionId1 { get; set; }
        public int? SecurityQuestionId2 { get; set; }
        public string SecurityQuestionResponse1 { get; set; }
        public string SecurityQuestionResponse2 { get; set; }
        /// <summary>
        /// Non-nullable audit fields: unset dates read as DateTime.MinValue and MarkArchived reads
        /// as false.
        /// </summary>
        public bool MarkArchived { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModifiedDate { get; set; }
        public string Dx1TxLocations { get; set; }
        public string Dx2TxLocations { get; set; }

        public PatientDemographic PatientCase { get; set; }
        /// <summary>
        /// Both navigations use SecurityQuestion, one for each question id above.
        /// </summary>
        public SecurityQuestion SecurityQuestionId1Navigation { get; set; }
        public SecurityQuestion SecurityQuestionId2Navigation { get; set; }
    }
}

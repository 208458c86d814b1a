namespace PatientGateway
{
    /// <summary>
    /// Types of Entry as defined in the GMS Integration Specification Document
    /// on C# class naming. 
    /// </summary>
    public enum DisplayGroup
    {
        /// <summary>
        /// An Unknown Entry
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Designed to be used to display on a persons home page
        /// or combining past history for a clinician.
        /// </summary>
        JournalView = 1,
        /// <summary>
        /// A list of diagnoses, effectivly problem groupings
        /// </summary>
        Diagnoses = 2,
        /// <summary>
        /// Any lifestyle related data such as BMI,
        /// Weight
        /// Alchol/Drug use
        /// </summary>
        Lifestyle = 3,
        /// <summary>
        /// Examinations by a clinician such as an assessment of patient
        /// Measurement entry Eg blood pressure, weight.
        /// </summary>
        Examinations = 4,
        /// <summary>
        /// Allergy, Adverse Reaction, Intolerance
        /// All reactions to substances we cant tollerate (store in penicillan table as this is most common)
        /// </summary>
        Allergies = 5,
        /// <summary>
        /// Surgery, Procedures - Things done to the patient
        /// </summary>
        Procedures = 6,
        /// <summary>
        /// Drugs Past / Prescribed
        /// </summary>
        Medication = 7,
        /// <summary>
        /// Results of Tests, Assays, etc, such as blood, urine, GLS Is an included entry within encounters
        /// </summary>
        TestResults = 8,
        /// <summary>
        /// Actual episodes, not an encounter entry this is a summary of encounters, Eg Immunisation Log, Problem Log
        /// </summary>
        Encounters = 9,
        /// <summary>
        /// A problem identified with the patient eg fracture etc
        /// </summary>
        Problems = 10        
    }

    /// <summary>
    /// Defines Episodicity, which describes how a problem fits in the context of an episode of care
    /// </summary>
    public enum Episodicity
    {
        /// <summary>
        /// Unkown episodicity
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// This is the first time the problem has been discovered
        /// </summary>
        First = 1,

        /// <summary>
        /// This problem did not exist prior to the current clinical episode
        /// </summary>
        NewEvent = 2,

        /// <summary>
        /// This problem existed prior to the current clinical episode
        /// </summary>
        Continuing = 3,

        /// <summary>
        /// The problem is not strongly associated with the current clinical episode
        /// </summary>
        Other = 4
    }

    /// <summary>
    /// Defines the open eMIS Velos Group definitions as specified by the
    /// GMS Integration Specification.
    /// </summary>
    public enum OpenHrHeading
    {
        /// <summary>
        /// No heading assigned yet.
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Diagnosis
        /// </summary>
        Diagnosis = 1,
        /// <summary>
        /// Examination
        /// </summary>
        Examination = 2,
        /// <summary>
        /// Intervention
        /// </summary>
        Intervention = 3
    }
}

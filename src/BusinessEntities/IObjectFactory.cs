using System;
using System.Collections.Generic;

namespace PatientGateway
{
    /// <summary>
    /// Interface through which data classes can be created
    /// </summary>
    public interface IObjectFactory
    {
        /// <summary>
        /// Create an IPatientDetail object.
        /// </summary>
        IPatientDetail PatientDetail( IPatient patient, IEnumerable<IEntry> entries );

        /// <summary>
        /// Create an IEncounter object.
        /// </summary>
        IEncounter Encounter( string encounterType );


        /// <summary>
        /// Create an IEncounter object.
        /// </summary>
        IEncounter Encounter( string encounterType, DateTime startTime, DateTime endTime );


        /// <summary>
        /// Create an IDiagnosis object.
        /// </summary>
        IDiagnosis Diagnosis( ReadCodedItem readCode, int priority );

        /// <summary>
        /// Create an IProblem object.
        /// </summary>
        IProblem Problem( ReadCodedItem readCode, string problemName );

        /// <summary>
        /// Create an IJournalEntry object.
        /// </summary>
        IJournalEntry JournalEntry( ReadCodedItem readCode, double value, string measure );

        /// <summary>
        /// Create an IBloodPressure object.
        /// </summary>
        IBloodPressure BloodPressure( ReadCodedItem readCode, int systolic, int diastolic );

        /// <summary>
        /// Create an IHeight object.
        /// </summary>
        IHeight Height( ReadCodedItem readCode, double heightInMetres );


        /// <summary>
        /// Create an IWeight object.
        /// </summary>
        IWeight Weight( ReadCodedItem readCode, double weightInKg );

        /// <summary>
        /// Create an IPeakExpiratoryFlow object.
        /// </summary>
        IPeakExpiratoryFlow PeakExpiratoryFlow( ReadCodedItem readCode, double value );

        /// <summary>
        /// Create an IAlcohol object.
        /// </summary>
        IAlcohol Alcohol( ReadCodedItem readCode, AlcoholStatus status, int alcoholUnits );

        /// <summary>
        /// Create an ISmoking object.
        /// </summary>
        ISmoking Smoking( ReadCodedItem readCode, SmokingStatus status, SmokingType smokes, int amount );

        /// <summary>
        /// Create an IImmunisation object with just IImmunisation information.
        /// </summary>
        IImmunisation Immunisation( string immunisation, string stage, string batch );

        /// <summary>
        /// Create an IImmunisation object with just read code information.
        /// </summary>
        IImmunisation Immunisation( ReadCodedItem readCode, string stage, string batch );

        /// <summary>
        /// Create an ITestResult object.
        /// </summary>
        ITestResult TestResult( ReadCodedItem readCode, double value, string measure );

        /// <summary>
        /// Create an INonDrugAllergy object.
        /// </summary>
        INonDrugAllergy NonDrugAllergy( ReadCodedItem readCode, AllergyArgs allergyArgs );

        /// <summary>
        /// Create an IDrugAllergy object.
        /// </summary>
        IDrugAllergy DrugAllergy( ReadCodedItem readCode, AllergyArgs alleryArgs, DrugCodedItem drug );

        /// <summary>
        /// Create an IAcutePrescription object.
        /// </summary>
        IAcutePrescription AcutePrescription( DrugCodedItem drug, DrugArgs drugArgs );

        /// <summary>
        /// Create an IRepeatPrescription object.
        /// </summary>
        IRepeatPrescription RepeatPrescription( DrugCodedItem drug, DrugArgs drugArgs, int maxIssues, DateTime repeatUntil );
    }
}

namespace TorsaVo
{
    using System;
    using System.Collections.Generic;
    using PatientGateway;

    public class MigObjectFactory : IObjectFactory
    {
        #region Implementation of IObjectFactory

        public IPatientDetail PatientDetail(IPatient patient, IEnumerable<IEntry> entries)
        {
            return new MigPatientDetail(patient, entries);
        }

        public IEncounter Encounter(string encounterType)
        {
            return MigEncounter.Create(encounterType);
        }

        public IEncounter Encounter(string encounterType, DateTime startTime, DateTime endTime)
        {
            return MigEncounter.Create(encounterType, startTime, endTime);
        }

        public IDiagnosis Diagnosis(ReadCodedItem readCode, int priority)
        {
            return MigDiagnosis.Create(readCode, priority);
        }

        public IProblem Problem(ReadCodedItem readCode, string problemName)
        {
            return MigProblem.Create(readCode, 0, problemName);
        }

        public IBloodPressure BloodPressure(ReadCodedItem readCode, int systolic, int diastolic)
        {
            return MigBloodPressure.Create(readCode, systolic, diastolic);
        }

        public IHeight Height(ReadCodedItem readCode, double heightInMetres)
        {
            return MigHeight.Create(readCode, heightInMetres);
        }

        public IWeight Weight(ReadCodedItem readCode, double weightInKg)
        {
            return MigWeight.Create(readCode, weightInKg);
        }

        public IPeakExpiratoryFlow PeakExpiratoryFlow(ReadCodedItem readCode, double value)
        {
            return MigPeakExpiratoryFlow.Create(readCode, value);
        }

        public IAlcohol Alcohol(ReadCodedItem readCode, AlcoholStatus status, int alcoholUnits)
        {
            return MigAlcohol.Create(readCode, status, alcoholUnits);
        }

        public ISmoking Smoking(ReadCodedItem readCode, SmokingStatus status, SmokingType smokes, int amount)
        {
            return MigSmoking.Create(readCode, status, smokes, amount);
        }

        public IImmunisation Immunisation(string immunisation, string stage, string batch)
        {
            return MigImmunisation.Create(immunisation, stage, batch);
        }

        public IImmunisation Immunisation(ReadCodedItem readCode, string stage, string batch)
        {
            return MigImmunisation.Create(readCode, stage, batch);
        }

        public ITestResult TestResult(ReadCodedItem readCode, double value, string measure)
        {
            return MigTestResult.Create(readCode, value, measure);
        }

        public INonDrugAllergy NonDrugAllergy(ReadCodedItem readCode, AllergyArgs allergyArgs)
        {
            return MigNonDrugAllergy.Create(readCode, allergyArgs);
        }

        public IDrugAllergy DrugAllergy(ReadCodedItem readCode, AllergyArgs alleryArgs, DrugCodedItem drug)
        {
            return MigDrugAllergy.Create(readCode, alleryArgs, drug);
        }

        public IAcutePrescription AcutePrescription(DrugCodedItem drug, DrugArgs drugArgs)
        {
            return MigAcutePrescription.Create(drug, drugArgs);
        }

        public IRepeatPrescription RepeatPrescription(DrugCodedItem drug, DrugArgs drugArgs, int maxIssues, DateTime repeatUntil)
        {
            return MigRepeatPrescription.Create(drug, drugArgs, maxIssues, repeatUntil);
        }

        public IJournalEntry JournalEntry(ReadCodedItem readCode, double value, string measure)
        {
            return MigJournalEntry.Create(readCode, value, measure);
        }

        #endregion
    }
}

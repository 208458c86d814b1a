/*
 * Deserialises patient detail XML into a patient plus one flat list of clinical entries, then
 * exposes typed views of that list. Each XML entity becomes an entry chosen by its tag, except
 * smoking entities, which each expand into several smoking items. The typed properties filter the
 * shared list with each entry class's own predicate and cast to that class. A second constructor
 * skips XML and wraps a ready-made patient and entries.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using TorsaVo.ServiceReference;
using PatientGateway;

namespace TorsaVo
{
    public class MigPatientDetail : IPatientDetail
    {
        private IPatient _patient;
        /// <summary>
        /// Single store behind every typed property; filled only by the constructors.
        /// </summary>
        private readonly List<IEntry> _allEntries;

        /// <summary>
        /// Set only by the XML constructor, so it is null for the other two.
        /// </summary>
        public string OriginalXml { get; private set; }

        public IPatient Patient
        {
            // Reading Patient never returns null: if nothing was assigned, a blank GatewayPatient
            // is created on first read and kept.
            get { return _patient ?? (_patient = new GatewayPatient()); }
            private set { _patient = value; }
        }

        public MigPatientDetail()
        {
            _allEntries = new List<IEntry>();
        }

        /// <summary>
        /// Malformed XML makes XmlSerializer throw and a null string makes StringReader throw. The
        /// patient is set before entities are checked, so a document without entities still yields
        /// patient data.
        /// </summary>
        public MigPatientDetail(string detailPatientXml) : this()
        {
            OriginalXml = detailPatientXml;

            var detailedRecord = CreateDetailedRecord(detailPatientXml);
            Patient = new MigPatient(detailedRecord);

            if (detailedRecord.entity == null)
            {
                return;
            }

            // Non-smoking entries are added first and smoking items after them, so AllEntries is
            // not in document order when the two kinds interleave. An entity with an unlisted tag
            // makes CreateEntry throw and aborts construction.
            _allEntries.AddRange(detailedRecord.entity.Where(IsNotSmoking).Select(CreateEntry));
            foreach (var smokingEntity in detailedRecord.entity.Where(IsSmoking))
            {
                // Each smoking entity contributes the whole sequence MigSmokingItems yields, not a
                // single entry.
                _allEntries.AddRange(new MigSmokingItems(smokingEntity));
            }
        }

        /// <summary>
        /// A null entries sequence gives an empty list; a null patient is replaced by a blank one
        /// on first read of Patient.
        /// </summary>
        public MigPatientDetail(IPatient patient, IEnumerable<IEntry> entries) : this()
        {
            Patient = patient;
            if (entries == null)
            {
                return;
            }
            _allEntries.AddRange(entries);
        }

        /// <summary>
        /// Exposes the internal list itself rather than a copy.
        /// </summary>
        public IEnumerable<IEntry> AllEntries
        {
            get
            {
                return _allEntries;
            }
        }

        /// <summary>
        /// Each typed property re-filters the whole list on every enumeration. Cast targets the
        /// concrete class, so an entry that passes the predicate but is of another type throws
        /// InvalidCastException when enumerated.
        /// </summary>
        public IEnumerable<IEncounter> Encounters
        {
            get
            {
                return _allEntries.Where(MigEncounter.IsEncounter).Cast<MigEncounter>();
            }
        }
        public IEnumerable<IProblem> Problems
        {
            get
            {
                return _allEntries.Where(MigProblem.IsProblem).Cast<MigProblem>();
            }
        }

        public IEnumerable<IDiagnosis> Diagnoses
        {
            get
            {
                return _allEntries.Where(IsDiagnosis).Cast<MigDiagnosis>();
            }
        }

        /// <summary>
        /// An entry that also counts as a problem is left to Problems, so it never appears in both
        /// Problems and Diagnoses.
        /// </summary>
        private bool IsDiagnosis(IEntry entry)
        {
            return MigDiagnosis.IsDiagnosis(entry) && !MigProblem.IsProblem(entry);
        }
        public IEnumerable<IBloodPressure> BloodPressures
        {
            get
            {
                return _allEntries.Where(MigBloodPressure.IsBloodPressure).Cast<MigBloodPressure>();
            }
        }

        public IEnumerable<IHeight> Heights
        {
            get
            {
                return _allEntries.Where(MigHeight.IsHeight).Cast<MigHeight>();
            }
        }

        public IEnumerable<IWeight> Weights
        {
            get
            {
                return _allEntries.Where(MigWeight.IsWeight).Cast<MigWeight>();
            }
        }

        public IEnumerable<IPeakExpiratoryFlow> PeakExpiratoryFlows
        {
            get { return _allEntries.Where(MigPeakExpiratoryFlow.IsMigPeakExpiratoryFlow).Cast<MigPeakExpiratoryFlow>(); }
        }

        /// <summary>
        /// In the XML path, smoking items come only from MigSmokingItems, because CreateEntry has
        /// no smoking case.
        /// </summary>
        public IEnumerable<ISmoking> SmokingEntries
        {
            get { return _allEntries.Where(MigSmoking.IsSmoking).Cast<MigSmoking>(); }
        }

        public IEnumerable<IAlcohol> AlcoholEntries
        {
            get { return _allEntries.Where(MigAlcohol.IsAlcohol).Cast<MigAlcohol>(); }
        }

        public IEnumerable<INonDrugAllergy> NonDrugAllergies
        {
            get { return _allEntries.Where(MigNonDrugAllergy.IsNonDrugAllergy).Cast<MigNonDrugAllergy>(); }
        }

        public IEnumerable<IDrugAllergy> DrugAllergies
        {
            get { return _allEntries.Where(MigDrugAllergy.IsDrugAllergy).Cast<MigDrugAllergy>(); }
        }

        public IEnumerable<ITestResult> TestResults
        {
            get { return _allEntries.Where(MigTestResult.IsTestResult).Cast<MigTestResult>(); }
        }

        public IEnumerable<IOperation> Operations
        {
            get { return _allEntries.Where(MigOperation.IsOperation).Cast<MigOperation>(); }
        }

        public IEnumerable<IImmunisation> Immunisations
        {
            get { return _allEntries.Where(MigImmunisation.IsImmunisation).Cast<MigImmunisation>(); }
        }

        public IEnumerable<IJournalEntry> JournalEntries
        {
            get { return _allEntries.Where(MigJournalEntry.IsJournalEntry).Cast<MigJournalEntry>(); }
        }

        public IEnumerable<IAcutePrescription> AcutePrescriptions
        {
            get { return _allEntries.Where(MigAcutePrescription.IsAcutePrescription).Cast<MigAcutePrescription>(); }
        }

        public IEnumerable<IPresciptionIssue> PrescriptionIssues
        {
            get { return _allEntries.Where(MigPrescriptionIssue.IsPrescriptionIssue).Cast<MigPrescriptionIssue>(); }
        }

        public IEnumerable<IRepeatPrescription> RepeatPrescriptions
        {
            get { return _allEntries.Where(MigRepeatPrescription.IsRepeatPrescription).Cast<MigRepeatPrescription>(); }
        }

        /// <summary>
        /// The string must describe a results root element, otherwise Deserialize throws
        /// InvalidOperationException.
        /// </summary>
        private static results CreateDetailedRecord(string xml)
        {
            var serializer = new XmlSerializer(typeof(results));
            var sr = new StringReader(xml);
            return (results)serializer.Deserialize(sr);
        }

        private static bool IsSmoking(resultsEntity entity)
        {
            // Exact, case-sensitive match; any other spelling goes to CreateEntry and throws
            // there.
            return entity.tag == "Journal:Lifestyle/Smoking";
        }

        private static bool IsNotSmoking(resultsEntity entity)
        {
            return !IsSmoking(entity);
        }

        /// <summary>
        /// Tags are matched exactly and case-sensitively, and medication tags must carry their full
        /// compound path, such as "Journal:Medication/Issued Medication". Plain "Journal" maps to a
        /// journal entry, while each listed "Journal:" variant maps to its own type.
        /// </summary>
        private static IEntry CreateEntry(resultsEntity entity)
        {
            switch (entity.tag)
            {
                case "Encounter":
                    return MigEncounter.Create(entity);
                case "Problem":
                    return MigProblem.Create(entity);
                case "Journal:Diagnosis":
                    return MigDiagnosis.Create(entity);
                case "Journal:Examinations/Blood Pressure":
                    return MigBloodPressure.Create(entity);
                case "Journal:Examinations/Height":
                    return MigHeight.Create(entity);
                case "Journal:Examinations/Weight":
                    return MigWeight.Create(entity);
                case "Journal:Examinations/Peak Flow":
                    return MigPeakExpiratoryFlow.Create(entity);
                case "Journal:Lifestyle/Alcohol":
                    return MigAlcohol.Create(entity);
                case "Journal:Allergies/Non-drug Allergy":
                    return MigNonDrugAllergy.Create(entity);
                case "Journal:Allergies/Drug Allergy":
                    return MigDrugAllergy.Create(entity);
                case "Journal:Test Result":
                    return MigTestResult.Create(entity);
                case "Journal:Procedures/Operation":
                    return MigOperation.Create(entity);
                case "Journal:Procedures/Immunisation":
                    return MigImmunisation.Create(entity);
                case "Journal":
                    return MigJournalEntry.Create(entity);
                case "Journal:Medication/Current/Acute Medication:Medication/Acute Medication":
                    return MigAcutePrescription.Create(entity);
                case "Journal:Medication/Issued Medication":
                    return MigPrescriptionIssue.Create(entity);
                case "Journal:Medication/Current/Repeat Medication:Medication/Repeat Medication":
                    return MigRepeatPrescription.Create(entity);                                                                     
            }
            // Reached for any tag not listed, including a null tag.
            throw new GatewayException("Unexpected entity tag");
        }
    }
}

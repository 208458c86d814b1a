using System;
using System.Linq;
using System.Xml.Linq;
using OpenHrMessage;
using TorsaVo;
using TorsaVo.ServiceReference;
using Xunit;
using static PatientGateway.Tests.MigData;

namespace PatientGateway.Tests
{
    public class MigGatewayTests
    {
        private static readonly XNamespace OpenHr = "http://www.e-mis.com/emisopen";
        private static readonly ReadCodedItem BpCode = ReadCodedItem.Create("246..00", "O/E - blood pressure reading");

        [Fact]
        public void SignInOffersTheServicesThenTakesPermissionsAndRecordFilter()
        {
            var mig = Service();
            mig.Accounts[0].Services = new[] { new Service { Id = "S1", Name = "Main Surgery" }, new Service { Id = "S2", Name = "Branch" } };
            var user = User();

            var offered = new MigGateway(mig, user).Authenticate();
            Assert.False(offered.IsAuthenticated);
            Assert.Equal(new[] { "S1", "S2" }, offered.ServiceContexts.Select(s => s.Id));

            user.ServiceContextId = "S2";
            var signedIn = new MigGateway(mig, user).Authenticate();
            Assert.True(signedIn.IsAuthenticated);
            Assert.Equal("Branch", signedIn.ServiceContextName);
            Assert.Equal(new[] { GatewayUser.UserCanViewClinical, GatewayUser.UserCanStartConsultation }, signedIn.Permissions);
            Assert.Equal(mig.DetailedRecordFilter, signedIn.ConfigData);
        }

        [Fact]
        public void DetailedRecordGivesEachTypedEntryWhateverTheCulture()
        {
            var mig = Service(Record(NhsNumber, "Smith", "John", "1960-03-15", "LS1 4AB", "Regular",
                Entity("Encounter", "eventdate@Day=2026-11-02T00:00:00", "category=Surgery consultation", "start_time=2026-11-02T09:10:00"),
                Entity("Problem", "read_code=H33..00", "problem_name=Asthma", "episode=First", "inactive="),
                Entity("Journal:Diagnosis", "read_code=G20..00", "episode=New"),
                Entity("Journal:Examinations/Blood Pressure", "read_code=246..00", "systolic=148", "diastolic=92", "posture=Standing"),
                Entity("Journal:Examinations/Height", "read_code=229..00", "heightcm=172.5"),
                Entity("Journal:Examinations/Weight", "read_code=22A..00", "weightkg=80.4"),
                Entity("Journal:Examinations/Peak Flow", "read_code=339A.00", "num_result=450"),
                Entity("Journal:Test Result", "read_code=44P..00", "num_result=6.2", "abnormal=Yes"),
                Entity("Journal:Allergies/Non-drug Allergy", "read_code=14M..00", "reaction=Allergy"),
                Entity("Journal:Allergies/Drug Allergy", "read_code=14L4.00", "drug_term=Penicillin"),
                Entity("Journal:Lifestyle/Alcohol", "drinker=Ex drinker"),
                Entity("Journal:Lifestyle/Smoking", "smoker=Current smoker", "cigarettes=10", "cigars=2"),
                Entity("Journal:Procedures/Immunisation", "immstype=Influenza"),
                Entity("Journal:Procedures/Operation", "read_code=7721.00"),
                Entity("Journal", "read_code=451E.00", "num_result=78"),
                Entity("Journal:Medication/Current/Acute Medication:Medication/Acute Medication", "drug_term=Amoxicillin", "quantity=21.5"),
                Entity("Journal:Medication/Current/Repeat Medication:Medication/Repeat Medication", "drug_term=Ramipril", "max_issues=12"),
                Entity("Journal:Medication/Issued Medication", "drug_term=Ramipril", "issue_no=5")));

            InCulture("de-DE", () =>
            {
                var record = SignedIn(mig).GetDetailedRecord(NhsNumber);

                Assert.Equal("Smith", record.Patient.Surname);
                Assert.Equal(new DateTime(1960, 3, 15), record.Patient.DateOfBirth);
                Assert.Equal(new DateTime(2026, 11, 2, 9, 10, 0), record.Encounters.Single().StartTime.Value);
                Assert.Equal("Asthma", record.Problems.Single().ProblemName);
                Assert.Equal(Episodicity.NewEvent, record.Diagnoses.Single().Episode);
                Assert.Equal(Position.Standing, record.BloodPressures.Single().Position);
                Assert.Equal(172.5, record.Heights.Single().Height);
                Assert.Equal(80.4, record.Weights.Single().Weight);
                Assert.Equal(450, record.PeakExpiratoryFlows.Single().Value);
                Assert.True(record.TestResults.Single().Abnormal);
                Assert.Equal(AllergyReaction.Allergy, record.NonDrugAllergies.Single().Reaction);
                Assert.Equal("Penicillin", record.DrugAllergies.Single().Drug.Description);
                Assert.Equal(AlcoholStatus.ExDrinker, record.AlcoholEntries.Single().Status);
                Assert.Equal(new[] { SmokingType.Cigarette, SmokingType.Cigar }, record.SmokingEntries.Select(s => s.Smokes));
                Assert.Equal("Influenza", record.Immunisations.Single().Immunisation);
                Assert.Single(record.Operations);
                Assert.Equal(78, record.JournalEntries.Single().Value);
                Assert.Equal(21.5, record.AcutePrescriptions.Single().Quantity);
                Assert.Equal(12, record.RepeatPrescriptions.Single().MaxIssues);
                Assert.Equal(5, record.PrescriptionIssues.Single().IssueNumber);
            });
        }

        [Fact]
        public void DetailedRecordOfAnUnknownPatientOrEntryFails()
        {
            var mig = Service(Record(NhsNumber, "Smith", "John", "1960-03-15", "LS1 4AB", "Regular", Entity("Journal:Referral")));
            var gateway = SignedIn(mig);

            Assert.Equal("PAT_NOT_FOUND", Assert.Throws<GatewayResponseException>(() => gateway.GetDetailedRecord("0000000000")).ExtendedDetail);
            Assert.Throws<GatewayException>(() => gateway.GetDetailedRecord(NhsNumber));
        }

        [Fact]
        public void LookupFindsByNumberOrByNameDateAndPostcodeButNotTheTransferredOut()
        {
            var mig = Service(
                Record(NhsNumber, "Smith", "John", "1960-03-15", "LS1 4AB", "Regular"),
                Record("9434765870", "Smyth", "Mary", "1972-08-30", "LS21 3HE", "Regular"),
                Record("9434765862", "Smith", "Peter", "1950-01-01", "LS1 4AB", "Transferred out"));

            InCulture("de-DE", () =>
            {
                var gateway = SignedIn(mig);
                Assert.Equal("John", gateway.LookupPatient(NhsNumber).Single().Forenames);
                Assert.Equal("John", gateway.LookupPatient("smith", "Jo", new DateTime(1960, 3, 15), "ls14ab", false).Single().Forenames);
                Assert.Equal("Mary", gateway.LookupPatient("Smith", null, DateTime.MinValue, "LS21 3HE", true).Single().Forenames);
                Assert.Equal("John", gateway.LookupPatient("Smith", null, DateTime.MinValue, null, false).Single().Forenames);
                Assert.Empty(gateway.LookupPatient("0000000000"));
            });
        }

        [Fact]
        public void AppointmentsComeForAWeekAtMost()
        {
            var mig = Service();
            var day = new DateTime(2026, 12, 14);
            mig.Book("A1", day.AddHours(9), 10, NhsNumber, "BP review");
            mig.Book("A2", day.AddDays(8), 10, NhsNumber, "Later");
            var gateway = SignedIn(mig);

            var appointment = gateway.GetAppointments(day.AddDays(7), day).Single();
            Assert.Equal("A1", appointment.Id);
            Assert.Equal(10, appointment.DurationMinutes);
            Assert.Equal("Smith", appointment.Patient.Surname);
            Assert.Throws<GatewayException>(() => gateway.GetAppointments(day, day.AddDays(8)));
            Assert.Throws<GatewayException>(() => gateway.GetAppointments(DateTime.MinValue, day));
        }

        [Fact]
        public void ObjectFactoryLooksUpCodesAndTypes()
        {
            var factory = SignedIn(Service()).ObjectFactory;

            Assert.Equal("9N1C.00", factory.Encounter("Home visit").ReadCode.FullCode);
            var other = factory.Encounter("Ward round");
            Assert.Equal("Other", other.EncounterType);
            Assert.Equal("9b0b.", other.ReadCode.Code);
            Assert.Equal("65E..00", factory.Immunisation("Influenza", null, "B1").ReadCode.FullCode);
            Assert.Equal("PNEUMOCOCCAL", factory.Immunisation(ReadCodedItem.Create("6572.00", ""), null, null).Immunisation);
            Assert.Equal(AlcoholStatus.ExDrinker, factory.Alcohol(ReadCodedItem.Create("1367.00", ""), AlcoholStatus.Undefined, 0).Status);
            Assert.Equal("1361.", factory.Alcohol(null, AlcoholStatus.TeeTotaller, 0).ReadCode.Code);
        }

        [Fact]
        public void ObjectFactoryRefusesWrongCodesAndValues()
        {
            var factory = new MigObjectFactory();
            var drug = DrugCodedItem.Create("RAIN3", "Ramipril 5mg capsules", null);

            Assert.Throws<ArgumentException>(() => factory.Height(ReadCodedItem.Create("22A..00", ""), 1.7));
            Assert.Throws<ArgumentException>(() => factory.BloodPressure(BpCode, 80, 120));
            Assert.Throws<ArgumentException>(() => factory.Weight(ReadCodedItem.Create("22A..00", ""), 0));
            Assert.Throws<ArgumentException>(() => factory.Smoking(ReadCodedItem.Create("137P.00", ""), SmokingStatus.Undefined, SmokingType.Cigarette, 5));
            Assert.Throws<ArgumentException>(() => factory.Immunisation("Smallpox", null, null));
            Assert.Throws<ArgumentException>(() => factory.NonDrugAllergy(ReadCodedItem.Create("14M..00", ""),
                new AllergyArgs { Reaction = AllergyReaction.Allergy, Certainty = AllergyCertainty.Certain }));
            Assert.Throws<ArgumentException>(() => factory.AcutePrescription(drug, new DrugArgs { Dosage = "One daily", Form = "capsule" }));
            Assert.Throws<ArgumentException>(() => factory.RepeatPrescription(drug, new DrugArgs { Dosage = "One daily", Form = "capsule", Quantity = 28 }, 100, DateTime.Today.AddMonths(6)));
        }

        [Fact]
        public void SaveEncounterWritesBackOneOpenHrMessage()
        {
            var mig = Service();
            var gateway = SignedIn(mig);
            var factory = gateway.ObjectFactory;
            var patient = gateway.GetDetailedRecord(NhsNumber).Patient;

            gateway.SaveEncounter(factory.PatientDetail(patient, new IEntry[]
            {
                factory.Encounter("Telephone consultation"),
                factory.BloodPressure(BpCode, 130, 80),
                factory.DrugAllergy(ReadCodedItem.Create("14L4.00", "H/O: penicillin allergy"),
                    new AllergyArgs { Reaction = AllergyReaction.AdverseEffect, Severity = AllergySeverity.VerySevere, Certainty = AllergyCertainty.Likely },
                    DrugCodedItem.Create("PEAM1", "Penicillin", null)),
                factory.Alcohol(null, AlcoholStatus.ExDrinker, 0)
            }));

            var message = XElement.Parse(mig.WrittenBack.Single());
            Assert.Equal("Ward tablet : T-7", message.Element(OpenHr + "author").Descendants(OpenHr + "displayName").Single().Value);
            Assert.Equal(new[] { "encounter" }.Concat(Enumerable.Repeat("event", 6)),
                message.Descendants().Where(e => (string)e.Attribute("updateMode") == "add").Select(e => e.Name.LocalName));
            Assert.DoesNotContain(message.Descendants(), e => (string)e.Attribute("updateMode") == "none");
            var events = message.Element(OpenHr + "healthDomain").Elements(OpenHr + "event").ToList();
            Assert.Equal(new[] { "130", "80" }, events.Descendants(OpenHr + "numeric").Elements(OpenHr + "value").Take(2).Select(v => v.Value));
            Assert.Equal(new[] { "Adverse Effect", "Likely", "Very severe", "ex-drinker" },
                events.Descendants(OpenHr + "qualifier").Select(q => (string)q.Element(OpenHr + "value").Attribute("displayName")));
            Assert.Equal(new[] { "Diagnosis", "Examination", "Examination" },
                message.Descendants(OpenHr + "heading").Select(h => (string)h.Attribute("displayName")));
        }

        [Fact]
        public void OpenHrMessageNeedsOneEncounterAndAnIdentifiedPatient()
        {
            var factory = new MigObjectFactory();
            var patient = new GatewayPatient { FullName = "Mrs Mary Smyth", NhsNumber = "9434765870", PracticeCode = "B86001" };
            var weight = factory.Weight(ReadCodedItem.Create("22A..00", "O/E - weight"), 61.2);
            var note = factory.JournalEntry(ReadCodedItem.Create("8CA..00", "Patient given advice"), 0, null);
            var readCodedDrug = factory.AcutePrescription(DrugCodedItem.Create("", "Amoxicillin 500mg capsules", "e311."), new DrugArgs { Dosage = "One daily", Form = "capsule", Quantity = 7 });
            var user = User();

            var xml = OpenHR001OpenHealthRecord.Create(user, factory.PatientDetail(patient, new IEntry[] { factory.Encounter("Home visit"), weight, note, readCodedDrug }), PatientIdType.Nhs).ToXml(true);
            Assert.StartsWith("<openHealthRecord", xml);
            Assert.Contains("<value>61.2</value><units>kg</units>", xml);
            Assert.Contains("<code codeSystem=\"2.16.840.1.113883.2.1.6.2\" displayName=\"Amoxicillin 500mg capsules\" code=\"e311.\" />", xml);
            Assert.Contains("<eventType>OBS</eventType>", xml);

            Assert.Throws<ArgumentException>(() => OpenHR001OpenHealthRecord.Create(user,
                factory.PatientDetail(patient, new IEntry[] { factory.Encounter("Home visit"), factory.Encounter("Other"), weight }), PatientIdType.Nhs));
            Assert.Throws<ArgumentException>(() => OpenHR001OpenHealthRecord.Create(user,
                factory.PatientDetail(patient, new IEntry[] { factory.Encounter("Home visit"), weight }), PatientIdType.Chi));
        }

        [Fact]
        public void ResetOrAFailedSignInLeavesNoSession()
        {
            var mig = Service();
            var gateway = SignedIn(mig);
            gateway.Reset();
            Assert.Throws<GatewayException>(() => gateway.LookupPatient(NhsNumber));

            var user = User();
            user.Password = "wrong";
            var refused = new MigGateway(mig, user);
            Assert.Equal("SYS_AUTH_FAILED", Assert.Throws<GatewayResponseException>(() => refused.Authenticate()).ExtendedDetail);
            Assert.Throws<GatewayException>(() => refused.GetAppointments(DateTime.Today, DateTime.Today));
        }

        [Fact]
        public void Md5HashGivesTheGuidsItGaveUnderBinaryFormatter()
        {
            Assert.Equal(new Guid("91d76c5d-bd95-a122-d1ce-0a7f919ac951"), Md5Hash.ToGuid("9434765919"));
        }
    }
}

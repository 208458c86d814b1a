// The short example for the PatientGateway library: each job of TorsaVo.MigGateway run against the
// in-process MIG stand-in (stubs/MigGatewayService), loaded with the records in records/.
//   dotnet run --project examples/PatientGateway -- all | signin | record [nhs] | find <nhs> |
//       find <surname> <forename> <yyyy-MM-dd> <postcode> [soundex] | appointments [yyyy-MM-dd] | create | save [nhs] | openhr | reset
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using MigGatewayService;
using OpenHrMessage;
using PatientGateway;
using TorsaVo;
using TorsaVo.ServiceReference;

namespace PatientGatewayExample
{
    public static class Program
    {
        private const string JohnSmith = "9434765919";
        private static readonly XNamespace OpenHr = "http://www.e-mis.com/emisopen";
        private static InProcessMigService _mig;

        public static int Main(string[] args)
        {
            _mig = CreateService();
            var job = args.Length == 0 ? "all" : args[0];
            var rest = args.Skip(1).ToArray();
            try
            {
                switch (job)
                {
                    case "signin": SignInJob(); break;
                    case "record": RecordJob(rest.Length > 0 ? rest[0] : JohnSmith); break;
                    case "find": FindJob(rest); break;
                    case "appointments": AppointmentsJob(rest.Length > 0 ? DateTime.Parse(rest[0], CultureInfo.InvariantCulture) : DateTime.Today); break;
                    case "create": CreateJob(); break;
                    case "save": SaveJob(rest.Length > 0 ? rest[0] : JohnSmith); break;
                    case "openhr": OpenHrJob(); break;
                    case "reset": ResetJob(); break;
                    case "all":
                        SignInJob();
                        RecordJob(JohnSmith);
                        FindJob(new[] { JohnSmith });
                        FindJob(new[] { "Smith", "", "", "LS21 3HE", "soundex" });
                        FindJob(new[] { "Nobody" });
                        AppointmentsJob(DateTime.Today);
                        CreateJob();
                        SaveJob(JohnSmith);
                        OpenHrJob();
                        ResetJob();
                        break;
                    default:
                        Console.WriteLine("jobs: all, signin, record, find, appointments, create, save, openhr, reset");
                        return 2;
                }
                return 0;
            }
            catch (Exception e)
            {
                Console.WriteLine("failed: {0}: {1}", e.GetType().Name, e.Message);
                return 1;
            }
        }

        private static InProcessMigService CreateService()
        {
            var mig = new InProcessMigService();
            mig.Accounts.Add(new MigAccount
            {
                UserName = "ajones", Password = "surgery1", Title = "Dr", Forename = "Anne", Surname = "Jones",
                Clinician = true, Prescriber = true,
                Services = new[] { new Service { Id = "B86001", Name = "Park Lane Surgery" }, new Service { Id = "B86002", Name = "Otley Branch" } },
                ActivityCodes = new[] { "0201000000", "0201020000", "0201010000", "0201010300", "0201010301" }
            });
            foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "records"), "*.xml").OrderBy(f => f))
                mig.AddRecord(File.ReadAllText(file));
            mig.Book("A1", DateTime.Today.AddHours(9), 10, JohnSmith, "BP review");
            mig.Book("A2", DateTime.Today.AddDays(1).AddHours(11.5), 15, "9434765870", "Flu clinic");
            mig.Book("A3", DateTime.Today.AddDays(10).AddHours(10), 10, JohnSmith, "Asthma review");
            return mig;
        }

        // Job 1: sign in; with more than one service the first answer lists them, and the user picks one
        private static MigGateway SignIn(bool print = false)
        {
            var user = new GatewayUser { UserName = "ajones", Password = "surgery1", SystemIdentity = "PGX-01", SystemType = "PatientGateway example" };
            var signedIn = new MigGateway(_mig, user).Authenticate();
            if (!signedIn.IsAuthenticated && signedIn.ServiceContexts != null)
            {
                if (print)
                    Console.WriteLine("services offered: {0}", string.Join(", ", signedIn.ServiceContexts.Select(s => s.Id + " " + s.Name)));
                user.ServiceContextId = signedIn.ServiceContexts[0].Id;
            }
            var gateway = new MigGateway(_mig, user);
            signedIn = gateway.Authenticate();
            if (print)
            {
                Console.WriteLine("signed in: {0} ({1}) at {2} {3}, clinician {4}, prescriber {5}", signedIn.FullName, signedIn.UserName,
                    signedIn.ServiceContextId, signedIn.ServiceContextName, signedIn.IsClinician, signedIn.IsPrescriber);
                Console.WriteLine("permissions: {0}", string.Join(", ", signedIn.Permissions));
                Console.WriteLine("detailed-record filter: {0}", signedIn.ConfigData);
            }
            return gateway;
        }

        private static void SignInJob()
        {
            Console.WriteLine("== sign in");
            SignIn(true);
        }

        private static void RecordJob(string nhsNumber)
        {
            Console.WriteLine("== record of {0}", nhsNumber);
            var record = SignIn().GetDetailedRecord(nhsNumber);
            PrintPatient(record.Patient);
            foreach (var entry in record.AllEntries)
                Console.WriteLine("  {0,-12} {1,-10} {2}", entry.Group, entry.EventDate == null ? "" : entry.EventDate.Value.ToString("yyyy-MM-dd"), Describe(entry));
            Console.WriteLine("  encounters {0}, problems {1}, diagnoses {2}, blood pressures {3}, heights {4}, weights {5}, peak flows {6}, test results {7}, allergies {8}, alcohol {9}, smoking {10}, immunisations {11}, operations {12}, prescriptions {13}, journal entries {14}",
                record.Encounters.Count(), record.Problems.Count(), record.Diagnoses.Count(), record.BloodPressures.Count(), record.Heights.Count(),
                record.Weights.Count(), record.PeakExpiratoryFlows.Count(), record.TestResults.Count(), record.NonDrugAllergies.Count() + record.DrugAllergies.Count(),
                record.AlcoholEntries.Count(), record.SmokingEntries.Count(), record.Immunisations.Count(), record.Operations.Count(),
                record.AcutePrescriptions.Count() + record.RepeatPrescriptions.Count() + record.PrescriptionIssues.Count(), record.JournalEntries.Count());
        }

        private static void FindJob(string[] terms)
        {
            Console.WriteLine("== find {0}", string.Join(" ", terms));
            var gateway = SignIn();
            var found = terms.Length == 1 && terms[0].All(char.IsDigit)
                ? gateway.LookupPatient(terms[0])
                : gateway.LookupPatient(terms[0], terms.ElementAtOrDefault(1), string.IsNullOrEmpty(terms.ElementAtOrDefault(2)) ? DateTime.MinValue : DateTime.Parse(terms[2], CultureInfo.InvariantCulture),
                    terms.ElementAtOrDefault(3), terms.ElementAtOrDefault(4) == "soundex");
            Console.WriteLine("{0} found", found.Length);
            foreach (var patient in found)
                PrintPatient(patient);
        }

        private static void AppointmentsJob(DateTime from)
        {
            Console.WriteLine("== appointments {0:yyyy-MM-dd} to {1:yyyy-MM-dd}", from, from.AddDays(7));
            foreach (var appointment in SignIn().GetAppointments(from, from.AddDays(7)))
                Console.WriteLine("  {0:yyyy-MM-dd HH:mm} {1,3} min  {2,-16} {3}", appointment.AppointmentTime.Value, appointment.DurationMinutes, appointment.Patient.FullName, appointment.Text);
        }

        private static IEntry[] NewEntries(IObjectFactory factory)
        {
            return new IEntry[]
            {
                factory.Encounter("Surgery consultation", DateTime.Today.AddHours(9), DateTime.Today.AddHours(9.25)),
                factory.Problem(ReadCodedItem.Create("H33..00", "Asthma"), "Asthma"),
                factory.BloodPressure(ReadCodedItem.Create("246..00", "O/E - blood pressure reading"), 138, 86),
                factory.Weight(ReadCodedItem.Create("22A..00", "O/E - weight"), 79.8),
                factory.Smoking(ReadCodedItem.Create("137P.00", "Cigarette smoker"), SmokingStatus.Smoker, SmokingType.Cigarette, 8),
                factory.Immunisation("Influenza", "0", "FLU5678"),
                factory.NonDrugAllergy(ReadCodedItem.Create("14M..00", "Contraindicated product"),
                    new AllergyArgs { Reaction = AllergyReaction.Intolerance, Severity = AllergySeverity.Mild, Certainty = AllergyCertainty.Likely }),
                factory.AcutePrescription(DrugCodedItem.Create("AMTA2", "Amoxicillin 500mg capsules", null), new DrugArgs { Dosage = "One three times a day", Form = "capsule", Quantity = 21 })
            };
        }

        private static void CreateJob()
        {
            Console.WriteLine("== create entries");
            foreach (var entry in NewEntries(SignIn().ObjectFactory))
                Console.WriteLine("  {0,-36} {1}", entry.Tag, Describe(entry));
            try
            {
                SignIn().ObjectFactory.BloodPressure(ReadCodedItem.Create("246..00", "O/E - blood pressure reading"), 80, 120);
            }
            catch (ArgumentException e)
            {
                Console.WriteLine("  refused: {0}", e.Message);
            }
        }

        private static void SaveJob(string nhsNumber)
        {
            Console.WriteLine("== save an encounter for {0}", nhsNumber);
            var gateway = SignIn();
            var patient = gateway.GetDetailedRecord(nhsNumber).Patient;
            gateway.SaveEncounter(gateway.ObjectFactory.PatientDetail(patient, NewEntries(gateway.ObjectFactory)));
            var message = XElement.Parse(_mig.WrittenBack.Last());
            Console.WriteLine("written back: {0} message(s); the last by \"{1}\" for NHS {2}, its events:", _mig.WrittenBack.Count,
                message.Element(OpenHr + "author").Descendants(OpenHr + "displayName").First().Value, message.Descendants(OpenHr + "patientIdentifier").Elements(OpenHr + "value").First().Value);
            foreach (var e in message.Element(OpenHr + "healthDomain").Elements(OpenHr + "event"))
                Console.WriteLine("  {0} {1} {2} {3}", e.Element(OpenHr + "eventType").Value, (string)e.Element(OpenHr + "code").Attribute("code"),
                    (string)e.Element(OpenHr + "code").Attribute("displayName"), string.Join(" ", e.Descendants(OpenHr + "numeric").Elements().Select(v => v.Value)));
        }

        // Job 6, the OpenHR builder on its own
        private static void OpenHrJob()
        {
            Console.WriteLine("== OpenHR message built on its own");
            var factory = new MigObjectFactory();
            var patient = new GatewayPatient { FullName = "Mrs Mary Smyth", NhsNumber = "9434765870", PracticeCode = "B86001", DateOfBirth = new DateTime(1972, 8, 30) };
            var user = new GatewayUser { FullName = "Dr Anne Jones", UserName = "ajones", SystemIdentity = "PGX-01", SystemType = "PatientGateway example" };
            var detail = factory.PatientDetail(patient, new IEntry[]
            {
                factory.Encounter("Home visit"),
                factory.Immunisation(ReadCodedItem.Create("6572.00", "Pneumococcal vaccination"), null, "PN42")
            });
            Console.WriteLine(OpenHR001OpenHealthRecord.Create(user, detail, PatientIdType.Nhs).ToXml());
        }

        private static void ResetJob()
        {
            Console.WriteLine("== reset");
            var gateway = SignIn();
            gateway.Reset();
            try
            {
                gateway.LookupPatient(JohnSmith);
            }
            catch (GatewayException e)
            {
                Console.WriteLine("after reset: {0}", e.Message);
            }
        }

        private static void PrintPatient(IPatient patient)
        {
            Console.WriteLine("  {0}, NHS {1}, born {2:yyyy-MM-dd}, {3}, {4} {5} {6}, practice {7}", patient.FullName, patient.NhsNumber, patient.DateOfBirth, patient.Gender,
                patient.Address.HouseName + patient.Address.HouseNo, patient.Address.Street, patient.Address.Postcode, patient.PracticeCode);
        }

        private static string Describe(IEntry entry)
        {
            var coded = entry as ICodedEntry;
            var text = coded != null ? coded.ReadCode.FullCode + " " + coded.ReadCode.Description : ((IMedication)entry).Drug.Description;
            switch (entry)
            {
                case IEncounter e: return text + ", " + e.EncounterType;
                case IProblem p: return text + ", problem " + p.ProblemName;
                case IBloodPressure bp: return string.Format("{0}, {1}/{2} {3} {4}", text, bp.Systolic, bp.Diastolic, bp.Position, bp.Laterality);
                case IHeight h: return text + ", " + h.Height.ToString(CultureInfo.InvariantCulture);
                case IWeight w: return text + ", " + w.Weight.ToString(CultureInfo.InvariantCulture) + " kg";
                case IMeasurement m: return string.Format(CultureInfo.InvariantCulture, "{0}, {1} {2}{3}", text, m.Value, m.Measure, m.Abnormal ? " (abnormal)" : "");
                case IAllergy a: return string.Format("{0}, {1} {2} {3}", text, a.Reaction, a.Severity, a.Certainty) + (a is IDrugAllergy d ? " to " + d.Drug.Description : "");
                case IAlcohol al: return string.Format("{0}, {1} {2} units", text, al.Status, al.AlcoholUnits);
                case ISmoking s: return string.Format("{0}, {1} {2} {3}", text, s.Status, s.Smokes, s.Amount);
                case IImmunisation i: return string.Format("{0}, {1} stage {2} batch {3}", text, i.Immunisation, i.Stage, i.Batch);
                case IRepeatPrescription r: return string.Format("{0}, {1}, {2} {3}, issues {4}/{5}", text, r.Dosage, r.Quantity, r.Form, r.Issues, r.MaxIssues);
                case IMedication md: return string.Format("{0}, {1}, {2} {3}", text, md.Dosage, md.Quantity, md.Form);
                case IObservation o: return text + (string.IsNullOrEmpty(o.Text) ? "" : ", " + o.Text) + (o.Episode == Episodicity.Undefined ? "" : ", " + o.Episode);
            }
            return text;
        }
    }
}

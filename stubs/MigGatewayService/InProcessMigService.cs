// Stand-in for the EMIS MIG "MobileAccess" SOAP server, which can't be had here: an in-process
// IMigGatewayService that answers each method from the data it is given (accounts with their services and
// activities, patient records as MIG <results> XML, booked appointments) and keeps every OpenHR message
// written back to it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using TorsaVo;
using TorsaVo.ServiceReference;

namespace MigGatewayService
{
    public class MigAccount
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Title { get; set; }
        public string Forename { get; set; }
        public string Surname { get; set; }
        public bool Clinician { get; set; }
        public bool Prescriber { get; set; }
        public Service[] Services { get; set; }
        public string[] ActivityCodes { get; set; }
    }

    public class InProcessMigService : IMigGatewayService
    {
        private static readonly XNamespace OpenHr = "http://www.e-mis.com/emisopen";

        public List<MigAccount> Accounts { get; } = new List<MigAccount>();

        /// <summary>Each patient's whole record, as the MIG returns it (&lt;results&gt; XML)</summary>
        public List<string> Records { get; } = new List<string>();

        public List<Appointment> Appointments { get; } = new List<Appointment>();

        /// <summary>The detailed-record filter handed out by Configuration: the entity tags a record holds, ';' between them</summary>
        public string DetailedRecordFilter { get; set; } = "Encounter;Problem;Journal";

        /// <summary>Every OpenHR message written back, in the order received</summary>
        public List<string> WrittenBack { get; } = new List<string>();

        public void AddRecord(string resultsXml)
        {
            Records.Add(resultsXml);
        }

        public void Book(string id, DateTime time, int minutes, string nhsNumber, string comment)
        {
            var record = Records.Select(XElement.Parse).First(r => Attr(r.Element("patient"), "nhs_no") == nhsNumber);
            Appointments.Add(new Appointment { id = id, dateTime = time, defaultDuration = minutes, bookingComment = comment, patient = ToResponsePatient(record) });
        }

        public ResponseBody Execute(MigUser user, Request request)
        {
            var method = request.RequestBody.RequestMethod;
            var account = Accounts.FirstOrDefault(a => user != null &&
                string.Equals(a.UserName, user.UserName, StringComparison.OrdinalIgnoreCase) && a.Password == user.Password);
            if (account == null)
                return Fail("Invalid user name or password", "SYS_AUTH_FAILED");

            var serviceId = request.RequestHeader == null ? null : request.RequestHeader.ServiceId;
            if (string.IsNullOrEmpty(serviceId) && account.Services.Length > 1)
                return Fail("Please select a service to authorise against", "SYS_AUTH_MULTIPLE_SERVICES",
                    new ResponseContent { Authenticated = false, Services = account.Services });
            var service = account.Services.FirstOrDefault(s => string.IsNullOrEmpty(serviceId) || s.Id == serviceId);
            if (service == null)
                return Fail("User is not registered for this service", "SYS_AUTH_SERVICE");

            switch (method.MethodDefinition.Name)
            {
                case MigMethodDefinitions.AuthenticateService:
                    return Ok(new ResponseContent { Authenticated = true, UserDetails = Details(account, service) });
                case MigMethodDefinitions.ConfigurationService:
                    return Ok(new ResponseContent { Headings = new Headings { new Heading { RecordHeading = new RecordHeading { Type = "MIG.DetailedRecord", Filter = DetailedRecordFilter } } } });
                case MigMethodDefinitions.PatientRecordService:
                    return PatientRecord(method.Content);
                case MigMethodDefinitions.ResolvePatientService:
                    return ResolvePatient(method.Content.Patient);
                case MigMethodDefinitions.GetAppointmentsService:
                    var range = method.Content.AppointmentsRequest;
                    return Ok(new ResponseContent { Appointments = Appointments.Where(a => a.dateTime >= range.SearchStartDate && a.dateTime <= range.SearchEndDate).OrderBy(a => a.dateTime).ToArray() });
                case MigMethodDefinitions.WriteBackService:
                    return WriteBack(((ContentWithOpenHrRecord)method.Content).XmlRecord);
            }
            return Fail("Unknown method " + method.MethodDefinition.Name, "SYS_METHOD");
        }

        private static UserDetails Details(MigAccount account, Service service)
        {
            return new UserDetails
            {
                Title = account.Title, Forename = account.Forename, Surname = account.Surname,
                ServiceId = service.Id, ServiceName = service.Name,
                Clinician = account.Clinician, Prescriber = account.Prescriber,
                Activities = (account.ActivityCodes ?? new string[0]).Select(c => new Activity { Code = c }).ToArray()
            };
        }

        private ResponseBody PatientRecord(Content content)
        {
            if (content.Consent == null || content.Consent.Type != "YES")
                return Fail("Patient consent is required", "PAT_NO_CONSENT");
            if (string.IsNullOrEmpty(content.Filter))
                return Fail("No record filter given", "SYS_FILTER");

            var record = FindByIdentifier(content.Patient).FirstOrDefault();
            if (record == null)
                return NotFound();

            var tags = content.Filter.Split(';');
            record.Elements("entity").Where(e => !tags.Any(t => ((string)e.Attribute("tag")).StartsWith(t))).Remove();
            return Ok(new ResponseContent { Record = record.ToString() });
        }

        private ResponseBody ResolvePatient(Patient patient)
        {
            var found = string.IsNullOrEmpty(patient.Type) ? Search(patient) : FindByIdentifier(patient);
            var patients = found.Select(ToResponsePatient).ToArray();
            return patients.Length == 0 ? NotFound() : Ok(new ResponseContent { Patients = patients });
        }

        private IEnumerable<XElement> FindByIdentifier(Patient patient)
        {
            var attr = patient.Type == "CHI" ? "chi_no" : "nhs_no";
            var value = (patient.Value ?? string.Empty).Replace(" ", string.Empty);
            return Records.Select(XElement.Parse).Where(r => Attr(r.Element("patient"), attr).Replace(" ", string.Empty) == value);
        }

        private IEnumerable<XElement> Search(Patient patient)
        {
            if (string.IsNullOrWhiteSpace(patient.surname))
                return Enumerable.Empty<XElement>();

            return Records.Select(XElement.Parse).Where(r =>
            {
                var p = r.Element("patient");
                var surnameMatches = patient.soundex
                    ? Soundex(Attr(p, "surname")) == Soundex(patient.surname)
                    : string.Equals(Attr(p, "surname"), patient.surname, StringComparison.OrdinalIgnoreCase);
                return surnameMatches &&
                    (string.IsNullOrEmpty(patient.forename) || Attr(p, "forename1").StartsWith(patient.forename, StringComparison.OrdinalIgnoreCase)) &&
                    (string.IsNullOrEmpty(patient.dob) || Attr(p, "dob").StartsWith(DateTime.ParseExact(patient.dob, "dd-MMM-yyyy", CultureInfo.InvariantCulture).ToString("yyyy-MM-dd"))) &&
                    (string.IsNullOrEmpty(patient.postcode) || r.Descendants("attr").Any(a => (string)a.Attribute("name") == "postcode" &&
                        string.Equals(a.Value.Replace(" ", string.Empty), patient.postcode.Replace(" ", string.Empty), StringComparison.OrdinalIgnoreCase)));
            });
        }

        private static string Soundex(string name)
        {
            const string codes = "01230120022455012623010202";
            var letters = new string((name ?? string.Empty).ToUpperInvariant().Where(c => c >= 'A' && c <= 'Z').ToArray());
            if (letters.Length == 0)
                return string.Empty;

            var result = letters.Substring(0, 1);
            var last = codes[letters[0] - 'A'];
            foreach (var c in letters.Skip(1))
            {
                var code = codes[c - 'A'];
                if (code != '0' && code != last)
                    result += code;
                if (c != 'H' && c != 'W')
                    last = code;
            }
            return result.PadRight(4, '0').Substring(0, 4);
        }

        private static ResponsePatient ToResponsePatient(XElement record)
        {
            var p = record.Element("patient");
            var address = record.Descendants("address").FirstOrDefault();
            var contacts = record.Descendants("contact").ToDictionary(c => Attr(c, "contact_type"), c => Attr(c, "details"));
            string contact;
            return new ResponsePatient
            {
                Identity = Attr(p, "id"),
                NhsNumber = Attr(p, "nhs_no"),
                ChiNumber = Attr(p, "chi_no"),
                Organisation = new Organisation { NationalPracticeCode = Attr(p, "prac_id") },
                Title = Attr(p, "title"),
                Surname = Attr(p, "surname"),
                Forename = Attr(p, "forename1"),
                DateOfBirth = DateTime.ParseExact(Attr(p, "dob"), "s", CultureInfo.InvariantCulture).ToString("dd-MM-yyyy"),
                Sex = Attr(p, "sex"),
                Address = address == null ? null : string.Join(", ", new[] { "house_name", "house_no", "road_name", "locality_name", "town_name", "county_name", "postcode" }
                    .Select(a => Attr(address, a)).Where(a => a.Length > 0)),
                ContactDetails = new ContactDetails
                {
                    HomePhone = contacts.TryGetValue("Telephone - home", out contact) ? contact : null,
                    WorkPhone = contacts.TryGetValue("Telephone - business", out contact) ? contact : null,
                    MobilePhone = contacts.TryGetValue("Mobile phone", out contact) ? contact : null,
                    eMailAddress = contacts.TryGetValue("Email", out contact) ? contact : null
                },
                RegStatus = Attr(p, "reg_status")
            };
        }

        private ResponseBody WriteBack(string openHrXml)
        {
            var message = XElement.Parse(openHrXml);
            if (message.Name != OpenHr + "openHealthRecord")
                return Fail("Not an OpenHR message", "WB_INVALID");

            var identifier = message.Descendants(OpenHr + "patientIdentifier").FirstOrDefault();
            var patient = identifier == null ? null : new Patient
            {
                Type = (string)identifier.Element(OpenHr + "identifierType") == "CHI_NUMBER" ? "CHI" : "NHS",
                Value = (string)identifier.Element(OpenHr + "value")
            };
            if (patient == null || !FindByIdentifier(patient).Any())
                return NotFound();

            WrittenBack.Add(openHrXml);
            return Ok(new ResponseContent());
        }

        private static string Attr(XElement parent, string name)
        {
            var attr = parent == null ? null : parent.Elements("attr").FirstOrDefault(a => (string)a.Attribute("name") == name);
            return attr == null ? string.Empty : attr.Value;
        }

        private static ResponseBody NotFound()
        {
            return Fail("Patient not found", "PAT_NOT_FOUND");
        }

        private static ResponseBody Ok(ResponseContent content)
        {
            return new ResponseBody { ResponseMethod = new ResponseMethod { ResponseResult = new ResponseResult { Success = "true" }, Content = content } };
        }

        private static ResponseBody Fail(string description, string detail, ResponseContent content = null)
        {
            return new ResponseBody
            {
                ResponseMethod = new ResponseMethod
                {
                    ResponseResult = new ResponseResult { Success = "false", ErrorDescription = description, ExtendedDetail = detail },
                    Content = content
                }
            };
        }
    }
}

/*
 * Builds the Content payloads that the gateway wraps into request bodies, with one factory method
 * for each kind of call. Only the patient-record request depends on state: DetailedRecordFilter
 * must be non-empty first, or it throws, and its value is copied into the request. The identifier
 * lookup and the record request make the same NHS/CHI choice, in which any id type other than Nhs
 * falls through to CHI.
 */
using System;
using System.Globalization;
using TorsaVo.ServiceReference;
using PatientGateway;

namespace TorsaVo
{
    public class MigContents
    {
        public string DetailedRecordFilter { get; set; }

        public bool DetailedRecordFilterNotSet
        {
            get { return string.IsNullOrEmpty(DetailedRecordFilter); }
        }

        public Content RequestPatientRecord(string identifier, PatientIdType idType)
        {
            // An empty string counts as not set, the same as null. The gateway calls SetFilter
            // before this, so a filter loaded from configuration is already in place.
            if (DetailedRecordFilterNotSet)
                throw new GatewayException("Unable to retrieve patient (MIG.DetailedRecord filter not set)");

            return new Content
            {
                Filter = DetailedRecordFilter,
                Consent = new Consent
                {
                    Type = "YES"
                },
                Patient = (idType == PatientIdType.Nhs) ? PatientByNhsNumber(identifier) : PatientByChiNumber(identifier)
            };
        }

        public Content FindPatientByIdentifier(string identifier, PatientIdType idType)
        {
            return new Content
            {
                Patient = (idType == PatientIdType.Nhs) ? PatientByNhsNumber(identifier) : PatientByChiNumber(identifier)
            };
        }

        private Patient PatientByNhsNumber(string nhsNumber)
        {
            return new Patient
            {
                Type = "NHS",
                Value = nhsNumber,
            };
        }

        private Patient PatientByChiNumber(string chiNumber)
        {
            return new Patient
            {
                Type = "CHI",
                Value = chiNumber,
            };
        }

        public Content FindPatient(string surname, string forename, DateTime dateOfBirth, string postcode, bool soundex)
        {
            // DateTime.MinValue means no date of birth and leaves dob null. Otherwise the
            // invariant culture keeps the month abbreviation in English, so 5 March 1970 becomes
            // "05-Mar-1970".
            var dateString = dateOfBirth == DateTime.MinValue ? null : dateOfBirth.ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture);

            return new Content
            {
                Patient = new Patient
                {
                    surname = surname,
                    forename = forename,
                    dob = dateString,
                    postcode = postcode,
                    soundex = soundex
                }
            };
        }

        public Content GetAppointments(DateTime from, DateTime to)
        {
            // An empty Patient is attached here too, as in BlankContent, even though the request
            // is not about one patient.
            return new Content
            {
                Patient = new Patient(),
                AppointmentsRequest = new AppointmentsRequest
                {
                    SearchStartDate = from,
                    SearchEndDate = to
                }
            };
        }

        public Content BlankContent()
        {
            return new Content
            {
                Patient = new Patient()
            };
        }

        public Content WriteBack(string patientRecord)
        {
            // Returns the subclass that carries the serialised record XML; no Patient is set on
            // it.
            return new ContentWithOpenHrRecord
            {
                XmlRecord = patientRecord
            };
        }
    }
}

/*
 * Maps a patient from either of two gateway response shapes onto GatewayPatient properties: a
 * typed ResponsePatient, or a results document whose patient fields arrive as an array of
 * name/value attributes. Each shape sends dates as text in its own format, parsed with a fixed
 * invariant-culture pattern that falls back to DateTime.MinValue. The default address is looked up
 * by address type and cached once found.
 */
using System;
using System.Globalization;
using System.Linq;
using TorsaVo.ServiceReference;
using PatientGateway;

namespace TorsaVo
{
    public class MigPatient : GatewayPatient
    {
        private IAddress _mainAddress;

        public MigPatient()
        {
        }

        /// <summary>
        /// A null response leaves every property at its default instead of throwing.
        /// </summary>
        public MigPatient(ResponsePatient responsePatient)
        {
            if (responsePatient == null)
            {
                return;
            }
            Id = responsePatient.Identity;
            NhsNumber = responsePatient.NhsNumber;
            ChiNumber = responsePatient.ChiNumber;
            if (responsePatient.Organisation != null)
            {
                PracticeCode = responsePatient.Organisation.NationalPracticeCode;
            }
            Title = responsePatient.Title;
            Surname = responsePatient.Surname;
            Forenames = responsePatient.Forename;
            DateOfBirth = DateFromString(responsePatient.DateOfBirth);
            GenderAsString = responsePatient.Sex;
            AddressList.Add(MigPersonAddress.Create(responsePatient.Address));

            if (responsePatient.ContactDetails != null)
            {
                Contacts = MigPersonContacts.Create(responsePatient.ContactDetails);
            }   
            RegistrationStatus = responsePatient.RegStatus;
        }

        /// <summary>
        /// Every field is read by attribute name, so a missing attribute yields an empty string
        /// rather than null; "dob" and "applied" use the sortable date form.
        /// </summary>
        public MigPatient(results patientDetail)
        {
            if (patientDetail == null)
            {
                return;
            }

            NhsNumber = GetPatientAttribute(patientDetail.patient, "nhs_no");
            ChiNumber = GetPatientAttribute(patientDetail.patient, "chi_no");
            PracticeCode = GetPatientAttribute(patientDetail.patient, "prac_id");
            Title = GetPatientAttribute(patientDetail.patient, "title");            
            Surname = GetPatientAttribute(patientDetail.patient, "surname");            
            Forenames = GetPatientAttribute(patientDetail.patient, "forename1");
            RegistrationStatus = GetPatientAttribute(patientDetail.patient, "reg_status");
            RegisteredGp = GetPatientAttribute(patientDetail.patient, "reg_gp");
            UsualGp = GetPatientAttribute(patientDetail.patient, "usual_gp");
            DateOfBirth = ConvertXmlDateTime(GetPatientAttribute(patientDetail.patient, "dob"));
            RegistrationDate = ConvertXmlDateTime(GetPatientAttribute(patientDetail.patient, "applied"));
            GenderAsString = GetPatientAttribute(patientDetail.patient, "sex");

            Contacts = MigPersonContacts.Create(patientDetail.contacts);

            if (patientDetail.addresses != null)
            {
                AddressList.AddRange(patientDetail.addresses.Select(MigPersonAddress.Create));
            }
        }

        /// <summary>
        /// Returns the value of the first attribute whose name matches exactly, so a duplicated
        /// name keeps its first value; a null array or an absent name gives string.Empty.
        /// </summary>
        private static string GetPatientAttribute(resultsAttr[] patientAttributes, string attr)
        {
            if (patientAttributes == null)
            {
                return string.Empty;
            }
            var requestedAttribute = patientAttributes.FirstOrDefault(p => p.name == attr);
            return (requestedAttribute != null) ? requestedAttribute.Value : string.Empty;
        }
 
        /// <summary>
        /// Accepts only day-month-year with dashes, for example "07-03-1980" gives 7 March 1980;
        /// any other text, null included, returns DateTime.MinValue because only result is
        /// returned, not the TryParseExact outcome.
        /// </summary>
        private static DateTime DateFromString(string dateStr)
        {
            DateTime result;
            DateTime.TryParseExact(dateStr, "dd-MM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out result);
            return result;
        }

        /// <summary>
        /// The "s" pattern is the sortable form yyyy-MM-ddTHH:mm:ss, so "1980-03-07T00:00:00"
        /// parses while a bare "1980-03-07" yields DateTime.MinValue.
        /// </summary>
        private static DateTime ConvertXmlDateTime(string dateStr)
        {
            DateTime result;
            DateTime.TryParseExact(dateStr, "s", CultureInfo.InvariantCulture, DateTimeStyles.None, out result);
            return result;
        }

        /// <summary>
        /// Only a found address is cached; while no address has type "Main address", each call
        /// searches the list again and falls back to the base class choice.
        /// </summary>
        protected override IAddress GetDefaultAddress()
        {
            if (_mainAddress == null)
            {
                _mainAddress = AddressList.Find(a => a.AddressType == "Main address");
            }
            return _mainAddress ?? base.GetDefaultAddress();
        }        
    }
}

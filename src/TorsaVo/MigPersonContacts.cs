namespace TorsaVo
{
    #region

    using System.Collections.Generic;
    using System.Linq;
    using TorsaVo.ServiceReference;
    using PatientGateway;

    #endregion

    public class MigPersonContacts : PersonContacts
    {
        private MigPersonContacts()
        {
        }

        private MigPersonContacts(ContactDetails contactDetails)
        {
            this.HomePhone = contactDetails.HomePhone ?? string.Empty;
            this.WorkPhone = contactDetails.WorkPhone ?? string.Empty;
            this.MobilePhone = contactDetails.MobilePhone ?? string.Empty;
            this.Email = contactDetails.eMailAddress ?? string.Empty;
            this.Emergency = string.Empty;
        }

        public static MigPersonContacts Create(ContactDetails contactDetails)
        {
            if (contactDetails != null)
                return new MigPersonContacts(contactDetails);
            return new MigPersonContacts();
        }


        public static MigPersonContacts Create(resultsContactAttr[][] contacts)
        {
            if (contacts == null)
                return new MigPersonContacts();

            var patientContacts = new MigPersonContacts();
            foreach (var contact in contacts)
            {
                string type = GetAttribute(contact, "contact_type");
                string details = GetAttribute(contact, "details");
                switch (type)
                {
                    case "Telephone - home":
                        patientContacts.HomePhone = details;
                        break;
                    case "Telephone - business":
                        patientContacts.WorkPhone = details;
                        break;
                    case "Mobile phone":
                        patientContacts.MobilePhone = details;
                        break;
                    case "Email":
                        patientContacts.Email = details;
                        break;
                    case "Emergency number":
                        patientContacts.Emergency = details;
                        break;
                }
            }
            return patientContacts;
        }

        private static string GetAttribute(ICollection<resultsContactAttr> contact, string attr)
        {
            if (contact == null || contact.Count == 0)
                return string.Empty;

            var attribute = contact.FirstOrDefault(c => c.name == attr);
            return attribute != null ? attribute.Value : string.Empty;
        }
    }
}

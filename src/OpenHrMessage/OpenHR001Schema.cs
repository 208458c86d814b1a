using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace OpenHrMessage {
    // The OpenHR001 schema types that the message builder fills (the members it sets, in schema order).

    [Serializable()]
    [XmlType(TypeName = "dt.dbo", Namespace = "http://www.e-mis.com/emisopen")]
    public class dtdbo
    {
        public dtdbo()
        {
            this.updateMode = vocUpdateMode.none;
        }

        [XmlAttribute()]
        [DefaultValue(vocUpdateMode.none)]
        public vocUpdateMode updateMode { get; set; }
    }

    [Serializable()]
    [XmlType(TypeName = "dt.PatientIdentifier", Namespace = "http://www.e-mis.com/emisopen")]
    public class dtPatientIdentifier
    {
        public vocPatientIdentifierType identifierType { get; set; }

        [XmlElement(DataType = "token")]
        public string value { get; set; }
    }

    [Serializable()]
    [XmlType(TypeName = "OpenHR001.AdminDomain", Namespace = "http://www.e-mis.com/emisopen")]
    public class OpenHR001AdminDomain
    {
        [XmlElement("person")]
        public OpenHR001Person[] person { get; set; }

        [XmlElement("user")]
        public OpenHR001User[] user { get; set; }

        [XmlElement("role")]
        public OpenHR001Role[] role { get; set; }

        [XmlElement("userInRole")]
        public OpenHR001UserInRole[] userInRole { get; set; }

        [XmlElement("organisation")]
        public OpenHR001Organisation[] organisation { get; set; }

        [XmlElement("patient")]
        public OpenHR001Patient[] patient { get; set; }
    }

    [Serializable()]
    [XmlType(TypeName = "OpenHR001.Organisation", Namespace = "http://www.e-mis.com/emisopen")]
    public class OpenHR001Organisation : dtdbo
    {
        [XmlElement(DataType = "token")]
        public string id { get; set; }

        public string name { get; set; }

        public dtCode organisationType { get; set; }

        [XmlElement(DataType = "token")]
        public string nationalPracticeCode { get; set; }

        [XmlElement(DataType = "date")]
        public DateTime openDate { get; set; }
    }

    [Serializable()]
    [XmlType(TypeName = "OpenHR001.Person", Namespace = "http://www.e-mis.com/emisopen")]
    public class OpenHR001Person : dtdbo
    {
        [XmlElement(DataType = "token")]
        public string id { get; set; }

        public string title { get; set; }

        public string forenames { get; set; }

        public string surname { get; set; }

        public vocSex sex { get; set; }

        [XmlIgnore()]
        public bool sexSpecified { get; set; }

        [XmlElement(DataType = "date")]
        public DateTime birthDate { get; set; }

        [XmlIgnore()]
        public bool birthDateSpecified { get; set; }
    }

    [Serializable()]
    [XmlType(TypeName = "OpenHR001.Patient", Namespace = "http://www.e-mis.com/emisopen")]
    public class OpenHR001Patient : dtdbo
    {
        [XmlElement(DataType = "token")]
        public string id { get; set; }

        [XmlElement(DataType = "token")]
        public string patientPerson { get; set; }

        [XmlElement("patientIdentifier")]
        public dtPatientIdentifier[] patientIdentifier { get; set; }
    }

    [Serializable()]
    [XmlType(TypeName = "OpenHR001.Role", Namespace = "http://www.e-mis.com/emisopen")]
    public class OpenHR001Role : dtdbo
    {
        [XmlElement(DataType = "token")]
        public string id { get; set; }

        public string name { get; set; }

        public dtCode userCategory { get; set; }

        [XmlElement(DataType = "token")]
        public string organisation { get; set; }

        [XmlElement(DataType = "token")]
        public string confidentialityPolicy { get; set; }
    }

    [Serializable()]
    [XmlType(TypeName = "OpenHR001.User", Namespace = "http://www.e-mis.com/emisopen")]
    public class OpenHR001User : dtdbo
    {
        [XmlElement(DataType = "token")]
        public string id { get; set; }

        [XmlElement(DataType = "token")]
        public string userPerson { get; set; }

        public string loginName { get; set; }

        public string mnemonic { get; set; }

        public bool active { get; set; }
    }

    [Serializable()]
    [XmlType(TypeName = "OpenHR001.UserInRole", Namespace = "http://www.e-mis.com/emisopen")]
    public class OpenHR001UserInRole : dtdbo
    {
        [XmlElement(DataType = "token")]
        public string id { get; set; }

        [XmlElement(DataType = "token")]
        public string user { get; set; }

        [XmlElement(DataType = "token")]
        public string role { get; set; }

        [XmlElement(DataType = "token")]
        public string filingConfidentialityPolicy { get; set; }
    }

    [Serializable()]
    [XmlType(TypeName = "OpenHR001.Event", Namespace = "http://www.e-mis.com/emisopen")]
    public class OpenHR001Event : dtdbo
    {
        [XmlElement(DataType = "token")]
        public string id { get; set; }

        [XmlElement(DataType = "token")]
        public string patient { get; set; }

        public vocEventType eventType { get; set; }

        [XmlIgnore()]
        public bool eventTypeSpecified { get; set; }

        public dtDatePart effectiveTime { get; set; }

        public DateTime availabilityTimeStamp { get; set; }

        [XmlIgnore()]
        public bool availabilityTimeStampSpecified { get; set; }

        [XmlElement(DataType = "token")]
        public string authorisingUserInRole { get; set; }

        [XmlElement(DataType = "token")]
        public string enteredByUserInRole { get; set; }

        public dtCodeQualified code { get; set; }

        public string displayTerm { get; set; }

        [XmlElement("associatedText")]
        public OpenHR001EventAssociatedText[] associatedText { get; set; }

        [XmlElement("organisation", DataType = "token")]
        public string[] organisation { get; set; }

        [XmlElement("allergy", typeof(OpenHR001Allergy))]
        [XmlElement("medication", typeof(OpenHR001Medication))]
        [XmlElement("medicationIssue", typeof(OpenHR001MedicationIssue))]
        [XmlElement("observation", typeof(OpenHR001Observation))]
        public object Item { get; set; }
    }

    [Serializable()]
    [XmlType(TypeName = "OpenHR001.HealthDomain.Event", Namespace = "http://www.e-mis.com/emisopen")]
    public class OpenHR001HealthDomainEvent : OpenHR001Event
    {
    }

    [Serializable()]
    [XmlType(TypeName = "OpenHR001.EventAssociatedText", Namespace = "http://www.e-mis.com/emisopen")]
    public class OpenHR001EventAssociatedText
    {
        [XmlAttribute()]
        public vocAssociatedTextType associatedTextType { get; set; }

        [XmlText()]
        public string value { get; set; }
    }

    [Serializable()]
    [XmlType(TypeName = "OpenHR001.Observation", Namespace = "http://www.e-mis.com/emisopen")]
    public class OpenHR001Observation
    {
        public OpenHR001ObservationValue value { get; set; }

        public OpenHR001Abnormal abnormal { get; set; }

        public vocEpisodicity episodicity { get; set; }

        [XmlIgnore()]
        public bool episodicitySpecified { get; set; }

        public OpenHR001ComplexObservation complexObservation { get; set; }
    }

    [Serializable()]
    [XmlType(TypeName = "OpenHR001.ObservationValue", Namespace = "http://www.e-mis.com/emisopen")]
    public class OpenHR001ObservationValue
    {
        [XmlElement("numeric", typeof(OpenHR001NumericValue))]
        [XmlElement("text", typeof(OpenHR001TextValue))]
        public object Item { get; set; }
    }

    [Serializable()]
    [XmlType(TypeName = "OpenHR001.NumericValue", Namespace = "http://www.e-mis.com/emisopen")]
    public class OpenHR001NumericValue
    {
        public decimal value { get; set; }

        public string units { get; set; }
    }

    [Serializable()]
    [XmlType(TypeName = "OpenHR001.TextValue", Namespace = "http://www.e-mis.com/emisopen")]
    public class OpenHR001TextValue
    {
        public string value { get; set; }
    }

    [Serializable()]
    [XmlType(TypeName = "OpenHR001.Abnormal", Namespace = "http://www.e-mis.com/emisopen")]
    public class OpenHR001Abnormal
    {
        public bool value { get; set; }
    }

    [Serializable()]
    [XmlType(TypeName = "OpenHR001.ComplexObservation", Namespace = "http://www.e-mis.com/emisopen")]
    public class OpenHR001ComplexObservation
    {
        [XmlElement("childLink", DataType = "token")]
        public string[] childLink { get; set; }
    }

    [Serializable()]
    [XmlType(TypeName = "OpenHR001.Allergy", Namespace = "http://www.e-mis.com/emisopen")]
    public class OpenHR001Allergy
    {
        public dtCode targetDrug { get; set; }
    }

    [Serializable()]
    [XmlType(TypeName = "OpenHR001.Medication", Namespace = "http://www.e-mis.com/emisopen")]
    public class OpenHR001Medication
    {
        public string dosage { get; set; }

        public decimal quantity { get; set; }

        public string quantityUnit { get; set; }

        public vocPrescriptionType prescriptionType { get; set; }

        [XmlElement(DataType = "date")]
        public DateTime expiryDate { get; set; }

        [XmlIgnore()]
        public bool expiryDateSpecified { get; set; }

        public int minNextIssueDays { get; set; }

        [XmlIgnore()]
        public bool minNextIssueDaysSpecified { get; set; }

        public int maxNextIssueDays { get; set; }

        [XmlIgnore()]
        public bool maxNextIssueDaysSpecified { get; set; }

        [XmlElement("authorisedIssues")]
        public OpenHR001AuthorisedIssue[] authorisedIssues { get; set; }
    }

    [Serializable()]
    [XmlType(TypeName = "OpenHR001.AuthorisedIssue", Namespace = "http://www.e-mis.com/emisopen")]
    public class OpenHR001AuthorisedIssue
    {
        [XmlElement(DataType = "date")]
        public DateTime authorisedDate { get; set; }

        [XmlElement(DataType = "token")]
        public string authorisingUserInRole { get; set; }

        [XmlElement(DataType = "token")]
        public string enteredByUserInRole { get; set; }

        public int authorisedIssues { get; set; }
    }

    [Serializable()]
    [XmlType(TypeName = "OpenHR001.MedicationIssue", Namespace = "http://www.e-mis.com/emisopen")]
    public class OpenHR001MedicationIssue
    {
        [XmlElement(DataType = "token")]
        public string medication { get; set; }

        public string dosage { get; set; }

        public decimal quantity { get; set; }

        public string quantityUnit { get; set; }

        public vocPrescriptionType prescriptionType { get; set; }
    }

    [Serializable()]
    [XmlType(TypeName = "OpenHR001.Problem", Namespace = "http://www.e-mis.com/emisopen")]
    public class OpenHR001Problem : dtdbo
    {
        [XmlElement(DataType = "token")]
        public string id { get; set; }

        public dtDatePart endTime { get; set; }

        [XmlElement("eventLink")]
        public OpenHR001ProblemEventLink[] eventLink { get; set; }
    }

    [Serializable()]
    [XmlType(TypeName = "OpenHR001.ProblemEventLink", Namespace = "http://www.e-mis.com/emisopen")]
    public class OpenHR001ProblemEventLink
    {
        [XmlElement(DataType = "token")]
        public string id { get; set; }
    }

    [Serializable()]
    [XmlType(TypeName = "OpenHR001.Document", Namespace = "http://www.e-mis.com/emisopen")]
    public class OpenHR001Document : dtdbo
    {
    }

    [Serializable()]
    [XmlType(TypeName = "OpenHR001.PatientTask", Namespace = "http://www.e-mis.com/emisopen")]
    public class OpenHR001PatientTask : dtdbo
    {
    }
}

using System;

namespace PatientGateway
{
    /// <summary>
    /// Summary description for IPatient.
    /// </summary>
    public class GatewayPatient : Person, IPatient
    {

        #region Private fields
        /// <summary>
        /// These fields stay null until set. Every getter maps null to an empty string, so readers
        /// never see null even after a null is assigned.
        /// </summary>
        private string _id;
        private string _nhsNo;
        private string _chiNo;
        private string _practiceName;
        private string _practiceCode;
        private string _registrationStatus;
        private string _registeredGp;
        private string _usualGp;
        #endregion

        #region Public Data Members
        /// <summary>
        /// Identifier of remote system. Must not be an empty string or null reference.
        /// </summary>
        public string Id
        {
            // The setter accepts null or empty despite the summary. An unset Id reads back as an
            // empty string, so an empty Id means it was never supplied.
            get { return _id ?? string.Empty; }
            set { _id = value; }
        }

        /// <summary>
        /// NHS Identifier.  Must not be an empty string or null reference
        /// </summary>
        public string NhsNumber
        {
            // NhsNumber and ChiNumber are independent. Either may read as empty, and PatientIdType
            // decides which one a lookup uses.
            get { return _nhsNo ?? string.Empty; }
            set { _nhsNo = value; }
        }

        /// <summary>
        /// CHI Identifier.
        /// </summary>
        public string ChiNumber
        {
            get { return _chiNo ?? string.Empty; }
            set { _chiNo = value; }
        }

        /// <summary>
        /// General practice name / code of practice patient is registered to. Must not be an empty string or null reference
        /// </summary>
        public string PracticeName
        {
            get { return _practiceName ?? string.Empty; }
            set { _practiceName = value; }
        }

        /// <summary>
        /// General practice code of practice patient is registered to. Must not be an empty string or null reference
        /// </summary>
        public string PracticeCode
        {
            get { return _practiceCode ?? string.Empty; }
            set { _practiceCode = value; }
        }

        /// <summary>
        /// NHS system defined patient registration status / type
        /// </summary>
        public string RegistrationStatus
        {
            // RegistrationStatus is free text stored as given, with no check against a list of
            // allowed values.
            get { return _registrationStatus ?? string.Empty; }
            set { _registrationStatus = value; }
        }

        /// <summary>
        /// Date patient registered with practice
        /// </summary>
        public DateTime RegistrationDate { get; set; }

        /// <summary>
        /// Registered GP name. Must not be an empty string or null reference
        /// </summary>
        public string RegisteredGp
        {
            // RegisteredGp and UsualGp are separate fields. Setting one never fills the other, so
            // both may read empty.
            get { return _registeredGp ?? string.Empty; }
            set { _registeredGp = value; }
        }

        /// <summary>
        /// Usual GP name. Must not be an empty string or null reference
        /// </summary>
        public string UsualGp
        {
            get { return _usualGp ?? string.Empty; }
            set { _usualGp = value; }
        }
        #endregion

    }
}

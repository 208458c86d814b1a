using System;
namespace PatientGateway
{
    /// <summary>
    /// Summary description for IPatientGateway.
    /// </summary>
    public interface IPatientGateway
    {
        /// <summary>
        /// Returns an object factory capable of creating all the objects returned by this service.
        /// </summary>
        IObjectFactory ObjectFactory { get; }

        /// <summary>
        /// Sets the ID type - whether NHS or CHI.
        /// </summary>
        PatientIdType PatientIdentifierType { get; set; }

        /// <summary>
        /// Authenticate user. User credentials are set via the Gateway's User Interface.
        /// </summary>
        IUser Authenticate();

        /// <summary>
        /// Reset this gateway, which clears any saved patient records and prepares it for lookup and retrieval of
        /// new patient records
        /// </summary>
        void Reset();

        /// <summary>
        /// Get a patient's medical record detail
        /// </summary>
        IPatientDetail GetDetailedRecord( string identifier );


        /// <summary>
        /// Lookup patients by patient identifier 
        /// </summary>
        /// <param name="identifier">HL7 Identifier for the patient: PP, PN or AH</param>
        /// <returns>an array of <see cref="IPatient"/> interfaces</returns>
        IPatient[] LookupPatient(string identifier);

        /// <summary>
        /// Lookup patients by specifying demographic details
        /// </summary>
        /// <returns>an array of <see cref="IPatient"/> interfaces</returns>
        IPatient[] LookupPatient( string surname, string forename, DateTime dob, string postcode, bool soundex );

        /// <summary>
        /// Retrieves all appointments in date range.
        /// </summary>
        /// <param name="fromDate">start date</param> 
        /// <param name="toDate">end date</param> 
        /// <returns> all appointments in date range </returns> 
        /// <include file = "doc\doc.xml" path="doc/members/member[@name='AppointmentProperties']/*"/>  
        IAppointment[] GetAppointments(DateTime fromDate, DateTime toDate);

        /// <summary>
        /// Passes IPatientDetail data to EHR system via appropriate process.
        /// Returns the contents of any sent data, so it's possible to map and 
        /// inspect the contents before actually saving it remotely
        /// </summary>
        void SaveEncounter( IPatientDetail patient );
    }
}

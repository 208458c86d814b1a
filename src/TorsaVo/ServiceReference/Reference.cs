using System;
using System.Collections.Generic;

namespace TorsaVo.ServiceReference
{
    /// <summary>
    /// The EMIS MIG service: every call is one request, routed by the name of its method definition
    /// (MobileAccess.Authenticate, .Configuration, .PatientRecord, .ResolvePatient, .GetAppointments, .WriteBack)
    /// </summary>
    public interface IMigGatewayService
    {
        ResponseBody Execute(MigUser user, Request request);
    }

    public class Request
    {
        public RequestHeader RequestHeader { get; set; }
        public RequestBody RequestBody { get; set; }
    }

    public class RequestHeader
    {
        public string ServiceId { get; set; }
    }

    public class RequestBody
    {
        public RequestMethod RequestMethod { get; set; }
    }

    public class RequestMethod
    {
        public MethodDefinition MethodDefinition { get; set; }
        public Content Content { get; set; }
    }

    public class MethodDefinition
    {
        public string Name { get; set; }
        public string Version { get; set; }
        public string Format { get; set; }
    }

    public class Content
    {
        public string Filter { get; set; }
        public Consent Consent { get; set; }
        public Patient Patient { get; set; }
        public AppointmentsRequest AppointmentsRequest { get; set; }
    }

    public class ContentWithOpenHrRecord : Content
    {
        public string XmlRecord { get; set; }
    }

    public class Consent
    {
        public string Type { get; set; }
    }

    /// <summary>
    /// A patient asked for: by identifier (Type NHS or CHI, Value), or by the search fields
    /// </summary>
    public class Patient
    {
        public string Type { get; set; }
        public string Value { get; set; }
        public string surname { get; set; }
        public string forename { get; set; }
        public string dob { get; set; }
        public string postcode { get; set; }
        public bool soundex { get; set; }
    }

    public class AppointmentsRequest
    {
        public DateTime SearchStartDate { get; set; }
        public DateTime SearchEndDate { get; set; }
    }

    public class ResponseBody
    {
        public ResponseMethod ResponseMethod { get; set; }
    }

    public class ResponseMethod
    {
        public ResponseResult ResponseResult { get; set; }
        public ResponseContent Content { get; set; }
    }

    public class ResponseResult
    {
        public string Success { get; set; }
        public string ErrorDescription { get; set; }
        public string ExtendedDetail { get; set; }
    }

    public class ResponseContent
    {
        public bool Authenticated { get; set; }
        public UserDetails UserDetails { get; set; }
        public Service[] Services { get; set; }
        public Headings Headings { get; set; }
        public string Record { get; set; }
        public ResponsePatient[] Patients { get; set; }
        public Appointment[] Appointments { get; set; }
    }

    public class UserDetails
    {
        public string Title { get; set; }
        public string Forename { get; set; }
        public string Surname { get; set; }
        public string ServiceId { get; set; }
        public string ServiceName { get; set; }
        public bool Clinician { get; set; }
        public bool Prescriber { get; set; }
        public Activity[] Activities { get; set; }
    }

    public class Service
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }

    public class Activity
    {
        public string Code { get; set; }
    }

    public class Headings : List<Heading>
    {
    }

    public class Heading
    {
        public RecordHeading RecordHeading { get; set; }
    }

    public class RecordHeading
    {
        public string Type { get; set; }
        public string Filter { get; set; }
    }

    public class ResponsePatient
    {
        public string Identity { get; set; }
        public string NhsNumber { get; set; }
        public string ChiNumber { get; set; }
        public Organisation Organisation { get; set; }
        public string Title { get; set; }
        public string Surname { get; set; }
        public string Forename { get; set; }
        /// <summary>dd-MM-yyyy</summary>
        public string DateOfBirth { get; set; }
        public string Sex { get; set; }
        /// <summary>The address lines and postcode, comma separated</summary>
        public string Address { get; set; }
        public ContactDetails ContactDetails { get; set; }
        public string RegStatus { get; set; }
    }

    public class Organisation
    {
        public string NationalPracticeCode { get; set; }
    }

    public class ContactDetails
    {
        public string HomePhone { get; set; }
        public string WorkPhone { get; set; }
        public string MobilePhone { get; set; }
        public string eMailAddress { get; set; }
    }

    public class Appointment
    {
        public string id { get; set; }
        public DateTime dateTime { get; set; }
        public ResponsePatient patient { get; set; }
        public string bookingComment { get; set; }
        public int expectedDuration { get; set; }
        public int defaultDuration { get; set; }
    }
}

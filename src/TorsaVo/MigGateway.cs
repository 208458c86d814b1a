/*
 * Implements the patient gateway over an IMigGatewayService client. Each call builds a RequestBody
 * from a method definition and a Content payload, sends it with the current user's request header
 * and raises ResponseHandler. It then throws unless the result's Success is "TRUE". Authenticate
 * must run first, because every other call goes through ExecuteIfAuthenticated; a successful
 * authentication also loads the detailed-record filter from configuration headings when the user
 * had none. SetUser replaces the user, header and filter together, while the last response and a
 * stopwatch carry over between calls for user population and timing logs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using TorsaVo.ServiceReference;
using OpenHrMessage;
using PatientGateway;

namespace TorsaVo
{
    public class MigGateway : IPatientGateway
    {
        /// <summary>
        /// These are ExtendedDetail codes. PatNotFound turns a patient lookup into an empty result,
        /// and ServiceIdRequired lets authentication continue.
        /// </summary>
        private const string PatNotFound = "PAT_NOT_FOUND";
        private const string ServiceIdRequired = "SYS_AUTH_MULTIPLE_SERVICES";

        private readonly MigContents _migContents;
        private readonly IMigGatewayService _migClient;
        private readonly MigObjectFactory _objectFactory;
        private MigUser _user;
        private RequestHeader _migRequestHeader;
        /// <summary>
        /// DoExecute sets this before validating, so it still holds the response when validation
        /// throws, and DoAuthentication relies on that.
        /// </summary>
        private ResponseBody _lastResponse;

        private readonly Stopwatch _stopwatch;
        /// <summary>
        /// Reading this stops the stopwatch and returns the elapsed milliseconds, so it must follow
        /// a Restart. Reading it again returns the same stopped time.
        /// </summary>
        private long LastTimedEvent
        {
            get
            {
                _stopwatch.Stop();
                return _stopwatch.ElapsedMilliseconds;
            }
        }

        public delegate void ResponseDelegate(object sender, ResponseBody response);

        public event ResponseDelegate ResponseHandler;

        public PatientIdType PatientIdentifierType { get; set; }

        public MigGateway(IMigGatewayService migClient, IUser user)
        {
            _objectFactory = new MigObjectFactory();
            _migClient = migClient;
            _migContents = new MigContents();
            SetUser(user);
            _stopwatch = new Stopwatch();
        }

        /// <summary>
        /// When MigUser.Create yields null, the filter is cleared; otherwise the filter starts from
        /// the user's ConfigData.
        /// </summary>
        private void SetUser(IUser user)
        {
            _user = MigUser.Create(user);
            _migRequestHeader = MigRequestHeader.CreateRequestHeader(_user);
            _migContents.DetailedRecordFilter = _user == null ? null : _user.ConfigData;
        }

        /// <summary>
        /// This guards every call except the authentication request itself.
        /// </summary>
        private bool NotAuthenticated
        {
            get { return _user == null || !_user.IsAuthenticated; }
        }

        #region IPatientGateway.Authenticate

        /// <summary>
        /// Any failure resets the user state before rethrowing. An unauthenticated result returns
        /// without loading a filter. Otherwise the resolved filter is written into ConfigData, so
        /// SetUser on this user later starts with the filter set and SetFilter skips the
        /// configuration call.
        /// </summary>
        public IUser Authenticate()
        {
            try
            {
                DoAuthentication();
                if (NotAuthenticated)
                    return _user;

                SetFilter();
                _user.ConfigData = _migContents.DetailedRecordFilter;

                return _user;
            }
            catch
            {
                Reset();
                throw;
            }
        }

        private void DoAuthentication()
        {
            // Calls DoExecute directly because the user is not yet authenticated. The
            // service-selection error is swallowed only when both its code and its message match
            // exactly.
            var requestBody = CreateRequestBody(MigMethodDefinitions.Authenticate(), _migContents.BlankContent());
            try
            {
                DoExecute("Authenticate", requestBody);
            }
            catch (GatewayResponseException gre)
            {
                // MIG 2.0 error when no service is specifed - still get a response with user detail so ignore
                if ((gre.ExtendedDetail != ServiceIdRequired) || (gre.Message != "Please select a service to authorise against"))
                    throw;
            }
            // Reads _lastResponse instead of a return value, because the tolerated exception path
            // returns nothing.
            PopulateUserFromResponse(_lastResponse);
        }

        private void PopulateUserFromResponse(ResponseBody response)
        {
            // An authenticated response fills in the user's details; otherwise only the list of
            // services on offer is stored as service contexts.
            _user.IsAuthenticated = response.ResponseMethod.Content.Authenticated;
            if (_user.IsAuthenticated)
                PopulateUserFromResponse(response.ResponseMethod.Content.UserDetails);
            else
                PopulateUserServiceContextsFromAvailableServices(response.ResponseMethod.Content.Services);
        }

        private void PopulateUserFromResponse(UserDetails responseUser)
        {
            if (responseUser == null)
                return;

            _user.Title = responseUser.Title;
            _user.Forenames = responseUser.Forename;
            _user.Surname = responseUser.Surname;
            _user.ServiceContextId = responseUser.ServiceId;
            _user.ServiceContextName = responseUser.ServiceName;
            _user.IsClinician = responseUser.Clinician;
            _user.IsPrescriber = responseUser.Prescriber;
            _user.SetPermissionsFromActivities(responseUser.Activities);
        }

        private void PopulateUserServiceContextsFromAvailableServices(IEnumerable<Service> services)
        {
            // Null services give null contexts, not an empty array.
            _user.ServiceContexts = (services == null)
                ? null
                : services.Select(ConvertServiceToServiceContext).ToArray();
        }

        private static ServiceContext ConvertServiceToServiceContext(Service service)
        {
            return new ServiceContext(service.Id, service.Name);
        }

        private void SetFilter()
        {
            // An existing filter, from ConfigData or an earlier call, is kept, and the
            // configuration call runs only when the filter is empty.
            if (!_migContents.DetailedRecordFilterNotSet)
                return;

            var headings = GetConfiguration();
            // If several headings match, the last one's filter wins. If none match, the filter
            // stays empty and RequestPatientRecord throws.
            foreach (var heading in headings.Where(MigMethodDefinitions.MatchesPatientRecordServiceType))
                _migContents.DetailedRecordFilter = heading.RecordHeading.Filter;
        }

        public Headings GetConfiguration()
        {
            var requestBody = CreateRequestBody(MigMethodDefinitions.GetHeaders(), _migContents.BlankContent());
            // This requires authentication, so Authenticate calls SetFilter only after confirming
            // the user is authenticated.
            var responseBody = ExecuteIfAuthenticated("Conguration", requestBody);
            var headings = responseBody.ResponseMethod.Content.Headings;

            if (headings == null || headings.Count == 0)
                throw new GatewayException("Failed to retrieve any Headers from service");

            return headings;
        }

        public void Reset()
        {
            SetUser(null);
        }

        #endregion

        #region IPatientGateway.GetDetailedRecord

        public IPatientDetail GetDetailedRecord(string identifier)
        {
            // Runs before the request is built so that RequestPatientRecord sees any filter loaded
            // from configuration. Without authentication, GetConfiguration throws first.
            SetFilter();
            var requestBody = CreateRequestBody(MigMethodDefinitions.PatientRecord(), _migContents.RequestPatientRecord(identifier, PatientIdentifierType));

            // The timer flag makes DoExecute time only the service call, and LogXml then reads
            // that time through LastTimedEvent.
            string xmlData = ExecuteIfAuthenticated("GetDetailedRecord", requestBody, true).ResponseMethod.Content.Record;
            // The identifier reaches the logs only through Md5Hash.ToGuid, never as written.
            string detailContext = string.Format("for Patient ID : {0}", Md5Hash.ToGuid(identifier));
            LogXml(xmlData, "GetDetailedRecord", detailContext);

            // Parsing is timed separately. The later Stop inside LastTimedEvent leaves this
            // reading unchanged.
            _stopwatch.Restart();
            var patientDetail = new MigPatientDetail(xmlData);
            _stopwatch.Stop();
            LogPatientDetail(patientDetail, "GetDetailedRecord", detailContext);

            return patientDetail;
        }

        private void LogXml(string xml, string methodContext, string patientContext)
        {
            Logging.EventLogger(TraceEventType.Information,
                string.Format("{0} gateway call milliseconds {1} {2}", methodContext, LastTimedEvent, patientContext),
                403);
            // The full XML is logged at verbose level only. Empty or null XML skips both the body
            // entry and the length entry.
            if (!string.IsNullOrEmpty(xml))
            {
                Logging.EventLogger(TraceEventType.Verbose, xml, 401);
                Logging.EventLogger(TraceEventType.Information,
                    string.Format("{0} returned xml response length {1} {2}", methodContext, xml.Length, patientContext),
                    402);
            }
        }

        private void LogPatientDetail(IPatientDetail patientDetail, string methodContext, string patientContext)
        {
            Logging.EventLogger(TraceEventType.Information,
                string.Format("{0} object creation milliseconds {1} {2}", methodContext, LastTimedEvent, patientContext),
                404);
            Logging.EventLogger(TraceEventType.Information,
                string.Format("{0} number of event entries {1} {2}", methodContext, patientDetail.AllEntries.Count(), patientContext),
                405);
        }
        #endregion

        #region IPatientGateway.ResolvePatients

        public IPatient[] LookupPatient(string identifier)
        {
            var requestBody = CreateRequestBody(MigMethodDefinitions.ResolvePatient(), _migContents.FindPatientByIdentifier(identifier, PatientIdentifierType));
            return LookupPatient("LookupByIdentifier", requestBody);
        }

        public IPatient[] LookupPatient(string surname, string forename, DateTime dateOfBirth, string postcode, bool soundex)
        {
            var requestBody = CreateRequestBody(MigMethodDefinitions.ResolvePatient(), _migContents.FindPatient(surname, forename, dateOfBirth, postcode, soundex));
            return LookupPatient("LookUpPatient", requestBody);
        }

        /// <summary>
        /// A PAT_NOT_FOUND error becomes an empty array, so callers see "no match" the same way as
        /// a response listing no patients.
        /// </summary>
        private IPatient[] LookupPatient(string context, RequestBody requestBody)
        {
            try
            {
                var responseBody = ExecuteIfAuthenticated(context, requestBody);
                return ConvertToPatientArray(responseBody.ResponseMethod.Content.Patients);
            }
            catch (GatewayResponseException gre)
            {
                if (gre.ExtendedDetail == PatNotFound)
                    return new IPatient[0];
                throw; 
            }
        }

        #endregion

        #region IPatientGateway.GetAppointments

        public IAppointment[] GetAppointments(DateTime fromDate, DateTime toDate)
        {
            // Validation may swap the dates, so they are passed by ref and the request uses the
            // corrected order.
            CheckAppointmentDateRange(ref fromDate, ref toDate);
            var requestBody = CreateRequestBody(MigMethodDefinitions.GetAppointments(), _migContents.GetAppointments(fromDate, toDate));
            var responseBody = ExecuteIfAuthenticated("GetAppointments", requestBody);
            return ConvertToAppointmentArray(responseBody.ResponseMethod.Content.Appointments);
        }

        private static void CheckAppointmentDateRange(ref DateTime fromDate, ref DateTime toDate)
        {
            // The span limit is in days and the test is strictly greater-than, so exactly 7.0 days
            // passes. For example, 1st 00:00 to 8th 00:00 is allowed, but 1st 00:00 to 8th 00:01
            // throws.
            const double migHackTimespanLimit = 7;
            if (fromDate == DateTime.MinValue || toDate == DateTime.MinValue)
                throw new GatewayException("GetAppointments failed - invalid date range");

            // A reversed range is swapped rather than rejected.
            if (fromDate > toDate)
            {
                var swap = fromDate;
                fromDate = toDate;
                toDate = swap;
            }

            if ((toDate - fromDate).TotalDays > migHackTimespanLimit)
                throw new GatewayException("GetAppointments failed - timespan must be less than 1 week");
        }

        #endregion

        #region IPatientGateway.WriteBack

        public void SaveEncounter(IPatientDetail patient)
        {
            // The current user and the patient detail are turned into XML and sent as the record.
            // The response is validated but not returned.
            var openHrData = OpenHR001OpenHealthRecord.Create(_user, patient, PatientIdentifierType);
            var requestBody = CreateRequestBody(MigMethodDefinitions.WriteBack(), _migContents.WriteBack(openHrData.ToXml(true)));
            ExecuteIfAuthenticated("SaveEncounter", requestBody);
        }

        #endregion

        #region private

        private static RequestBody CreateRequestBody(MethodDefinition methodDefinition, Content content)
        {
            return new RequestBody
            {
                RequestMethod = new RequestMethod
                {
                    MethodDefinition = methodDefinition,
                    Content = content
                }
            };
        }

        private ResponseBody ExecuteIfAuthenticated(string context, RequestBody requestBody, bool enableTimer = false)
        {
            if (NotAuthenticated)
                throw new GatewayException(string.Format("Cannot execute {0} until user is authenticated", context));

            return DoExecute(context, requestBody, enableTimer);
        }

        /// <summary>
        /// Any failure other than the two gateway exception types is wrapped in a
        /// GatewayRequestException named after the context. Those two types are rethrown unchanged,
        /// so LookupPatient and DoAuthentication can inspect ExtendedDetail.
        /// </summary>
        private ResponseBody DoExecute(string context, RequestBody requestBody, bool enableTimer = false)
        {
            try
            {
                var request = new Request
                {
                    RequestHeader = _migRequestHeader,
                    RequestBody = requestBody
                };

                // Only calls with the timer flag restart the shared stopwatch; other calls leave
                // the previous timing in place.
                if (enableTimer)
                    _stopwatch.Restart();    
                _lastResponse = _migClient.Execute(_user, request);
                if (enableTimer)
                    _stopwatch.Stop();

                // Subscribers see every response, including failed ones, before validation throws.
                NotifyResponse(_lastResponse);

                ValidateResponse(_lastResponse, context);
                return _lastResponse;
            }
            catch (ReceivedMessageSizeException)
            {
                throw;
            }
            catch (GatewayResponseException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new GatewayRequestException(string.Format("{0} failed", context), e);
            }
        }

        private void NotifyResponse(ResponseBody response)
        {
            if (ResponseHandler != null)
                ResponseHandler(this, response);
        }

        private static void ValidateResponse(ResponseBody response, string context)
        {
            var result = GetResponseResult(response, context);

            // valid
            if (result.Success.ToUpperInvariant() == "TRUE")
                return;

            // invalid so throw
            throw new GatewayResponseException(result.ErrorDescription, result.ExtendedDetail, context);
        }

        private static ResponseResult GetResponseResult(ResponseBody response, string context)
        {
            // A missing response, method or result is reported as a response error with no
            // extended detail.
            if ((response == null) || (response.ResponseMethod == null) || (response.ResponseMethod.ResponseResult == null))
                throw new GatewayResponseException("Null response", null, context);

            return response.ResponseMethod.ResponseResult;
        }

        private static IPatient[] ConvertToPatientArray(IEnumerable<ResponsePatient> patients)
        {
            return patients == null
                ? new IPatient[0]
                : patients.Where(NotDeducted).Select(ToMigPatient).Cast<IPatient>().ToArray();
        }

        private static MigPatient ToMigPatient(ResponsePatient patient)
        {
            return new MigPatient(patient);
        }

        /// <summary>
        /// Drops null entries and patients whose RegStatus is "TRANSFERRED OUT" in any case. A
        /// patient with no status is kept.
        /// </summary>
        private static bool NotDeducted(ResponsePatient patient)
        {
            if (patient == null)
                return false;
            return (patient.RegStatus == null) ||
                   (patient.RegStatus.ToUpperInvariant() != "TRANSFERRED OUT");
        }

        private static IAppointment[] ConvertToAppointmentArray(IEnumerable<Appointment> appointments)
        {
            // A null appointment list yields an empty array, the same as ConvertToPatientArray
            // does for patients.
            return appointments == null
                ? new IAppointment[0]
                : appointments.Select(appointment => new MigAppointment(appointment)).Cast<IAppointment>().ToArray();
        }

        public IObjectFactory ObjectFactory
        {
            get { return _objectFactory; }
        }
        #endregion
    }
}

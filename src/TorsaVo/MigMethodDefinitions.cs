/*
 * Builds the MethodDefinition for each gateway call, all named with the MobileAccess. prefix and
 * version 1.0.0 plus a response format. It also recognises which configuration heading carries the
 * detailed-record filter.
 */
using TorsaVo.ServiceReference;

namespace TorsaVo
{
    public static class MigMethodDefinitions
    {
        private const string MethodDefinitionVersion = "1.0.0";

        private const string ServiceGroup = "MobileAccess.";

        public const string AuthenticateService      = ServiceGroup + "Authenticate";
        public const string ConfigurationService     = ServiceGroup + "Configuration";
        public const string PatientRecordService     = ServiceGroup + "PatientRecord";
        public const string ResolvePatientService    = ServiceGroup + "ResolvePatient";
        public const string GetAppointmentsService   = ServiceGroup + "GetAppointments";
        public const string WriteBackService         = ServiceGroup + "WriteBack";

        public static MethodDefinition Authenticate()
        {
            return CreateMethodDefinition(AuthenticateService, "XML");
        }

        public static MethodDefinition PatientRecord()
        {
            // Only the patient record asks for "HTML"; the other calls use "XML", and write-back
            // sends no format.
            return CreateMethodDefinition(PatientRecordService, "HTML");
        }

        public static MethodDefinition ResolvePatient()
        {
            return CreateMethodDefinition(ResolvePatientService, "XML");
        }

        public static MethodDefinition GetAppointments()
        {
            return CreateMethodDefinition(GetAppointmentsService, "XML");
        }

        public static MethodDefinition GetHeaders()
        {
            return CreateMethodDefinition(ConfigurationService, "XML");
        }

        public static MethodDefinition WriteBack()
        {
            // A null format is passed explicitly, so the "XML" default does not apply.
            return CreateMethodDefinition(WriteBackService, null);
        }

        private static MethodDefinition CreateMethodDefinition(string name, string format = "XML")
        {
            return new MethodDefinition
            {
                Name = name,
                Version = MethodDefinitionVersion,
                Format = format
            };
        }

        /// <summary>
        /// Accepts either the "MIG.DetailedRecord" type or the PatientRecord service name. The
        /// gateway's SetFilter keeps the filter from the last heading that matches.
        /// </summary>
        public static bool MatchesPatientRecordServiceType(Heading heading)
        {
            return (heading.RecordHeading.Type == "MIG.DetailedRecord") ||
                   (heading.RecordHeading.Type == PatientRecordService);
        }
    }
}

/*
 * Builds a Moq-backed IClinicalSystemAdapter for the Mock adapter type, so requests can run
 * without a real clinical system. Every read method set up here returns null for any argument.
 */
using Common;
using Moq;

// ReSharper disable ArrangeThisQualifier

namespace com.mireto.pyrusconnect.edge
{
    public static class MockFactory
    {
        public static IClinicalSystemAdapter CreateClinicalSystemAdapter(string connectionString)
        {
            // Members not set up below fall back to Moq's default behaviour rather than throwing.
            var mock = new Mock<IClinicalSystemAdapter>();
            // Returns<string> passes the call's argument to the static method, so a result could
            // depend on the id or query; at present each one returns null.
            mock.Setup(a => a.GetPatient(It.IsAny<string>())).Returns<string>(GetPatient);
            mock.Setup(a => a.GetPatientRecord(It.IsAny<string>())).Returns<string>(GetPatientRecord);
            mock.Setup(a => a.PatientSearch(It.IsAny<string>())).Returns<string>(PatientSearch);
            mock.Setup(a => a.GetOrganization(It.IsAny<string>())).Returns<string>(GetOrganization);
            mock.Setup(a => a.GetUser(It.IsAny<string>())).Returns<string>(GetUser);
            mock.Setup(a => a.GetCurrentSession()).Returns(GetCurrentSession);
            mock.Setup(a => a.GetMetadata()).Returns(GetMetadata);
            return mock.Object;
        }

        private static string GetPatient(string id)
        {
            return null;
        }

        private static string GetPatientRecord(string id)
        {
            return null;
        }

        private static string PatientSearch(string query)
        {
            return null;
        }

        private static string GetOrganization(string query)
        {
            return null;
        }

        private static string GetUser(string query)
        {
            return null;
        }

        private static string GetCurrentSession()
        {
            return null;
        }

        private static string GetMetadata()
        {
            return null;
        }
    }
}

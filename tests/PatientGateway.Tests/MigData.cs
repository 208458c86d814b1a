using System;
using System.Globalization;
using System.Linq;
using MigGatewayService;
using PatientGateway;
using TorsaVo;
using TorsaVo.ServiceReference;
using Xunit;

namespace PatientGateway.Tests
{
    /// <summary>
    /// The data the MIG stand-in is loaded with in the tests, and the sign-in every job starts with
    /// </summary>
    internal static class MigData
    {
        public const string NhsNumber = "9434765919";

        public static string Entity(string tag, params string[] nameValues)
        {
            return string.Format("<entity tag=\"{0}\">{1}</entity>", tag,
                string.Concat(nameValues.Select(nv => nv.Split(new[] { '=' }, 2)).Select(nv => string.Format("<attr name=\"{0}\"{2}>{1}</attr>",
                    nv[0].Split('@')[0], nv[1], nv[0].Contains("@") ? " precision=\"" + nv[0].Split('@')[1] + "\"" : ""))));
        }

        public static string Record(string nhsNumber, string surname, string forename, string dob, string postcode, string regStatus, params string[] entities)
        {
            return string.Format("<results><patient><attr name=\"nhs_no\">{0}</attr><attr name=\"prac_id\">B86001</attr><attr name=\"surname\">{1}</attr>" +
                "<attr name=\"forename1\">{2}</attr><attr name=\"dob\">{3}T00:00:00</attr><attr name=\"sex\">M</attr><attr name=\"reg_status\">{5}</attr></patient>" +
                "<addresses><address><attr name=\"house_no\">1</attr><attr name=\"road_name\">High Street</attr><attr name=\"postcode\">{4}</attr></address></addresses>{6}</results>",
                nhsNumber, surname, forename, dob, postcode, regStatus, string.Concat(entities));
        }

        public static InProcessMigService Service(params string[] records)
        {
            var mig = new InProcessMigService();
            mig.Accounts.Add(new MigAccount
            {
                UserName = "ajones", Password = "pw", Forename = "Anne", Surname = "Jones", Clinician = true,
                Services = new[] { new Service { Id = "S1", Name = "Main Surgery" } },
                ActivityCodes = new[] { "0201000000", "0201010300", "9999999999" }
            });
            foreach (var record in records.DefaultIfEmpty(Record(NhsNumber, "Smith", "John", "1960-03-15", "LS1 4AB", "Regular")))
                mig.AddRecord(record);
            return mig;
        }

        public static GatewayUser User()
        {
            return new GatewayUser { UserName = "ajones", Password = "pw", SystemIdentity = "T-7", SystemType = "Ward tablet" };
        }

        public static MigGateway SignedIn(InProcessMigService mig)
        {
            var gateway = new MigGateway(mig, User());
            Assert.True(gateway.Authenticate().IsAuthenticated);
            return gateway;
        }

        public static void InCulture(string name, Action action)
        {
            var previous = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo(name);
            try
            {
                action();
            }
            finally
            {
                CultureInfo.CurrentCulture = previous;
            }
        }
    }
}

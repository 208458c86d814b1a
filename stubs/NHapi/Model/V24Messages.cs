// Stand-in for NHapi 2.x (NHapi.Model.V24.Message and .Group): the HL7 v2.4 referral REF^I12 and its
// response RRI^I12, with the groups SecureMessagingConformance reads; the groups it does not read stand
// as their segments.
using System.Collections.Generic;
using NHapi.Base.Model;
using NHapi.Model.V24.Group;
using NHapi.Model.V24.Segment;

namespace NHapi.Model.V24.Message
{
    public class REF_I12 : AbstractMessage
    {
        public REF_I12() : base("MSH RF1 AUT CTD PROVIDER_CONTACT* PID NK1* GT1* IN1* ACC DG1* DRG* AL1* PR1* OBSERVATION* PV1 PV2 NTE*") { }

        public MSH MSH => Get<MSH>("MSH");
        public RF1 RF1 => Get<RF1>("RF1");
        public PID PID => Get<PID>("PID");
        public IEnumerable<REF_I12_PROVIDER_CONTACT> PROVIDER_CONTACTs => All<REF_I12_PROVIDER_CONTACT>("PROVIDER_CONTACT");
        public REF_I12_PROVIDER_CONTACT GetPROVIDER_CONTACT(int rep) => Get<REF_I12_PROVIDER_CONTACT>("PROVIDER_CONTACT", rep);
        public IEnumerable<REF_I12_OBSERVATION> OBSERVATIONs => All<REF_I12_OBSERVATION>("OBSERVATION");
    }

    public class RRI_I12 : AbstractMessage
    {
        public RRI_I12() : base("MSH MSA RF1 AUT CTD PROVIDER_CONTACT* PID ACC DG1* DRG* AL1* PR1* OBR* PV1 PV2 NTE*") { }

        public MSH MSH => Get<MSH>("MSH");
        public MSA MSA => Get<MSA>("MSA");
        public RF1 RF1 => Get<RF1>("RF1");
        public PID PID => Get<PID>("PID");
        public IEnumerable<RRI_I12_PROVIDER_CONTACT> PROVIDER_CONTACTs => All<RRI_I12_PROVIDER_CONTACT>("PROVIDER_CONTACT");
        public RRI_I12_PROVIDER_CONTACT GetPROVIDER_CONTACT(int rep) => Get<RRI_I12_PROVIDER_CONTACT>("PROVIDER_CONTACT", rep);
    }
}

namespace NHapi.Model.V24.Group
{
    public class REF_I12_PROVIDER_CONTACT : AbstractGroup
    {
        public REF_I12_PROVIDER_CONTACT() : base("PRD CTD*") { }

        public PRD PRD => Get<PRD>("PRD");
    }

    public class RRI_I12_PROVIDER_CONTACT : AbstractGroup
    {
        public RRI_I12_PROVIDER_CONTACT() : base("PRD CTD*") { }

        public PRD PRD => Get<PRD>("PRD");
    }

    public class REF_I12_OBSERVATION : AbstractGroup
    {
        public REF_I12_OBSERVATION() : base("OBR NTE* RESULTS_NOTES*") { }

        public IEnumerable<REF_I12_RESULTS_NOTES> RESULTS_NOTESs => All<REF_I12_RESULTS_NOTES>("RESULTS_NOTES");
    }

    public class REF_I12_RESULTS_NOTES : AbstractGroup
    {
        public REF_I12_RESULTS_NOTES() : base("OBX NTE*") { }

        public OBX OBX => Get<OBX>("OBX");
    }
}

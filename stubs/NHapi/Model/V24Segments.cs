// Stand-in for NHapi 2.x (NHapi.Model.V24.Segment): the HL7 v2.4 segments that SecureMessagingConformance
// reads and writes, each with the data type of every field and the fields it uses by name.
using NHapi.Base.Model;
using NHapi.Model.V24.Datatype;

namespace NHapi.Model.V24.Segment
{
    public class MSH : AbstractSegment
    {
        public MSH() : base("ST ST HD HD HD HD TS ST MSG ST PT VID NM ST ID ID ID ID CE ID EI") { }

        public ST FieldSeparator => Field<ST>(1);
        public ST EncodingCharacters => Field<ST>(2);
        public HD SendingApplication => Field<HD>(3);
        public HD SendingFacility => Field<HD>(4);
        public HD ReceivingApplication => Field<HD>(5);
        public HD ReceivingFacility => Field<HD>(6);
        public TS DateTimeOfMessage => Field<TS>(7);
        public MSG MessageType => Field<MSG>(9);
        public ST MessageControlID => Field<ST>(10);
        public PT ProcessingID => Field<PT>(11);
        public VID VersionID => Field<VID>(12);
        public ID AcceptAcknowledgmentType => Field<ID>(15);
        public ID ApplicationAcknowledgmentType => Field<ID>(16);
        public ID CountryCode => Field<ID>(17);
        public ID GetCharacterSet(int rep) => Field<ID>(18, rep);
        public ID[] GetCharacterSet() => Fields<ID>(18);
        public int CharacterSetRepetitionsUsed => GetField(18).Length;
        public CE PrincipalLanguageOfMessage => Field<CE>(19);
    }

    public class MSA : AbstractSegment
    {
        public MSA() : base("ID ST ST NM ID CE") { }

        public ID AcknowledgementCode => Field<ID>(1);
        public ST MessageControlID => Field<ST>(2);
        public ST TextMessage => Field<ST>(3);
        public CE ErrorCondition => Field<CE>(6);
    }

    public class RF1 : AbstractSegment
    {
        public RF1() : base("CE CE CE CE CE EI TS TS TS CE EI") { }

        public CE ReferralStatus => Field<CE>(1);
        public CE ReferralPriority => Field<CE>(2);
        public CE ReferralType => Field<CE>(3);
        public CE GetReferralDisposition(int rep) => Field<CE>(4, rep);
        public CE[] GetReferralDisposition() => Fields<CE>(4);
        public CE ReferralCategory => Field<CE>(5);
        public EI OriginatingReferralIdentifier => Field<EI>(6);
        public TS EffectiveDate => Field<TS>(7);
        public TS ExpirationDate => Field<TS>(8);
        public TS ProcessDate => Field<TS>(9);
        public CE GetReferralReason(int rep) => Field<CE>(10, rep);
        public CE[] GetReferralReason() => Fields<CE>(10);
        public EI GetExternalReferralIdentifier(int rep) => Field<EI>(11, rep);
    }

    public class PRD : AbstractSegment
    {
        public PRD() : base("CE XPN XAD PL XTN CE PI TS TS") { }

        public CE GetProviderRole(int rep) => Field<CE>(1, rep);
        public CE[] GetProviderRole() => Fields<CE>(1);
        public int ProviderRoleRepetitionsUsed => GetField(1).Length;
        public XPN GetProviderName(int rep) => Field<XPN>(2, rep);
        public XPN[] GetProviderName() => Fields<XPN>(2);
        public XAD GetProviderAddress(int rep) => Field<XAD>(3, rep);
        public XAD[] GetProviderAddress() => Fields<XAD>(3);
        public PL ProviderLocation => Field<PL>(4);
        public XTN GetProviderCommunicationInformation(int rep) => Field<XTN>(5, rep);
        public XTN[] GetProviderCommunicationInformation() => Fields<XTN>(5);
        public CE PreferredMethodOfContact => Field<CE>(6);
        public PI GetProviderIdentifiers(int rep) => Field<PI>(7, rep);
        public PI[] GetProviderIdentifiers() => Fields<PI>(7);
        public TS EffectiveStartDateOfProviderRole => Field<TS>(8);
        public TS EffectiveEndDateOfProviderRole => Field<TS>(9);
    }

    public class PID : AbstractSegment
    {
        public PID() : base("SI CX CX CX XPN XPN TS IS XPN CE XAD IS XTN XTN CE CE CE CX ST DLN CX CE ST ID NM CE CE ID TS ID ID ID TS HD CE CE ST CE") { }

        public SI SetIDPID => Field<SI>(1);
        public CX PatientID => Field<CX>(2);
        public CX GetPatientIdentifierList(int rep) => Field<CX>(3, rep);
        public CX[] GetPatientIdentifierList() => Fields<CX>(3);
        public CX GetAlternatePatientIDPID(int rep) => Field<CX>(4, rep);
        public CX[] GetAlternatePatientIDPID() => Fields<CX>(4);
        public XPN GetPatientName(int rep) => Field<XPN>(5, rep);
        public XPN[] GetPatientName() => Fields<XPN>(5);
        public XPN GetMotherSMaidenName(int rep) => Field<XPN>(6, rep);
        public XPN[] GetMotherSMaidenName() => Fields<XPN>(6);
        public TS DateTimeOfBirth => Field<TS>(7);
        public IS AdministrativeSex => Field<IS>(8);
        public XPN GetPatientAlias(int rep) => Field<XPN>(9, rep);
        public XPN[] GetPatientAlias() => Fields<XPN>(9);
        public CE GetRace(int rep) => Field<CE>(10, rep);
        public CE[] GetRace() => Fields<CE>(10);
        public XAD GetPatientAddress(int rep) => Field<XAD>(11, rep);
        public XAD[] GetPatientAddress() => Fields<XAD>(11);
    }

    // OBX-5 is Varies: its data type is the one OBX-2 names.
    public class OBX : AbstractSegment
    {
        public OBX() : base("SI ID CE ST Varies CE ST IS NM ID ID TS ST TS CE XCN CE EI TS") { }
    }
}

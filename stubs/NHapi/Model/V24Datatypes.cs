// Stand-in for NHapi 2.x (NHapi.Model.V24.Datatype): the HL7 v2.4 data types that SecureMessagingConformance
// reads and writes, with the components it uses by name.
using NHapi.Base.Model;
using NHapi.Base.Model.Primitive;

namespace NHapi.Model.V24.Datatype
{
    public class ST : AbstractPrimitive { }

    public class ID : AbstractPrimitive { }

    public class IS : AbstractPrimitive { }

    public class NM : AbstractPrimitive { }

    public class SI : AbstractPrimitive { }

    public class TX : AbstractPrimitive { }

    public class FT : AbstractPrimitive { }

    public class DT : AbstractPrimitive { }

    public class TM : AbstractPrimitive { }

    public class CE : AbstractComposite
    {
        public CE() : this("ST ST ID ST ST ID") { }

        protected CE(string typeNames) : base(typeNames) { }

        public ST Identifier => Get<ST>(0);
        public ST Text => Get<ST>(1);
        public ID NameOfCodingSystem => Get<ID>(2);
        public ST AlternateIdentifier => Get<ST>(3);
        public ST AlternateText => Get<ST>(4);
        public ID NameOfAlternateCodingSystem => Get<ID>(5);
    }

    public class CWE : CE
    {
        public CWE() : base("ST ST ID ST ST ID ST ST ST") { }
    }

    public class CNE : CE
    {
        public CNE() : base("ST ST ID ST ST ID ST ST ST") { }
    }

    public class TS : AbstractComposite
    {
        public TS() : base("TSComponentOne ID") { }

        public TSComponentOne TimeOfAnEvent => Get<TSComponentOne>(0);
        public ID DegreeOfPrecision => Get<ID>(1);
    }

    public class DR : AbstractComposite
    {
        public DR() : base("TS TS") { }

        public TS RangeStartDateTime => Get<TS>(0);
        public TS RangeEndDateTime => Get<TS>(1);
    }

    public class ED : AbstractComposite
    {
        public ED() : base("HD ID ID ID TX") { }

        public ID TypeOfData => Get<ID>(1);
        public ID DataSubtype => Get<ID>(2);
        public ID Encoding => Get<ID>(3);
        public TX Data => Get<TX>(4);
    }

    public class HD : AbstractComposite
    {
        public HD() : base("IS ST ID") { }

        public IS NamespaceID => Get<IS>(0);
        public ST UniversalID => Get<ST>(1);
        public ID UniversalIDType => Get<ID>(2);
    }

    public class EI : AbstractComposite
    {
        public EI() : base("ST IS ST ID") { }

        public ST EntityIdentifier => Get<ST>(0);
        public IS NamespaceID => Get<IS>(1);
        public ST UniversalID => Get<ST>(2);
        public ID UniversalIDType => Get<ID>(3);
    }

    public class CX : AbstractComposite
    {
        public CX() : base("ST ST ID HD ID HD DT DT") { }

        public ST ID => Get<ST>(0);
        public ST CheckDigit => Get<ST>(1);
        public ID CodeIdentifyingTheCheckDigitSchemeEmployed => Get<ID>(2);
        public HD AssigningAuthority => Get<HD>(3);
        public ID IdentifierTypeCode => Get<ID>(4);
        public HD AssigningFacility => Get<HD>(5);
    }

    public class FN : AbstractComposite
    {
        public FN() : base("ST ST ST ST ST") { }

        public ST Surname => Get<ST>(0);
        public ST OwnSurnamePrefix => Get<ST>(1);
        public ST OwnSurname => Get<ST>(2);
        public ST SurnamePrefixFromPartnerSpouse => Get<ST>(3);
        public ST SurnameFromPartnerSpouse => Get<ST>(4);
    }

    public class XPN : AbstractComposite
    {
        public XPN() : base("FN ST ST ST ST IS ID ID CE DR ID") { }

        public FN FamilyName => Get<FN>(0);
        public ST GivenName => Get<ST>(1);
        public ST SecondAndFurtherGivenNamesOrInitialsThereof => Get<ST>(2);
        public ST SuffixEgJRorIII => Get<ST>(3);
        public ST PrefixEgDR => Get<ST>(4);
        public IS DegreeEgMD => Get<IS>(5);
        public ID NameTypeCode => Get<ID>(6);
        public ID NameRepresentationCode => Get<ID>(7);
        public CE NameContext => Get<CE>(8);
        public DR NameValidityRange => Get<DR>(9);
        public ID NameAssemblyOrder => Get<ID>(10);
    }

    public class SAD : AbstractComposite
    {
        public SAD() : base("ST ST ST") { }

        public ST StreetOrMailingAddress => Get<ST>(0);
        public ST StreetName => Get<ST>(1);
        public ST DwellingNumber => Get<ST>(2);
    }

    public class XAD : AbstractComposite
    {
        public XAD() : base("SAD ST ST ST ST ID ID ST IS IS ID DR") { }

        public SAD StreetAddress => Get<SAD>(0);
        public ST OtherDesignation => Get<ST>(1);
        public ST City => Get<ST>(2);
        public ST StateOrProvince => Get<ST>(3);
        public ST ZipOrPostalCode => Get<ST>(4);
        public ID Country => Get<ID>(5);
        public ID AddressType => Get<ID>(6);
        public ST OtherGeographicDesignation => Get<ST>(7);
        public IS CountyParishCode => Get<IS>(8);
        public IS CensusTract => Get<IS>(9);
        public ID AddressRepresentationCode => Get<ID>(10);
    }

    public class XTN : AbstractComposite
    {
        public XTN() : base("ST ID ID ST NM NM NM NM ST") { }

        public ST Get9999999X99999CAnyText => Get<ST>(0);
        public ID TelecommunicationUseCode => Get<ID>(1);
        public ID TelecommunicationEquipmentType => Get<ID>(2);
        public ST EmailAddress => Get<ST>(3);
        public NM CountryCode => Get<NM>(4);
        public NM AreaCityCode => Get<NM>(5);
        public NM PhoneNumber => Get<NM>(6);
        public NM Extension => Get<NM>(7);
        public ST AnyText => Get<ST>(8);
    }

    public class PL : AbstractComposite
    {
        public PL() : base("IS IS IS HD IS IS IS IS ST") { }

        public IS PointOfCare => Get<IS>(0);
        public IS Room => Get<IS>(1);
        public IS Bed => Get<IS>(2);
        public HD Facility => Get<HD>(3);
        public IS LocationStatus => Get<IS>(4);
        public IS PersonLocationType => Get<IS>(5);
        public IS Building => Get<IS>(6);
        public IS Floor => Get<IS>(7);
        public ST LocationDescription => Get<ST>(8);
    }

    public class PI : AbstractComposite
    {
        public PI() : base("ST IS ST") { }

        public ST IDNumber => Get<ST>(0);
        public IS TypeOfIDNumber => Get<IS>(1);
        public ST OtherQualifyingInfo => Get<ST>(2);
    }

    public class MSG : AbstractComposite
    {
        public MSG() : base("ID ID ID") { }

        public ID MessageType => Get<ID>(0);
        public ID TriggerEvent => Get<ID>(1);
        public ID MessageStructure => Get<ID>(2);
    }

    public class VID : AbstractComposite
    {
        public VID() : base("ID CE CE") { }

        public ID VersionID => Get<ID>(0);
        public CE InternationalizationCode => Get<CE>(1);
        public CE InternationalVersionID => Get<CE>(2);
    }

    public class PT : AbstractComposite
    {
        public PT() : base("ID ID") { }

        public ID ProcessingID => Get<ID>(0);
    }
}

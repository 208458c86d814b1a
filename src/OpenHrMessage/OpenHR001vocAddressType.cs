using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace OpenHrMessage {
    [Serializable()]
    [XmlType(TypeName = "voc.AddressType", Namespace = "http://www.e-mis.com/emisopen")]
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    public enum vocAddressType
    {

        /// <remarks/>
        H,

        /// <remarks/>
        W,

        /// <remarks/>
        TMP,

        /// <remarks/>
        CAR,

        /// <remarks/>
        SCH,

        /// <remarks/>
        L,
    }

    /// <remarks/>
    [Serializable()]
    [XmlType(TypeName = "voc.AgeUnit", Namespace = "http://www.e-mis.com/emisopen")]
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    public enum vocAgeUnit
    {

        /// <remarks/>
        Y,

        /// <remarks/>
        M,

        /// <remarks/>
        W,

        /// <remarks/>
        D,
    }

    /// <remarks/>
    [Serializable()]
    [XmlType(TypeName = "voc.AssociatedTextType", Namespace = "http://www.e-mis.com/emisopen")]
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    public enum vocAssociatedTextType
    {

        /// <remarks/>
        RC,

        /// <remarks/>
        FC,

        /// <remarks/>
        PRE,

        /// <remarks/>
        POST,

        /// <remarks/>
        HEAD,

        /// <remarks/>
        UC,

        /// <remarks/>
        DI,

        /// <remarks/>
        CI,

        /// <remarks/>
        PT,
    }

    /// <remarks/>
    [Serializable()]
    [XmlType(TypeName = "voc.AttachmentLocator", Namespace = "http://www.e-mis.com/emisopen")]
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    public enum vocAttachmentLocator
    {

        /// <remarks/>
        SF,

        /// <remarks/>
        URL,

        /// <remarks/>
        LOCAL,

        /// <remarks/>
        NOTAFILE,
    }

    /// <remarks/>
    [Serializable()]
    [XmlType(TypeName = "voc.AttachmentType", Namespace = "http://www.e-mis.com/emisopen")]
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    public enum vocAttachmentType
    {

        /// <remarks/>
        WORD,

        /// <remarks/>
        JPEG,

        /// <remarks/>
        GIF,

        /// <remarks/>
        TIF,

        /// <remarks/>
        BMP,

        /// <remarks/>
        XML,

        /// <remarks/>
        RTF,
    }

    /// <remarks/>
    [Serializable()]
    [XmlType(TypeName = "voc.CaseloadPatientProperty", Namespace = "http://www.e-mis.com/emisopen")]
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    public enum vocCaseloadPatientProperty
    {

        /// <remarks/>
        WQ,

        /// <remarks/>
        WM,

        /// <remarks/>
        RM,

        /// <remarks/>
        RDM,

        /// <remarks/>
        FM,

        /// <remarks/>
        BSM,

        /// <remarks/>
        TPHA,

        /// <remarks/>
        RIL,

        /// <remarks/>
        BS,

        /// <remarks/>
        RA,

        /// <remarks/>
        FZ,

        /// <remarks/>
        DISP,

        /// <remarks/>
        MSM,

        /// <remarks/>
        DQ,

        /// <remarks/>
        EED,

        /// <remarks/>
        RD,

        /// <remarks/>
        RS,

        /// <remarks/>
        RESS,

        /// <remarks/>
        AWN,
    }

    /// <remarks/>
    [Serializable()]
    [XmlType(TypeName = "voc.CodeSystem", Namespace = "http://www.e-mis.com/emisopen")]
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    public enum vocCodeSystem
    {

        /// <remarks/>
        [XmlEnum("2.16.840.1.113883.2.1.6.2")]
        Item21684011138832162,

        /// <remarks/>
        [XmlEnum("2.16.840.1.113883.2.1.6.1")]
        Item21684011138832161,

        /// <remarks/>
        [XmlEnum("2.16.840.1.113883.2.1.3.2.4.15")]
        Item21684011138832132415,

        /// <remarks/>
        [XmlEnum("2.16.840.1.113883.2.1.6.3")]
        Item21684011138832163,

        /// <remarks/>
        EMISDRUGGROUP,

        /// <remarks/>
        EMISAPPROVEDNAME,

        /// <remarks/>
        EMISPREPARATION,

        /// <remarks/>
        EMISCONSTITUENT,

        /// <remarks/>
        EMISAPPROVEDNAMEANDCONSTITUENT,

        /// <remarks/>
        EMISDRUGFORM,

        /// <remarks/>
        EMISDRUGGROUPALLERGY,

        /// <remarks/>
        EMISAPPROVEDNAMEALLERGY,

        /// <remarks/>
        EMISPREPARATIONALLERGY,

        /// <remarks/>
        EMISCONSTITUENTALLERGY,

        /// <remarks/>
        EMISAPPROVEDNAMEANDCONSTITUENTALLERGY,

        /// <remarks/>
        EMISDRUGFORMALLERGY,

        /// <remarks/>
        EMISINTERNAL,

        /// <remarks/>
        MULTILEX,

        /// <remarks/>
        UNKNOWN,

        /// <remarks/>
        [XmlEnum("2.16.840.1.113883.2.1.6.10")]
        Item216840111388321610,
    }

    /// <remarks/>
    [Serializable()]
    [XmlType(TypeName = "voc.ConsultationType", Namespace = "http://www.e-mis.com/emisopen")]
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    public enum vocConsultationType
    {

        /// <remarks/>
        GP,

        /// <remarks/>
        ASS,

        /// <remarks/>
        INT,

        /// <remarks/>
        TFC,

        /// <remarks/>
        TTC,

        /// <remarks/>
        TFP,

        /// <remarks/>
        TTP,

        /// <remarks/>
        TFO,

        /// <remarks/>
        TTO,

        /// <remarks/>
        FFC,

        /// <remarks/>
        FFP,

        /// <remarks/>
        FFO,

        /// <remarks/>
        OC,

        /// <remarks/>
        HV,
    }

    /// <remarks/>
    [Serializable()]
    [XmlType(TypeName = "voc.ContactType", Namespace = "http://www.e-mis.com/emisopen")]
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    public enum vocContactType
    {

        /// <remarks/>
        H,

        /// <remarks/>
        W,

        /// <remarks/>
        M,

        /// <remarks/>
        FX,

        /// <remarks/>
        EM,
    }

    /// <remarks/>
    [Serializable()]
    [XmlType(TypeName = "voc.ContentSpecification", Namespace = "http://www.e-mis.com/emisopen")]
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    public enum vocContentSpecification
    {

        /// <remarks/>
        [XmlEnum("37241000000102")]
        Item37241000000102,

        /// <remarks/>
        [XmlEnum("37231000000106")]
        Item37231000000106,

        /// <remarks/>
        [XmlEnum("25881000000104")]
        Item25881000000104,

        /// <remarks/>
        [XmlEnum("24791000000109")]
        Item24791000000109,
    }

    /// <remarks/>
    [Serializable()]
    [XmlType(TypeName = "voc.DatePart", Namespace = "http://www.e-mis.com/emisopen")]
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    public enum vocDatePart
    {

        /// <remarks/>
        U,

        /// <remarks/>
        Y,

        /// <remarks/>
        YM,

        /// <remarks/>
        YMD,

        /// <remarks/>
        YMDT,
    }

    /// <remarks/>
    [Serializable()]
    [XmlType(TypeName = "voc.DocumentFolderType", Namespace = "http://www.e-mis.com/emisopen")]
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    public enum vocDocumentFolderType
    {

        /// <remarks/>
        EPAT,

        /// <remarks/>
        EORG,

        /// <remarks/>
        EU,

        /// <remarks/>
        PAT,

        /// <remarks/>
        ORG,

        /// <remarks/>
        U,
    }

    /// <remarks/>
    [Serializable()]
    [XmlType(TypeName = "voc.DrugIssueType", Namespace = "http://www.e-mis.com/emisopen")]
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    public enum vocDrugIssueType
    {

        /// <remarks/>
        P,

        /// <remarks/>
        Q,

        /// <remarks/>
        H,

        /// <remarks/>
        O,

        /// <remarks/>
        D,

        /// <remarks/>
        B,

        /// <remarks/>
        S,

        /// <remarks/>
        A,

        /// <remarks/>
        E,

        /// <remarks/>
        OTC,

        /// <remarks/>
        OOOH,

        /// <remarks/>
        OH,
    }
}

using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace OpenHrMessage {
    // The OpenHR001 vocabularies that the message builder writes (values as the schema names them).

    [Serializable()]
    [XmlType(TypeName = "voc.UpdateMode", Namespace = "http://www.e-mis.com/emisopen")]
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    public enum vocUpdateMode
    {
        add,
        none,
    }

    [Serializable()]
    [XmlType(TypeName = "voc.MessageAuthorSystemType", Namespace = "http://www.e-mis.com/emisopen")]
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    public enum vocMessageAuthorSystemType
    {
        EXT,
    }

    [Serializable()]
    [XmlType(TypeName = "voc.DataSet", Namespace = "http://www.e-mis.com/emisopen")]
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    public enum vocDataSet
    {
        FULL,
    }

    [Serializable()]
    [XmlType(TypeName = "voc.Sex", Namespace = "http://www.e-mis.com/emisopen")]
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    public enum vocSex
    {
        M,
        F,
        U,
    }

    [Serializable()]
    [XmlType(TypeName = "voc.PatientIdentifierType", Namespace = "http://www.e-mis.com/emisopen")]
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    public enum vocPatientIdentifierType
    {
        NHS_NUMBER,
        CHI_NUMBER,
    }

    [Serializable()]
    [XmlType(TypeName = "voc.EventType", Namespace = "http://www.e-mis.com/emisopen")]
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    public enum vocEventType
    {
        OBS,
        VAL,
        IMM,
        ALL,
        MED,
        ISS,
    }

    [Serializable()]
    [XmlType(TypeName = "voc.Episodicity", Namespace = "http://www.e-mis.com/emisopen")]
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    public enum vocEpisodicity
    {
        FIRST,
        NEW,
        EVO,
        NONE,
    }

    [Serializable()]
    [XmlType(TypeName = "voc.PrescriptionType", Namespace = "http://www.e-mis.com/emisopen")]
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    public enum vocPrescriptionType
    {
        A,
        R,
    }

    [Serializable()]
    [XmlType(TypeName = "voc.TimeUnit", Namespace = "http://www.e-mis.com/emisopen")]
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    public enum vocTimeUnit
    {
        N,
    }
}

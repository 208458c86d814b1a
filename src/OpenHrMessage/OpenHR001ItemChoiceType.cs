using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace OpenHrMessage {
    /// <remarks/>
    [Serializable()]
    [XmlType(IncludeInSchema = false, Namespace = "http://www.e-mis.com/emisopen")]
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    public enum ItemChoiceType
    {

        /// <remarks/>
        battery,

        /// <remarks/>
        specimen,

        /// <remarks/>
        test,
    }

    /// <remarks/>
    [Serializable()]
    [XmlType(IncludeInSchema = false, Namespace = "http://www.e-mis.com/emisopen")]
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    public enum ItemChoiceType1
    {

        /// <remarks/>
        documentData,

        /// <remarks/>
        reference,
    }
}

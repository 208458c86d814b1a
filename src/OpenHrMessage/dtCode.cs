using System;

namespace OpenHrMessage
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "dt.Code", Namespace = "http://www.e-mis.com/emisopen")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OpenHR001LocationType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(dtCodeQualified))]
    public class dtCode : System.IComparable<dtCode>
    {
        private vocCodeSystem codeSystemField;

        private string displayNameField;

        private string codeField;

        public int CompareTo(dtCode other)
        {
            return other != null ? String.CompareOrdinal(displayName, other.displayName) : 1;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public vocCodeSystem codeSystem
        {
            get
            {
                return this.codeSystemField;
            }
            set
            {
                this.codeSystemField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string displayName
        {
            get
            {
                return this.displayNameField;
            }
            set
            {
                this.displayNameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "token")]
        public string code
        {
            get
            {
                return this.codeField;
            }
            set
            {
                this.codeField = value;
            }
        }
    }

}

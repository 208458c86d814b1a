using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace OpenHrMessage {
    [XmlType(TypeName = "dt.TimeRange", Namespace = "http://www.e-mis.com/emisopen")]
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    public class dtTimeRange
    {

        private System.Object itemField;

        [System.Xml.Serialization.XmlElementAttribute("baseHigh", typeof(dtTimeRangeBaseHigh))]
        [System.Xml.Serialization.XmlElementAttribute("baseLow", typeof(dtTimeRangeBaseLow))]
        public System.Object Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }
    }

    /// <remarks/>
    [XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.e-mis.com/emisopen")]
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    public class dtTimeRangeBaseHigh
    {

        private dtDatePart highField;

        private System.Object itemField;

        /// <remarks/>
        public dtDatePart high
        {
            get
            {
                return this.highField;
            }
            set
            {
                this.highField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("low", typeof(dtDatePart))]
        [System.Xml.Serialization.XmlElementAttribute("width", typeof(dtDuration))]
        public System.Object Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }
    }

    /// <remarks/>
    [XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.e-mis.com/emisopen")]
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    public class dtTimeRangeBaseLow
    {

        private dtDatePart lowField;

        private System.Object itemField;

        /// <remarks/>
        public dtDatePart low
        {
            get
            {
                return this.lowField;
            }
            set
            {
                this.lowField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("high", typeof(dtDatePart))]
        [System.Xml.Serialization.XmlElementAttribute("width", typeof(dtDuration))]
        public System.Object Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }
    }

    /// <remarks/>
    [XmlTypeAttribute(TypeName = "OpenHR001.ContentSpecification", Namespace = "http://www.e-mis.com/emisopen")]
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    public class OpenHR001ContentSpecification
    {

        private vocContentSpecification specificationField;

        private dtTimeRange effectiveTimeField;

        private vocDataSet dataSetField;

        private bool dataSetFieldSpecified;

        /// <remarks/>
        public vocContentSpecification specification
        {
            get
            {
                return this.specificationField;
            }
            set
            {
                this.specificationField = value;
            }
        }

        /// <remarks/>
        public dtTimeRange effectiveTime
        {
            get
            {
                return this.effectiveTimeField;
            }
            set
            {
                this.effectiveTimeField = value;
            }
        }

        /// <remarks/>
        public vocDataSet dataSet
        {
            get
            {
                return this.dataSetField;
            }
            set
            {
                this.dataSetField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool dataSetSpecified
        {
            get
            {
                return this.dataSetFieldSpecified;
            }
            set
            {
                this.dataSetFieldSpecified = value;
            }
        }
    }
}

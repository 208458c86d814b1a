namespace Torvirix.SMD2010.TRR {
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ns.electronichealth.net.au/smd/svc/TransportResponseRetrieval/2010")]
    public enum RemoveErrorCodeType {
        
        unknownResponse,
        
        unknownOrganisation,
        
        hasNotBeenRetrieved,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ns.electronichealth.net.au/smd/svc/TransportResponseRetrieval/2010")]
    public enum RemoveStatusType {
        
        ok,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ns.electronichealth.net.au/smd/xsd/TransportResponse/2010")]
    public enum ResponseClassType {
        
        Success,
        
        Information,
        
        Warning,
        
        Error,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ns.electronichealth.net.au/smd/svc/TransportResponseRetrieval/2010")]
    public enum RetrieveErrorCodeType {
        
        unknownOrganisation,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ns.electronichealth.net.au/wsp/xsd/StandardError/2010")]
    public enum StandardErrorCodeType {
        
        servicePermanentUnavailable,
        
        serviceTemporaryUnavailable,
        
        certificateSkiMissing,
        
        certificateKeyUsage,
        
        invalidCredentials,
        
        notAuthenticated,
        
        notAuthorised,
        
        badParam,
        
        badlyFormedMsg,
        
        badTimestamp,
        
        badSignature,
        
        badEncryption,
        
        badSigEncOrder,
        
        badCertificateTransmitted,
        
        badWsaAction,
        
        badWsaMessageId,
        
        badWsaTo,
        
        badAlgorithmDataEncryption,
        
        badAlgorithmKeyEncryption,
        
        badAlgorithmC14N,
        
        badAlgorithmDigest,
        
        badAlgorithmSignature,
    }


    [System.ServiceModel.ServiceContractAttribute(Namespace="http://ns.electronichealth.net.au/smd/svc/TransportResponseRetrieval/2010", ConfigurationName="Torvirix.SMD2010.TRR.TransportResponseRetrieval")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public interface TransportResponseRetrieval {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ns.electronichealth.net.au/smd/svc/TransportResponseRetrieval/2010/Transpor" +
            "tResponseRetrieval/removeRequest", ReplyAction="http://ns.electronichealth.net.au/smd/svc/TransportResponseRetrieval/2010/Transpor" +
            "tResponseRetrieval/removeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Torvirix.SMD2010.TRR.RemoveErrorType), Action="http://ns.electronichealth.net.au/smd/svc/TransportResponseRetrieval/2010/Transpor" +
            "tResponseRetrieval/remove/Fault/removeError", Name="removeError")]
        [System.ServiceModel.FaultContractAttribute(typeof(Torvirix.SMD2010.TRR.StandardErrorType), Action="http://ns.electronichealth.net.au/smd/svc/TransportResponseRetrieval/2010/Transpor" +
            "tResponseRetrieval/remove/Fault/standardError", Name="standardError", Namespace="http://ns.electronichealth.net.au/wsp/xsd/StandardError/2010")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Torvirix.SMD2010.TRR.removeResponse @remove(Torvirix.SMD2010.TRR.removeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ns.electronichealth.net.au/smd/svc/TransportResponseRetrieval/2010/Transpor" +
            "tResponseRetrieval/retrieveRequest", ReplyAction="http://ns.electronichealth.net.au/smd/svc/TransportResponseRetrieval/2010/Transpor" +
            "tResponseRetrieval/retrieveResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Torvirix.SMD2010.TRR.RetrieveErrorType), Action="http://ns.electronichealth.net.au/smd/svc/TransportResponseRetrieval/2010/Transpor" +
            "tResponseRetrieval/retrieve/Fault/retrieveError", Name="retrieveError")]
        [System.ServiceModel.FaultContractAttribute(typeof(Torvirix.SMD2010.TRR.StandardErrorType), Action="http://ns.electronichealth.net.au/smd/svc/TransportResponseRetrieval/2010/Transpor" +
            "tResponseRetrieval/retrieve/Fault/standardError", Name="standardError", Namespace="http://ns.electronichealth.net.au/wsp/xsd/StandardError/2010")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Torvirix.SMD2010.TRR.retrieveResponse1 retrieve(Torvirix.SMD2010.TRR.retrieveRequest request);
    }
}

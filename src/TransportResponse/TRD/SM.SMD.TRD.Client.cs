namespace Torvirix.SMD2010.TRD {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.w3.org/2001/04/xmlenc#", IncludeInSchema=false)]
    public enum ItemsChoiceType3 {
        
        DataReference,
        
        KeyReference,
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

    [System.ServiceModel.ServiceContractAttribute(Namespace="http://ns.electronichealth.net.au/smd/svc/TransportResponseDelivery/2010", ConfigurationName="Torvirix.SMD2010.TRD.TransportResponseDelivery")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public interface TransportResponseDelivery {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ns.electronichealth.net.au/smd/svc/TransportResponseDelivery/2010/Transport" +
            "ResponseDelivery/deliverRequest", ReplyAction="http://ns.electronichealth.net.au/smd/svc/TransportResponseDelivery/2010/Transport" +
            "ResponseDelivery/deliverResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Torvirix.SMD2010.TRD.DeliverErrorType), Action="http://ns.electronichealth.net.au/smd/svc/TransportResponseDelivery/2010/Transport" +
            "ResponseDelivery/deliver/Fault/deliverError", Name="deliverError")]
        [System.ServiceModel.FaultContractAttribute(typeof(Torvirix.SMD2010.TRD.StandardErrorType), Action="http://ns.electronichealth.net.au/smd/svc/TransportResponseDelivery/2010/Transport" +
            "ResponseDelivery/deliver/Fault/standardError", Name="standardError", Namespace="http://ns.electronichealth.net.au/wsp/xsd/StandardError/2010")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Torvirix.SMD2010.TRD.AgreementMethodType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Torvirix.SMD2010.TRD.SealedSmimeMessageType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Torvirix.SMD2010.TRD.SignedPayloadType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Torvirix.SMD2010.TRD.SignaturePropertiesType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Torvirix.SMD2010.TRD.ManifestType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Torvirix.SMD2010.TRD.StandardErrorType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Torvirix.SMD2010.TRD.MessageType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Torvirix.SMD2010.TRD.InteractionRequestType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Torvirix.SMD2010.TRD.EncryptedType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Torvirix.SMD2010.TRD.SealedMessageType))]
        Torvirix.SMD2010.TRD.deliverResponse1 deliver(Torvirix.SMD2010.TRD.deliverRequest request);
    }
}

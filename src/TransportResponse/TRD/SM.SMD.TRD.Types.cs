namespace Torvirix.SMD2010.TRD {
    // Data contracts named by the TRD service contract; no member of them is used.
    public partial class deliverRequest {
    }
    
    public partial class deliverResponse1 {
    }
    
    public partial class DeliverErrorType {
    }
    
    public partial class StandardErrorType {
    }
    
    public partial class AgreementMethodType {
    }
    
    public partial class SealedSmimeMessageType {
    }
    
    public partial class SignedPayloadType {
    }
    
    public partial class SignaturePropertiesType {
    }
    
    public partial class ManifestType {
    }
    
    public partial class MessageType {
    }
    
    public partial class InteractionRequestType {
    }
    
    public partial class EncryptedType {
    }
    
    public partial class SealedMessageType {
    }
}

namespace Torvirix.SMD2010.TRR {
    // Data contracts named by the TRR service contract; no member of them is used.
    public partial class removeRequest {
    }
    
    public partial class removeResponse {
    }
    
    public partial class retrieveRequest {
    }
    
    public partial class retrieveResponse1 {
    }
    
    public partial class RemoveErrorType {
    }
    
    public partial class RetrieveErrorType {
    }
    
    public partial class StandardErrorType {
    }
}

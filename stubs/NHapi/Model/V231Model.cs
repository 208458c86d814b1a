// Stand-in for NHapi 2.x (NHapi.Model.V231): the HL7 v2.3.1 document notification MDM^T02 and its
// acknowledgement ACK^T02, with the segments and data types SecureMessagingConformance reads. Where v2.3.1
// has the same form as v2.4, the class takes the v2.4 one's.
using System.Collections.Generic;
using NHapi.Base.Model;
using NHapi.Model.V231.Datatype;
using NHapi.Model.V231.Segment;

namespace NHapi.Model.V231.Datatype
{
    public class ST : V24.Datatype.ST { }

    public class ID : V24.Datatype.ID { }

    public class IS : V24.Datatype.IS { }

    public class NM : V24.Datatype.NM { }

    public class SI : V24.Datatype.SI { }

    public class TX : V24.Datatype.TX { }

    public class FT : V24.Datatype.FT { }

    public class DT : V24.Datatype.DT { }

    public class TM : V24.Datatype.TM { }

    public class CE : V24.Datatype.CE { }

    public class CWE : V24.Datatype.CWE { }

    public class CNE : V24.Datatype.CNE { }

    public class TS : V24.Datatype.TS { }

    public class ED : V24.Datatype.ED { }

    public class HD : V24.Datatype.HD { }

    public class EI : V24.Datatype.EI { }
}

namespace NHapi.Model.V231.Segment
{
    public class MSH : AbstractSegment
    {
        public MSH() : base("ST ST HD HD HD HD TS ST CM_MSG ST PT VID NM ST ID ID ID ID CE ID") { }

        public ST MessageControlID => Field<ST>(10);
    }

    public class MSA : AbstractSegment
    {
        public MSA() : base("ID ST ST NM ID CE") { }

        public ST MessageControlID => Field<ST>(2);
    }

    public class TXA : AbstractSegment
    {
        public TXA() : base("SI IS ID TS XCN TS TS TS XCN XCN XCN EI EI ST EI ID ID ID ID ST PPN TN ID") { }

        public EI UniqueDocumentNumber => Field<EI>(12);
    }

    public class OBX : V24.Segment.OBX { }
}

namespace NHapi.Model.V231.Message
{
    public class MDM_T02 : AbstractMessage
    {
        public MDM_T02() : base("MSH EVN PID PV1 TXA OBX*") { }

        public MSH MSH => Get<MSH>("MSH");
        public TXA TXA => Get<TXA>("TXA");
        public IEnumerable<OBX> OBXs => All<OBX>("OBX");
    }

    public class ACK_T02 : AbstractMessage
    {
        public ACK_T02() : base("MSH MSA ERR") { }

        public MSH MSH => Get<MSH>("MSH");
        public MSA MSA => Get<MSA>("MSA");
    }
}

namespace InspireShared.SimsModels
{
    // SIMS tables that the models here navigate to; no member of them is read.
    public class Providers { }
    public class TreatmentRegimenSideEffects { }
    public class TreatmentSystemicStatus { }
    public class TreatmentSystemicStopped { }
    public class ProtocolMedia { }
    public class ProtocolDetailEmailType { }
    public class ProtocolType { }
    public class ProtocolsBySite { }
    public class DxLevel2 { }
    public class MedNames { }
    public class RoleType { }
    public class IdentityUser { }
    public class IdentityUserRole { }
    public class SiteAffilation { }
    public class AppointmentStatus { }
    public class AppointmentStatusReason { }
    public class Comorbidities { }
    public class PatientRace { }
    public class PatientTemplate { }
}

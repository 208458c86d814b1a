/*
 * Usage sources: InspireWeb is 0, MobilePhoneApp is 1.
 */
namespace InspireShared.SimsModels
{ 
    public enum UsageTrackingSource
    {
        InspireWeb,
        MobilePhoneApp
    }
}

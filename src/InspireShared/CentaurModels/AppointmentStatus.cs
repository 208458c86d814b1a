/*
 * Lists appointment states; Booked is 0, so it is the default.
 */
namespace InspireShared.CentaurModels
{ 
    public enum AppointmentStatus
    {
        Booked,
        Cancelled,
        Queued
    }
}

// IAppointment

namespace PatientGateway
{
    /// <summary>
    /// IAppointment - to describe Scheduled Appointment (slot or session) 
    /// </summary>
    public interface IAppointment
    {
        /// <summary>ID of the appointment, must not be an empty string or a null reference</summary>
        string Id { get; }

        /// <summary>start time, must not be an empty string or a null reference</summary>
        FlexibleDate AppointmentTime { get; }

        /// <summary>Patient model object</summary>
        IPatient Patient { get; }

        /// <summary>Length of appointment in minutes</summary>
        int DurationMinutes { get; }

        /// <summary>Text - a short note regarding the appointment.</summary>
        /// <remarks>Text cannot contain personal information </remarks>
        string Text { get; }
    }
}

using PatientGateway;

namespace TorsaVo
{
    /// <summary>
    /// Maps from a service reference appointment to an IAppointment
    /// </summary>
    public class MigAppointment : IAppointment
    {
        #region Implementation of IAppointment

        public string Id { get; private set; }
        public FlexibleDate AppointmentTime { get; private set; }
        public IPatient Patient { get; private set; }
        public int DurationMinutes { get; private set; }
        public string Text { get; private set; }
        #endregion

        public MigAppointment()
        {

        }

        public MigAppointment(ServiceReference.Appointment appointment)
            : this()
        {
            if (appointment == null)
                return;

            Id = appointment.id ?? string.Empty;
            AppointmentTime = FlexibleDate.Create(appointment.dateTime);
            Patient = new MigPatient(appointment.patient);
            Text = appointment.bookingComment ?? string.Empty;
            DurationMinutes = appointment.expectedDuration;

            if (DurationMinutes == 0)
                DurationMinutes = appointment.defaultDuration;
        }
    }
}

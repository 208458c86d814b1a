/*
 * Holds an appointment with required service type, table, start date and patient ID. PatientId is
 * an int and Status defaults to Booked (0), so neither is ever null. Type is protected, so only
 * subclasses can reach it.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace InspireShared.CentaurModels
{
    public class CentaurAppointment
    {
        public string Id { get; set; }

        [Required]
        public string ServiceTypeId { get; set; }

        [Required]
        public string ServiceTypeTable { get; set; }

        public string ServiceTypeTitle { get; set; }

        [Required]
        public DateTimeOffset StartDate { get; set; }

        public string Location { get; set; }

        public string Notes { get; set; }

        [Required]
        public int PatientId { get; set; }

        protected string Type { get; set; }

        public AppointmentStatus Status { get; set; }
    }
}

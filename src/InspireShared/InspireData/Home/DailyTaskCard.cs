/*
 * Carries one task card for a case, keyed by case, item and set IDs. It holds a card name and
 * type, completion and remind-later flags, and optional dates for the next test, a lab test and an
 * appointment.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace InspireData.Home
{
    public class DailyTaskCard
    {
        /// <summary>
        /// A new card starts neither completed nor put off, and callers change these flags later.
        /// </summary>
        public DailyTaskCard()
        {
            IsCompleted = false;
            RemindMeLater = false;
        }

        [Required]
        public int CaseId { get; set; }

        [Required]
        public int MhapItemsId { get; set; }

        public int SetsId { get; set; }

        [Required]
        public string CardName { get; set; }

        public DailyTaskCardType CardType { get; set; }

        public bool IsCompleted { get; set; }

        public bool RemindMeLater { get; set; }

        public DateTime? NextTestDueDate { get; set; }

        public DateTime LastModifiedDate { get; set; }

        public DateTime? LabTestDate { get; set; }

        /// <summary>
        /// The appointment time and AppointmentId are nullable, so a card can exist with no
        /// appointment at all.
        /// </summary>
        public DateTime? AppointmentDateTime { get; set; }

        public int? AppointmentId { get; set; }
    }
}

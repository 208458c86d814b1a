/*
 * Holds an observation with a required type, date and case ID, and string value, range and advice
 * fields. Date and CaseId are value types, so Required always passes for them.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Hl7.Fhir.Model;

namespace InspireShared.CentaurModels
{
    public class CentaurObservation: ICloneable
    {
        public string Id { get; set; }
        [Required]
        public string Type { get; set; }

        [Required]
        public DateTime Date { get; set; }
        public string Value { get; set; }
        public string Value2 { get; set; }
        public string Interpretation { get; set; }
        public string Advice { get; set; }
        public string UnitOfMeasure { get; set; }
        public string MinRange { get; set; }
        public string MaxRange { get; set; }
        [Required]
        public int CaseId { get; set; }
        public string MhapItemsId { get; set; }
        public bool isDue { get; set; }
        public DateTime? NextTestDueDate { get; set; }

        /// <summary>
        /// MemberwiseClone makes a shallow copy. Every field here is a string or a value type, so
        /// the copy shares no mutable state with the original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}

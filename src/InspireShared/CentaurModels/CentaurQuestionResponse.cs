/*
 * Holds one answered question under a required case and parent. Status defaults to Completed in
 * the constructor. Answers is not created, so it stays null until assigned, and Date is nullable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Hl7.Fhir.Model;

namespace InspireShared.CentaurModels
{
    public class CentaurQuestionResponse
    {
        public CentaurQuestionResponse()
        {
            Status = QuestionnaireResponse.QuestionnaireResponseStatus.Completed;
        }

        [Required]
        public string CaseId { get; set; }
        [Required]
        public string ParentId { get; set; }
        [Required]
        public string Question { get; set; }
        /// <summary>
        /// Answers is null, not empty, until a list is assigned.
        /// </summary>
        public List<string> Answers { get; set; }
        public QuestionnaireResponse.QuestionnaireResponseStatus Status { get; set; }
        public DateTime? Date { get; set; }
        public String Id { get; set; }
    }
}

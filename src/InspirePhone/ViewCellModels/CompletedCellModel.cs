/*
 * Holds the display data of a completed card: icon, colour, body text and completion date.
 */
using InspirePhone.Models;
using System;

namespace InspirePhone.ViewCellModels
{
    public class CompletedCellModel : ObservableObject
    {
        public string IconText { get; set; }
        public string IconColor { get; set; }
        public string Body { get; set; }
        public DateTime DateCompleted { get; set; }
    }
}

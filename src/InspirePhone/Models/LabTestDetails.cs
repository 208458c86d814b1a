/*
 * Holds only the title passed to its constructor for a lab test view.
 */
using InspireShared;

namespace InspirePhone.Models
{
    public class LabTestDetails
    {
        public string Title { get; set; }

        public LabTestDetails(string title)
        {
            Title = title;
        }
    }
}

/*
 * One row of a result history list: the value, its date and a background colour, all strings set
 * once by the constructor.
 */
namespace InspirePhone.Models
{
    public class TestResultsHistory
    {
        public string ResultValue{ get; set; }
        public string ResultDate { get; set; }
        public string ItemBackgroundColor { get; set; }

        public TestResultsHistory(string resultValue, string resultDate, string itemBackgroundColor)
        {
            ResultValue = resultValue;
            ResultDate = resultDate;
            ItemBackgroundColor = itemBackgroundColor;
        }
    }
}

using Xamarin.Forms;
using System.Runtime.CompilerServices;

namespace InspirePhone.Models
{
    /// <summary>
    /// The properties raise no change events, so values set after construction will not update
    /// bindings.
    /// </summary>
    public class CentaurConditions : ObservableObject
    {
        public CentaurConditions()
        {
        }

        public CentaurConditions(string moodType, string text, string conditionId)
        {
            MoodType = moodType;
            Text = text;
            ConditionId = conditionId;
        }

        public string MoodType { get; set; }
        public string Text { get; set; }
        public string ConditionId { get; set; }


    }
}

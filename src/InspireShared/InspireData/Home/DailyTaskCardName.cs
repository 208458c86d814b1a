/*
 * Names home card slots; DailyTaskCard5 is 0, so it is the default.
 */
namespace InspireData.Home
{
    public enum DailyTaskCardName
    {
        DailyTaskCard5 = 0,
        DailyTaskCard1 = 1,
        DailyTaskCard2 = 2,
        DailyTaskCard3 = 3,
        DailyTaskCard4 = 4,
        SetHeader = 5,
        MoodSlider = 6
    }
}

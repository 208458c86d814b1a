/*
 * Kinds of home card; SmallStepReminder is 0, the rest follow 1–5.
 */
namespace InspireData.Home
{
    public enum DailyTaskCardType
    {
        SmallStepReminder=0,
        Schedule,
        PendingResult,
        MoodSlider,
        ChallengeTip,
        Alert
    }
}

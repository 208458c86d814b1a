namespace InspireData.Home
{
    public enum DailyTaskCardType
    {
        SmallStep=0,
        ScheduleAppointment,
        EnterResults,
        Slider,
        ChallengeTip
    }
}

namespace InspireShared
{
    public static class Utils
    {
    }
}

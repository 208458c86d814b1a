namespace InspirePhone.ViewModels
{
    public enum ErrorType
    {
        Login,
        Custom,
        Generic
    }
}

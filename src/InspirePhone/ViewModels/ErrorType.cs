/*
 * Error categories passed to IErrorHandler; LoginError is zero, so it is the default.
 */
namespace InspirePhone.ViewModels
{
    public enum ErrorType
    {
        LoginError,
        CustomMessage,
        Generic
    }
}

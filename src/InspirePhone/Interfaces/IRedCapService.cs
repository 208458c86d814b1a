namespace InspirePhone.Interfaces
{
    public interface IRedCapService
    {
    }
}

/*
 * Gives table record types a shared integer ID that can be read and set.
 */
namespace InspirePhone.Interfaces
{
    public interface ISQLiteTable
    {
        int ID { get; set; }
    }
}

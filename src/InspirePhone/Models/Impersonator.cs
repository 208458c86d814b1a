/*
 * SQLite row with a generated ID and a Name column declared with MaxLength(10).
 */
using InspirePhone.Interfaces;
using SQLite;

namespace InspirePhone.Models
{
    public class Impersonator: ISQLiteTable
    {
        [AutoIncrement, PrimaryKey]
        public int ID { get; set; }
        [MaxLength(10)]
        public string Name { get; set; }
    }
}

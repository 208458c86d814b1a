/*
 * SQLite row that pairs an appointment Title and TitleAppend with a TableName and a TableId, under
 * its own generated ID.
 */
using InspirePhone.Interfaces;
using SQLite;

namespace InspirePhone.Models
{
    public class AppointmentType: ISQLiteTable
    {
        public AppointmentType()
        {
        }

        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        public int TableId { get; set; }
        public string Title { get; set; }
        public string TitleAppend { get; set; }
        public string TableName { get; set; }
    }
}

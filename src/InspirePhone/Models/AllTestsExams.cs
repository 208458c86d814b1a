/*
 * Plain SQLite row for one test or exam entry, built on ISQLiteTable. Apart from the key, every
 * column is a string. Any parsing of goal, frequency, filters or the expression text happens in
 * whatever code reads the row.
 */
using InspirePhone.Interfaces;
using Newtonsoft.Json;
using SQLite;

namespace InspirePhone.Models
{
    public class AllTestsExams : ISQLiteTable
    {
        public AllTestsExams() {
        }

        /// <summary>
        /// SQLite generates ID when the row is inserted, so new objects need no ID of their own.
        /// </summary>
        [AutoIncrement, PrimaryKey]
        public int ID { get; set; }
        public string TestExamName { get; set; }
        public string NavTo { get; set; }
        public string Goal { get; set; }
        public string UnitOfMeasure { get; set; }
        public string RegExpression { get; set; }
        public string LOINC { get; set; }
        public string Message { get; set; }
        public string Frequency { get; set; }
        public string HomeScreen { get; set; }
        public string MhapCardType { get; set; }
        public string MhapHeader { get; set; }
        public string MhapSubHeader { get; set; }
        public string MhapFilters { get; set; }
        public string FollowUpOnResult { get; set; }
        public string ErrorMessage { get; set; }
    }
}

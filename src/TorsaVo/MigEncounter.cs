/*
 * Represents an encounter entry, built either from a result entity read back from the record or
 * from a consultation type name. The name path strips spaces and punctuation from the type and
 * looks it up in ConsultationTypes.csv. When nothing matches, it falls back to "Other" with a
 * fixed read code. A supplied start time can also move the entry's event date to that day.
 */
using System;
using System.Xml.Serialization;
using TorsaVo.ServiceReference;
using OpenHrMessage;
using PatientGateway;

namespace TorsaVo
{
    public class MigEncounter : MigCodedEntry, IEncounter
    {
        public const string ExpectedTag = "Encounter";

        public string EncounterType { get; private set; }

        public FlexibleDate StartTime { get; private set; }

        public FlexibleDate EndTime { get; private set; }

        private MigEncounter(ReadCodedItem readCode, string encounterType, DateTime startTime, DateTime endTime)
            : base(ExpectedTag, readCode)
        {
            // MinValue means no start time, so the event date from the base constructor is kept.
            // Otherwise, if the day differs, the event date becomes the start time's date at day
            // precision: a 14:30 start on the 3rd replaces a base date of the 2nd.
            if (startTime != DateTime.MinValue)
                if (EventDate.Value.Date != startTime.Date)
                    EventDate = FlexibleDate.Create(startTime.Date, DatePrecision.Day); // override date to be used with start time

            EncounterType = encounterType;
            StartTime = FlexibleDate.Create(startTime);
            EndTime = FlexibleDate.Create(endTime);
        }

        private MigEncounter(resultsEntity entity)
            : base(entity)
        {
            Group = DisplayGroup.Encounters;
            EncounterType = GetStringAttribute(entity, "category");
            StartTime = FlexibleDate.Create(GetDateTimeAttribute(entity, "start_time"));
            EndTime = FlexibleDate.Create(GetDateTimeAttribute(entity, "end_time"));
        }

        public static MigEncounter Create(resultsEntity entity)
        {
            return new MigEncounter(entity);
        }

        public static MigEncounter Create(string encounterType)
        {
            return Create(encounterType, DateTime.MinValue, DateTime.MinValue);
        }

        public static MigEncounter Create(string encounterType, DateTime startTime, DateTime endTime)
        {
            // A null or empty type becomes "Other" before the lookup, so RemoveUnwantedCharacters
            // never receives null.
            if (string.IsNullOrEmpty(encounterType))
                encounterType = "Other";

            var expectedTypeMatcher = RemoveUnwantedCharacters(encounterType);
            var readCode = LookupItemInReadCodeMap("ConsultationTypes.csv", expectedTypeMatcher);
            if (readCode == null)
            {
                encounterType = "Other";
                readCode = ReadCodedItem.Create("9b0b.", "Other");
            }
            return new MigEncounter(readCode, encounterType, startTime, endTime);
        }

        private static string RemoveUnwantedCharacters(string data)
        {
            // Case is left unchanged, so "Telephone - Out of hours" becomes "TelephoneOutofhours".
            return data.Replace(" ", string.Empty)
                .Replace(",", string.Empty)
                .Replace("'", string.Empty)
                .Replace("\"", string.Empty)
                .Replace("-", string.Empty)
                .Replace("\\", string.Empty)
                .Replace("/", string.Empty);
        }

        public static bool IsEncounter(IEntry entry)
        {
            return entry is MigEncounter;
        }
    }
}

/*
 * Represents a generic journal measurement, a numeric value with a unit. It is either read from a
 * result entity into the journal view group or created in code with the Journal tag.
 */
using TorsaVo.ServiceReference;
using PatientGateway;

namespace TorsaVo
{
    public class MigJournalEntry : Measurement, IJournalEntry
    {
        public const string ExpectedTag = "Journal";

        public MigJournalEntry(ReadCodedItem readCode, double value, string measure)
            : base(ExpectedTag, readCode, value, measure)
        {
        }

        public MigJournalEntry(resultsEntity entity)
            : base(entity)
        {
            Group = DisplayGroup.JournalView;
        }

        public static MigJournalEntry Create(resultsEntity entity)
        {
            return new MigJournalEntry(entity);
        }

        public static MigJournalEntry Create(ReadCodedItem readCode, double value, string measure)
        {
            var journalEntry = new MigJournalEntry(readCode, value, measure);
            // Passes false to Validate, whereas the other created entries in these files pass
            // true.
            journalEntry.Validate(false);
            return journalEntry;
        }

        public static bool IsJournalEntry(IEntry entry)
        {
            return entry is MigJournalEntry;
        }
    }
}

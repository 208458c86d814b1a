/*
 * Represents an immunisation entry, read from a result entity's attributes or created in code from
 * a type name or a read code. Both code paths go through ImmunisationTypes.csv: a name and stage
 * look up the read code, while a read code looks up the name and can overwrite the stage from the
 * same row. Created entries are validated at once. The type-name check is turned off only for
 * entries created from a read code.
 */
using System;
using TorsaVo.ServiceReference;
using PatientGateway;

namespace TorsaVo
{
    public class MigImmunisation : Observation, IImmunisation
    {
        public const string ExpectedTag = "Journal:Procedures/Immunisation";

        /// <summary>
        /// False only for entries created from a read code. There the CSV may give no type name,
        /// and this lets those entries pass validation with a null Immunisation.
        /// </summary>
        private readonly bool _checkImmsCode;

        public override OpenHrHeading OpenHrHeading
        {
            get { return OpenHrHeading.Intervention; }
        }

        public string Immunisation { get; private set; }

        public string Stage { get; private set; }

        public string Status { get; set; }

        public string Method { get; set; }

        public string Site { get; set; }

        public string Reason { get; set; }

        public string Source { get; set; }

        public string Batch { get; private set; }

        protected MigImmunisation(ReadCodedItem readCode, string immunisation, string stage, string batch, 
            bool checkImmsCode = true)
            : base(ExpectedTag, readCode)
        {
            Immunisation = immunisation;
            Stage = stage;
            Batch = batch;
            _checkImmsCode = checkImmsCode;
        }

        protected MigImmunisation(resultsEntity entity)
            : base(entity)
        {
            Group = DisplayGroup.Procedures;
            Immunisation = GetStringAttribute(entity, "immstype");
            Stage = GetStringAttribute(entity, "stage");
            Status = GetStringAttribute(entity, "status");
            Method = GetStringAttribute(entity, "method");
            Site = GetStringAttribute(entity, "site");
            Reason = GetStringAttribute(entity, "reason");
            Source = GetStringAttribute(entity, "source");
            Batch = GetStringAttribute(entity, "batch");
            _checkImmsCode = true;
        }

        public static MigImmunisation Create(resultsEntity entity)
        {
            return new MigImmunisation(entity);
        }

        public static MigImmunisation Create(string immunisation, string stage, string batch)
        {
            // An empty stage defaults to "0", so the lookup key always contains a stage.
            if (string.IsNullOrEmpty(stage))
                stage = "0";

            var migImms = new MigImmunisation(MappedReadCode(immunisation, stage), immunisation, stage, batch);
            migImms.Validate(true);
            return migImms;
        }

        public static MigImmunisation Create(ReadCodedItem readCode, string stage, string batch)
        {
            if (string.IsNullOrEmpty(stage))
                stage = "0";

            // The second field of the matching row may replace the stage here.
            var immunisation = ImmunisationFromReadCode(readCode.FullCode, ref stage);
            
            var migImms = new MigImmunisation(readCode, immunisation, stage, batch, false);
            migImms.Validate(true);
            return migImms;
        }

        private static string ImmunisationFromReadCode(string readCode, ref string stage)
        {
            // The code is wrapped in commas so it is searched as a whole field. The returned text
            // is split on commas: the first field gives the name, and the second, when present,
            // gives the stage.
            var immunisation = LookupStringInReadCodeMap("ImmunisationTypes.csv", string.Format(",{0},", readCode));
            if (string.IsNullOrEmpty(immunisation))
                return null;

            var data = immunisation.Split(',');
            if (data.Length > 1)
                stage = data[1];

            return data[0];
        }

        private static ReadCodedItem MappedReadCode(string immunisation, string stage)
        {
            // The key is the name, stage and a trailing comma in upper case, so "Flu" with stage
            // "1" gives "FLU,1,".
            var codeMatcher = string.Format("{0},{1},", immunisation, stage).ToUpperInvariant();
            return LookupItemInReadCodeMap("ImmunisationTypes.csv", codeMatcher);
        }

        public static bool IsImmunisation(IEntry entry)
        {
            return entry is MigImmunisation;
        }

        protected override void ValidateValues()
        {
            base.ValidateValues();

            if (_checkImmsCode)
            {
                if (string.IsNullOrEmpty(Immunisation))
                    throw new ArgumentException("Immunisation type must be provided");
            }

            // A null batch is allowed; 30 characters pass and 31 throw.
            if ((Batch != null) &&
                (Batch.Length > 30))
                throw new ArgumentException("Immunisation batch number  must be less than 30 chars");
        }
    }
}

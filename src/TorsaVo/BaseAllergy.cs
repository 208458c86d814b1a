namespace TorsaVo
{
    #region

    using System;
    using TorsaVo.ServiceReference;
    using PatientGateway;

    #endregion

    /// <summary>
    /// Various MIG allergy classes extend from this base class
    /// </summary>
    public abstract class BaseAllergy : Observation, IAllergy
    {
        public override OpenHrHeading OpenHrHeading { get { return OpenHrHeading.Diagnosis; } }
        public AllergyReaction Reaction { get; private set; }
        public AllergySeverity Severity { get; private set; }
        public AllergyCertainty Certainty { get; private set; }
        public ReadCodedItem ReactionReadCode { get; set; }

        protected BaseAllergy(string tag, ReadCodedItem readCode, AllergyArgs allergyArgs)
            : base(tag, readCode)
        {
            this.Reaction = allergyArgs.Reaction;
            this.Severity = allergyArgs.Severity;
            this.Certainty = allergyArgs.Certainty;
        }

        protected BaseAllergy(resultsEntity entity) : base(entity)
        {
            this.Group = DisplayGroup.Allergies;
            this.Reaction = GetReaction(MigEntry.GetStringAttribute(entity, "reaction"));
            this.Severity = GetSeverity(MigEntry.GetStringAttribute(entity, "severity"));
            this.Certainty = GetCertainty(MigEntry.GetStringAttribute(entity, "certainty"));
            string readCodeStr = MigEntry.GetStringAttribute(entity, "read_code2");
            string description = MigEntry.GetStringAttribute(entity, "read_term2");
            this.ReactionReadCode = ReadCodedItem.Create(readCodeStr, description);
        }

        private static AllergyReaction GetReaction(string value)
        {
            value = value.ToUpperInvariant();
            if (value.StartsWith("ALLERGY"))
                return AllergyReaction.Allergy;
            if (value.StartsWith("ADVERSE"))
                return AllergyReaction.AdverseEffect;
            return value.StartsWith("INTOLERANCE") ? AllergyReaction.Intolerance : AllergyReaction.Undefined;
        }

        private static AllergySeverity GetSeverity(string value)
        {
            value = value.ToUpperInvariant();
            if (value.StartsWith("MINIMAL"))
                return AllergySeverity.Minimal;
            if (value.StartsWith("MILD"))
                return AllergySeverity.Mild;
            if (value.StartsWith("MODERATE"))
                return AllergySeverity.Moderate;
            if (value.StartsWith("SEVERE"))
                return AllergySeverity.Severe;
            if (value.StartsWith("VERY"))
                return AllergySeverity.VerySevere;
            return value.StartsWith("POTENTIALLY") ? AllergySeverity.PotentiallyFatal : AllergySeverity.Undefined;
        }

        private static AllergyCertainty GetCertainty(string value)
        {
            value = value.ToUpperInvariant();
            if (value.StartsWith("TENTATIVE"))
                return AllergyCertainty.Tentative;
            if (value.StartsWith("UNLIKELY"))
                return AllergyCertainty.Unlikely;
            if (value.StartsWith("POSSIBLE"))
                return AllergyCertainty.Possible;
            if (value.StartsWith("LIKELY"))
                return AllergyCertainty.Likely;
            if (value.StartsWith("CERTAIN"))
                return AllergyCertainty.Certain;
            return value.StartsWith("ABSOLUTE") ? AllergyCertainty.Absolute : AllergyCertainty.Undefined;
        }

        protected override void ValidateValues()
        {
            base.ValidateValues();

            if (this.Reaction == AllergyReaction.Undefined)
                throw new ArgumentException("Allergy reaction must be provided");

            if (this.Severity == AllergySeverity.Undefined)
                throw new ArgumentException("Allergy severity must be provided");

            if (this.Certainty == AllergyCertainty.Undefined)
                throw new ArgumentException("Allergy certainty must be provided");
        }
    }
}

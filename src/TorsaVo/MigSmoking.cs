namespace TorsaVo
{
    #region

    using System;
    using System.Collections.Generic;
    using PatientGateway;

    #endregion

    /// <summary>
    /// Journal:Lifestyle/Smoking
    /// </summary>
    public class MigSmoking : Observation, ISmoking
    {
        public const string ExpectedTag = "Journal:Lifestyle/Smoking";

        public override OpenHrHeading OpenHrHeading => OpenHrHeading.Examination;

        public SmokingStatus Status { get; private set; }
        public SmokingType Smokes { get; private set; }
        public int Amount { get; private set; }
        public string PassiveReason { get; private set; }
        public FlexibleDate Started { get; set; }
        public FlexibleDate Stopped { get; set; }

        protected MigSmoking(ReadCodedItem readCode, SmokingStatus status, SmokingType smokes, int amount)
            : base(ExpectedTag, readCode)
        {
            this.Status = status;
            this.Smokes = smokes;
            this.Amount = amount;
        }

        internal MigSmoking(resultsEntity entity, SmokingType smokes, int amount) : base(entity)
        {
            this.Group = DisplayGroup.Lifestyle;
            this.Status = GetSmokingStatus(entity);
            this.Smokes = smokes;
            this.Amount = amount;
            this.PassiveReason = MigEntry.GetStringAttribute(entity, "passive");
            this.Started = MigEntry.GetFlexibleDateAttribute(entity, "startsmoke");
            this.Stopped = MigEntry.GetFlexibleDateAttribute(entity, "stopsmoke");
        }

        private static SmokingStatus GetSmokingStatus(resultsEntity entity)
        {
            string status = MigEntry.GetStringAttribute(entity, "smoker").ToUpperInvariant();
            if (status.StartsWith("CURRENT"))
                return SmokingStatus.Smoker;
            if (status.StartsWith("NEVER"))
                return SmokingStatus.NeverSmoked;
            return status.StartsWith("EX") ? SmokingStatus.ExSmoker : SmokingStatus.Undefined;
        }

        public static MigSmoking Create(ReadCodedItem readCode, SmokingStatus status, SmokingType smokes, int amount)
        {
            var smoking = new MigSmoking(readCode, status, smokes, amount);
            smoking.Validate(true);
            return smoking;
        }

        public static bool IsSmoking(IEntry entry)
        {
            return entry is MigSmoking;
        }

        protected override void ValidateValues()
        {
            base.ValidateValues();

            if (this.Status == SmokingStatus.Undefined)
                throw new ArgumentException("Smoking status must be provided");

            if (this.Amount < 0 || this.Amount > 999)
                throw new ArgumentException("Invalid smoking amount (max 999)");
        }

        protected override bool IsValidReadCode()
        {
            return ReadCodeInGroup("137");
        }
    }

    /// <summary>
    /// One smoking entity holds an amount for each kind of tobacco: one entry per kind smoked,
    /// or a single entry with the status alone
    /// </summary>
    public class MigSmokingItems : List<MigSmoking>
    {
        public MigSmokingItems(resultsEntity entity)
        {
            AddSmoked(entity, SmokingType.Cigarette, "cigarettes");
            AddSmoked(entity, SmokingType.Cigar, "cigars");
            AddSmoked(entity, SmokingType.Tobacco, "tobacco");
            if (Count == 0)
                Add(new MigSmoking(entity, SmokingType.Undefined, 0));
        }

        private void AddSmoked(resultsEntity entity, SmokingType smokes, string attr)
        {
            var amount = MigEntry.GetIntegerAttribute(entity, attr);
            if (amount > 0)
                Add(new MigSmoking(entity, smokes, amount));
        }
    }
}

namespace TorsaVo
{
    #region

    using System;
    using TorsaVo.ServiceReference;
    using PatientGateway;

    #endregion

    /// <summary>
    /// Journal:Lifestyle/Alcohol
    /// </summary>
    public class MigAlcohol : Observation, IAlcohol
    {
        public const string ExpectedTag = "Journal:Lifestyle/Alcohol";

        public override OpenHrHeading OpenHrHeading => OpenHrHeading.Examination;

        public AlcoholStatus Status { get; private set; }
        public int AlcoholUnits { get; private set; }
        public FlexibleDate Started { get; set; }
        public FlexibleDate Stopped { get; set; }

        protected MigAlcohol(ReadCodedItem readCode, AlcoholStatus status, int alcoholUnits)
            : base(ExpectedTag, readCode ?? ReadCodeFromStatus(status))
        {
            this.Status = status;
            this.AlcoholUnits = alcoholUnits;

            if (this.Status == AlcoholStatus.Undefined)
                this.Status = this.StatusFromReadCode();
        }

        protected MigAlcohol(resultsEntity entity) : base(entity)
        {
            this.Group = DisplayGroup.JournalView;
            this.Status = GetAlcoholStatus(entity);
            this.AlcoholUnits = MigEntry.GetIntegerAttribute(entity, "units");
            this.Started = MigEntry.GetFlexibleDateAttribute(entity, "startdrink");
            this.Stopped = MigEntry.GetFlexibleDateAttribute(entity, "stopdrink");
        }


        private static AlcoholStatus GetAlcoholStatus(resultsEntity entity)
        {
            string status = MigEntry.GetStringAttribute(entity, "drinker").ToUpperInvariant();
            if (status.StartsWith("CURRENT"))
                return AlcoholStatus.Drinker;
            if (status.StartsWith("LIFE"))
                return AlcoholStatus.TeeTotaller;
            return status.StartsWith("EX") ? AlcoholStatus.ExDrinker : AlcoholStatus.Undefined;
        }


        public static MigAlcohol Create(resultsEntity entity)
        {
            return new MigAlcohol(entity);
        }

        public static MigAlcohol Create(ReadCodedItem readCode, AlcoholStatus status, int alcoholUnits)
        {
            var alcohol = new MigAlcohol(readCode, status, alcoholUnits);
            alcohol.Validate(true);
            return alcohol;
        }

        public static bool IsAlcohol(IEntry entry)
        {
            return entry is MigAlcohol;
        }


        private AlcoholStatus StatusFromReadCode()
        {
            if (this.ReadCode == null)
                return AlcoholStatus.Undefined;

            if (this.ReadCode.Code.StartsWith("1361"))
                return AlcoholStatus.TeeTotaller;
            return this.ReadCode.Code.StartsWith("1367") ? AlcoholStatus.ExDrinker : AlcoholStatus.Drinker;
        }

        private static ReadCodedItem ReadCodeFromStatus(AlcoholStatus status)
        {
            switch (status)
            {
                case AlcoholStatus.Drinker:
                    return ReadCodedItem.Create("136..00", "Alcohol consumption");
                case AlcoholStatus.ExDrinker:
                    return ReadCodedItem.Create("1367.00", "Stopped drinking alcohol");
                case AlcoholStatus.TeeTotaller:
                    return ReadCodedItem.Create("1361.00", "Teetotaller");
                default:
                    return null;
            }
        }

        protected override void ValidateValues()
        {
            base.ValidateValues();

            if (this.Status == AlcoholStatus.Undefined)
                throw new ArgumentException("Alcohol status must be provided");

            if (this.AlcoholUnits < 0 || this.AlcoholUnits > 999)
                throw new ArgumentException("Invalid alcohol units (max 999)");
        }

        protected override bool IsValidReadCode()
        {
            return ReadCodeInGroup("136");
        }
    }
}

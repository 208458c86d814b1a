namespace TorsaVo
{
    #region

    using System;
    using TorsaVo.ServiceReference;
    using PatientGateway;

    #endregion

    /// <summary>
    /// Journal:Examinations/Blood Pressure
    /// </summary>
    public class MigBloodPressure : Observation, IBloodPressure
    {
        public const string ExpectedTag = "Journal:Examinations/Blood Pressure";

        public override OpenHrHeading OpenHrHeading => OpenHrHeading.Examination;
        public int Systolic { get; private set; }
        public int Diastolic { get; private set; }
        public Position Position { get; set; }
        public Laterality Laterality { get; set; }

        protected MigBloodPressure(ReadCodedItem readCode, int systolic, int diastolic) : base(ExpectedTag, readCode)
        {
            this.Systolic = systolic;
            this.Diastolic = diastolic;
        }

        protected MigBloodPressure(resultsEntity entity) : base(entity)
        {
            this.Group = DisplayGroup.Examinations;
            this.Systolic = MigEntry.GetIntegerAttribute(entity, "systolic");
            this.Diastolic = MigEntry.GetIntegerAttribute(entity, "diastolic");
            string position = MigEntry.GetStringAttribute(entity, "position");
            if (string.IsNullOrEmpty(position))
                position = MigEntry.GetStringAttribute(entity, "posture");

            this.Position = GetPosition(position.ToUpperInvariant());
            this.Laterality = GetLaterality(MigEntry.GetStringAttribute(entity, "laterality").ToUpperInvariant());
        }
        
        public static MigBloodPressure Create(resultsEntity entity)
        {
            return new MigBloodPressure(entity);
        }

        public static MigBloodPressure Create(ReadCodedItem readCode, int systolic, int diastolic)
        {
            var bloodPressure = new MigBloodPressure(readCode, systolic, diastolic);
            bloodPressure.Validate(true);
            return bloodPressure;
        }

        public static bool IsBloodPressure(IEntry entry)
        {
            return entry is MigBloodPressure;
        }

        protected override void ValidateValues()
        {
            base.ValidateValues();

            if (this.Systolic < 1 || this.Systolic > 999 || this.Diastolic < 1 || this.Diastolic > 999)
                throw new ArgumentException("BP values value must be between 1 and 999");

            if (this.Systolic < this.Diastolic)
                throw new ArgumentException("BP reading - diastolic must not be greater than systolic");
        }


        protected override bool IsValidReadCode()
        {
            return ReadCodeInGroup("662L") || ReadCodeInSubset("246", ".12345679ABCDEFGHIJNOPQRSTUVWXYZabcdef");
        }

        private static Position GetPosition(string position)
        {
            if (position == string.Empty)
                return Position.Undefined;
            if (position.StartsWith("SIT"))
                return Position.Sitting;
            if (position.StartsWith("LYING"))
                return Position.Lying;
            return position.StartsWith("STAND") ? Position.Standing : Position.Other;
        }

        private static Laterality GetLaterality(string laterality)
        {
            if (laterality == string.Empty)
                return Laterality.Undefined;
            if (laterality.StartsWith("LEFT"))
                return Laterality.Left;
            if (laterality.StartsWith("RIGHT"))
                return Laterality.Right;
            if (laterality.StartsWith("MIDLINE"))
                return Laterality.Midline;
            if (laterality.StartsWith("BILATERAL"))
                return Laterality.Bilateral;
            return laterality.StartsWith("INDETERMINATE") ? Laterality.Indeterminate : Laterality.Other;
        }
    }
}

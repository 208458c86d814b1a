using System;
using PatientGateway;

namespace TorsaVo
{
    public class MigWeight : Observation, IWeight
    {
        public const string ExpectedTag = "Journal:Examinations/Weight";

        public override OpenHrHeading OpenHrHeading
        {
            get { return OpenHrHeading.Examination; }
        }

        public double Weight { get; private set; }

        public double BodyMassIndex { get; private set; }

        protected MigWeight(ReadCodedItem readCode, double weightInKg)
            : base(ExpectedTag, readCode)
        {
            Weight = weightInKg;
        }

        protected MigWeight(resultsEntity entity)
            : base(entity)
        {
            Group = DisplayGroup.Examinations;
            Weight = GetFloatingPointAttribute(entity, "weightkg");
            BodyMassIndex = GetFloatingPointAttribute(entity, "bmi");
        }

        public static MigWeight Create(resultsEntity entity)
        {
            return new MigWeight(entity);
        }

        public static MigWeight Create(ReadCodedItem readCode, double weightInKg)
        {
            var weight = new MigWeight(readCode, weightInKg);
            weight.Validate(true);
            return weight;
        }

        public static bool IsWeight(IEntry entry)
        {
            return entry is MigWeight;
        }

        protected override void ValidateValues()
        {
            base.ValidateValues();

            if (Weight < 0.001 || Weight > 999.999)
                throw new ArgumentException("Weight must be between 0 and 1000 kg");
        }

        protected override bool IsValidReadCode()
        {
            return ReadCodeInGroup("22A");
        }
    }
}

using System;
using PatientGateway;

namespace TorsaVo
{
    public class MigPeakExpiratoryFlow : Measurement, IPeakExpiratoryFlow
    {
        public const string ExpectedTag = "Journal:Examinations/Peak Flow";

        public override OpenHrHeading OpenHrHeading
        {
            get { return OpenHrHeading.Examination; }
        }

        public string DeviceType { get; private set; }

        protected MigPeakExpiratoryFlow(ReadCodedItem readCode, double value)
            : base(ExpectedTag, readCode, value, "L/min")
        {
        }

        protected MigPeakExpiratoryFlow(resultsEntity entity)
            : base(entity)
        {
            Group = DisplayGroup.Examinations;
            DeviceType = GetStringAttribute(entity, "device");
        }

        public static MigPeakExpiratoryFlow Create(resultsEntity entity)
        {
            return new MigPeakExpiratoryFlow(entity);
        }

        public static MigPeakExpiratoryFlow Create(ReadCodedItem readCode, double value)
        {
            var peakFlow = new MigPeakExpiratoryFlow(readCode, value);
            peakFlow.Validate(true);
            return peakFlow;
        }

        public static bool IsMigPeakExpiratoryFlow(IEntry entry)
        {
            return entry is MigPeakExpiratoryFlow;
        }

        protected override void ValidateValues()
        {
            base.ValidateValues();

            if (Value < 1 || Value > 999)
                throw new ArgumentException("Peak flow must be between 1 and 999 L/min");
        }

        protected override bool IsValidReadCode()
        {
            return ReadCodeInGroup("339");
        }
    }
}

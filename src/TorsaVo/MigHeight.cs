/*
 * Represents a height examination entry, read from a result entity's heightcm attribute or created
 * in code from a read code and a height in metres. Only the created path validates: the height
 * must lie between 0.001 and 9.999, and the read code must pass ReadCodeInSubset("229",
 * ".12345Z").
 */
using System;
using TorsaVo.ServiceReference;
using PatientGateway;

namespace TorsaVo
{
    public class MigHeight : Observation, IHeight
    {
        public const string ExpectedTag = "Journal:Examinations/Height";

        public override OpenHrHeading OpenHrHeading
        {
            get { return OpenHrHeading.Examination; }
        }

        public double Height { get; private set; }

        protected MigHeight(ReadCodedItem readCode, double heightInMetres)
            : base(ExpectedTag, readCode)
        {
            Height = heightInMetres;
        }

        protected MigHeight(resultsEntity entity)
            : base(entity)
        {
            Group = DisplayGroup.Examinations;
            Height = MigEntry.GetFloatingPointAttribute(entity, "heightcm");
        }

        public static MigHeight Create(resultsEntity entity)
        {
            return new MigHeight(entity);
        }

        public static MigHeight Create(ReadCodedItem readCode, double heightInMetres)
        {
            var height = new MigHeight(readCode, heightInMetres);
            // Only this path validates; entries read from a result entity are not checked.
            height.Validate(true);
            return height;
        }

        public static bool IsHeight(IEntry entry)
        {
            return entry is MigHeight;
        }

        protected override void ValidateValues()
        {
            base.ValidateValues();

            // The bounds are inclusive, so 0.001 and 9.999 pass while 0 and 10 throw.
            if (Height < 0.001 || Height > 9.999)
                throw new ArgumentException("Height must be between 0 and 10 metres");
        }

        protected override bool IsValidReadCode()
        {
            return ReadCodeInSubset("229", ".12345Z");
        }
    }
}

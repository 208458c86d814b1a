/*
 * Represents a non-drug allergy entry built on BaseAllergy. It is read from a result entity, or
 * created from a read code and allergy arguments and then validated. It narrows the accepted read
 * codes to a contraindication group plus part of the SN5 chapter.
 */
using TorsaVo.ServiceReference;
using PatientGateway;

namespace TorsaVo
{
    public class MigNonDrugAllergy : BaseAllergy, INonDrugAllergy
    {
        public const string ExpectedTag = "Journal:Allergies/Non-drug Allergy";

        protected MigNonDrugAllergy(ReadCodedItem readCode, AllergyArgs allergyArgs)
            : base(ExpectedTag, readCode, allergyArgs)
        {
        }

        protected MigNonDrugAllergy(resultsEntity entity)
            : base(entity)
        {
        }

        public static MigNonDrugAllergy Create(resultsEntity entity)
        {
            return new MigNonDrugAllergy(entity);
        }

        public static MigNonDrugAllergy Create(ReadCodedItem readCode, AllergyArgs allergyArgs)
        {
            var allergy = new MigNonDrugAllergy(readCode, allergyArgs);
            allergy.Validate(true);
            return allergy;
        }

        public static bool IsNonDrugAllergy(IEntry entry)
        {
            return entry is MigNonDrugAllergy;
        }

        protected override bool IsValidReadCode()
        {
            // Accepted when ReadCodeInGroup matches either listed code, or when ReadCodeInSubset
            // matches SN5 with one of the listed characters; either test alone is enough.
            return
                // contra allergy indicator
                ReadCodeInGroup(new[]
                {
                    "14M", // alerts: contraindicated product
                    "SN5.." // adverse reactions to agents primarily affecting the skin: contra chapter
                })
                ||
                ReadCodeInSubset("SN5", "0123489y"); // adverse reactions to agents primarily affecting the skin: not dermatitis 
        }
    }
}

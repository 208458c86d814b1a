namespace TorsaVo
{
    #region

    using System;
    using TorsaVo.ServiceReference;
    using PatientGateway;

    #endregion

    /// <summary>
    /// Journal:Allergies/Drug Allergy
    /// </summary>
    public class MigDrugAllergy : BaseAllergy, IDrugAllergy
    {
        public const string ExpectedTag = "Journal:Allergies/Drug Allergy";

        public DrugCodedItem Drug { get; private set; }

        protected MigDrugAllergy(ReadCodedItem readCode, AllergyArgs allergyArgs, DrugCodedItem drug)
            : base(ExpectedTag, readCode, allergyArgs)
        {
            this.Drug = drug;
        }

        protected MigDrugAllergy(resultsEntity entity) : base(entity)
        {
            this.Drug = DrugCodedItem.Create(MigEntry.GetStringAttribute(entity, "drug_code"), MigEntry.GetStringAttribute(entity, "drug_term"), null);
        }


        public static MigDrugAllergy Create(resultsEntity entity)
        {
            return new MigDrugAllergy(entity);
        }

        public static MigDrugAllergy Create(ReadCodedItem readCode, AllergyArgs alleryArgs, DrugCodedItem drug)
        {
            var allergy = new MigDrugAllergy(readCode, alleryArgs, drug);
            allergy.Validate(true);
            return allergy;
        }

        public static bool IsDrugAllergy(IEntry entry)
        {
            return entry is MigDrugAllergy;
        }

        protected override void ValidateValues()
        {
            base.ValidateValues();
            if (this.Drug == null || string.IsNullOrEmpty(this.Drug.Description))
                throw new ArgumentException("Drug name must be provided for drug allergy");
        }


        protected override bool IsValidReadCode()
        {
            return
                ReadCodeInGroup("14L", "TJ", "U60", "ZV14") ||
                ReadCodeInSubset("8I2", "34567890ABCDEFGHIJKLMNOPQRSTUVWXYbghi") ||
                ReadCodeInSubset("ZVu6", "ioq");
        }
    }
}

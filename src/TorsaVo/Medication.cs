namespace TorsaVo
{
    #region

    using System;
    using TorsaVo.ServiceReference;
    using PatientGateway;

    #endregion

    public abstract class Medication : MigEntry, IMedication
    {
        public override OpenHrHeading OpenHrHeading { get { return OpenHrHeading.Intervention; } }
        public string ParentTag { get { return "Journal:Medication"; } }
        public DrugCodedItem Drug { get; private set; }
        public string Form { get; private set; }
        public string Strength { get; set; }
        public string Dosage { get; private set; }
        public double Quantity { get; private set; }
        public string DrugSource { get; set; }
        public bool PracticeAdministered { get; set; }
        public bool InPractice { get; set; }
        public bool Private { get; set; }
        public string EncounterId { get; }

        protected Medication(string tag, DrugCodedItem drug, DrugArgs drugArgs) : base(tag)
        {
            this.Drug = drug;
            this.Form = drugArgs.Form;
            this.Dosage = drugArgs.Dosage;
            this.Quantity = drugArgs.Quantity;
        }

        protected Medication(resultsEntity entity) : base(entity)
        {
            this.Group = DisplayGroup.Medication;
            this.Drug = GetDrug(entity);
            this.Form = MigEntry.GetStringAttribute(entity, "packsize");
            if (string.IsNullOrEmpty(this.Form))
                this.Form = MigEntry.GetStringAttribute(entity, "form");
            this.Strength = MigEntry.GetStringAttribute(entity, "strength");
            this.Dosage = MigEntry.GetStringAttribute(entity, "dosage");
            this.Quantity = MigEntry.GetFloatingPointAttribute(entity, "quantity");
            this.DrugSource = MigEntry.GetStringAttribute(entity, "drugsource");
            this.PracticeAdministered = MigEntry.GetBoolAttribute(entity, "practadmin");
            if (!this.PracticeAdministered)
                this.PracticeAdministered = MigEntry.GetBoolAttribute(entity, "pract_admi");
            this.InPractice = MigEntry.GetBoolAttribute(entity, "inpractice");
            this.Private = MigEntry.GetBoolAttribute(entity, "private");
            this.EncounterId = MigEntry.GetStringAttribute(entity, "consult_id");
        }

        private static DrugCodedItem GetDrug(resultsEntity entity)
        {
            string description = MigEntry.GetStringAttribute(entity, "drug_term");
            if (string.IsNullOrEmpty(description))
                description = MigEntry.GetStringAttribute(entity, "name");
            if (string.IsNullOrEmpty(description))
                description = MigEntry.GetStringAttribute(entity, "drugname");

            return DrugCodedItem.Create(MigEntry.GetStringAttribute(entity, "drug_code"), description, MigEntry.GetStringAttribute(entity, "read_code"));

        }

        protected virtual void Validate()
        {
            if (DrugIsInvalid())
                throw new ArgumentException("Coded drug information must be provided for medication");

            if (string.IsNullOrWhiteSpace(this.Dosage))
                throw new ArgumentException("Dosage must be provided for medication");

            if (string.IsNullOrWhiteSpace(this.Form))
                throw new ArgumentException("Drug form must be provided for medication");

            if (Convert.ToDecimal(this.Quantity) <= decimal.Zero)
                throw new ArgumentException("A valid quantity must be provided for medication");
        }

        private bool DrugIsInvalid()
        {
            if (this.Drug == null)
                return true;

            if (string.IsNullOrEmpty(this.Drug.Code) && string.IsNullOrEmpty(this.Drug.DrugCode))
                return true;

            return string.IsNullOrEmpty(this.Drug.Description);
        }
    }
}

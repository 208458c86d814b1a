namespace TorsaVo
{
    using PatientGateway;

    public class MigAcutePrescription : Prescription, IAcutePrescription
    {
        public const string ExpectedTag = "Journal:Medication/Current/Acute Medication:Medication/Acute Medication";

        protected MigAcutePrescription(DrugCodedItem drug, DrugArgs drugArgs) 
            : base(ExpectedTag, drug, drugArgs)
        {
            // nothing more to do
        }

        protected MigAcutePrescription(resultsEntity entity)
            : base(entity)
        {
            Group = DisplayGroup.Medication;
        }

        public static MigAcutePrescription Create(DrugCodedItem drug, DrugArgs drugArgs)
        {
            var acute =  new MigAcutePrescription(drug, drugArgs);
            acute.Validate();
            return acute;
        }

        public static MigAcutePrescription Create(resultsEntity entity)
        {
            return new MigAcutePrescription(entity);
        }

        public static bool IsAcutePrescription(IEntry entry)
        {
            return entry is MigAcutePrescription;
        }
    }
}

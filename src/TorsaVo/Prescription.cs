namespace TorsaVo
{
    using PatientGateway;

    /// <summary>
    /// Base of the prescriptions that are printed and signed (acute prescriptions and issues)
    /// </summary>
    public abstract class Prescription : Medication, IPrescription
    {
        public FlexibleDate PrintDate { get; set; }

        public string SigningGp { get; set; }

        public string Manufacturer { get; set; }

        public string Batch { get; set; }

        protected Prescription(string tag, DrugCodedItem drug, DrugArgs drugArgs)
            : base(tag, drug, drugArgs)
        {
            // nothing more to do
        }

        protected Prescription(resultsEntity entity)
            : base(entity)
        {
            PrintDate = GetFlexibleDateAttribute(entity, "print_date");
            SigningGp = GetStringAttribute(entity, "signing_gp");
            Manufacturer = GetStringAttribute(entity, "manufacturer");
            Batch = GetStringAttribute(entity, "batch");
        }
    }
}

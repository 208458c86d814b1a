namespace TorsaVo
{
    using PatientGateway;

    public class MigPrescriptionIssue : Prescription, IPresciptionIssue
    {
        public const string ExpectedTag = "Journal:Medication/Issued Medication";

        public int IssueNumber { get; set; }

        protected MigPrescriptionIssue(DrugCodedItem drug, DrugArgs drugArgs)
            : base(ExpectedTag, drug, drugArgs)
        {
            // nothing more to do
        }

        protected MigPrescriptionIssue(resultsEntity entity)
            : base(entity)
        {
            IssueNumber = GetIntegerAttribute(entity, "issue_no");
        }

        public static MigPrescriptionIssue Create(DrugCodedItem drug, DrugArgs drugArgs)
        {
            return new MigPrescriptionIssue(drug, drugArgs);
        }

        public static MigPrescriptionIssue Create(resultsEntity entity)
        {
            return new MigPrescriptionIssue(entity);
        }

        public static bool IsPrescriptionIssue(IEntry entry)
        {
            return entry is MigPrescriptionIssue;
        }
    }
}

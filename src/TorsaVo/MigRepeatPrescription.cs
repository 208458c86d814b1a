namespace TorsaVo
{
    using System;
    using PatientGateway;

    public class MigRepeatPrescription : Medication, IRepeatPrescription
    {
        public const string ExpectedTag = "Journal:Medication/Current/Repeat Medication:Medication/Repeat Medication";

        public int Issues { get; set; }

        public int MaxIssues { get; private set; }

        public FlexibleDate LastIssueDate { get; set; }

        public FlexibleDate RepeatUntilDate { get; private set; }

        public int MinDaysBetweenIssues { get; set; }

        public int MaxDaysBetweenIssues { get; set; }

        public string RepeatType { get; set; }

        public string Interval { get; set; }
        
        protected MigRepeatPrescription(DrugCodedItem drug, DrugArgs drugArgs, int maxIssues, DateTime repeatUntil) 
            : base(ExpectedTag, drug, drugArgs)
        {
            MaxIssues = maxIssues;
            RepeatUntilDate = FlexibleDate.Create(repeatUntil, DatePrecision.Day);
        }

        protected MigRepeatPrescription(resultsEntity entity)
            : base(entity)
        {
            Issues = GetIntegerAttribute(entity, "num_issues");
            MaxIssues = GetIntegerAttribute(entity, "max_issues");
            LastIssueDate = GetFlexibleDateAttribute(entity, "last_issue");
            RepeatUntilDate = GetFlexibleDateAttribute(entity, "until_date");
            MinDaysBetweenIssues = GetIntegerAttribute(entity, "min_days");
            MaxDaysBetweenIssues = GetIntegerAttribute(entity, "max_days");
            RepeatType = GetStringAttribute(entity, "repeat_ty");
        }

        public static MigRepeatPrescription Create(resultsEntity entity)
        {
            return new MigRepeatPrescription(entity);
        }

        public static MigRepeatPrescription Create(DrugCodedItem drug, DrugArgs drugArgs, int maxIssues, DateTime repeatUntil)
        {
            var repeat = new MigRepeatPrescription(drug, drugArgs, maxIssues, repeatUntil);
            repeat.Validate();
            return repeat;
        }

        protected override void Validate()
        {
            base.Validate();
            if (MaxIssues < 1 || MaxIssues > 99)
                throw new ArgumentException("Max issues must be between 1 and 99");
            if (RepeatUntilDate != null && RepeatUntilDate.Value <= DateTime.Today)
                throw new ArgumentException("Repeat until date must be in the future");
        }

        public static bool IsRepeatPrescription(IEntry entry)
        {
            return entry is MigRepeatPrescription;
        }
    }
}

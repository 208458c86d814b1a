namespace TorsaVo
{
    #region

    using PatientGateway;

    #endregion

    /// <summary>
    /// Problem
    /// </summary>
    public class MigProblem : MigDiagnosis, IProblem
    {
        public new const string ExpectedTag = "Problem";

        public string ProblemName { get; private set; }
        public FlexibleDate EndDate { get; private set; }

        protected MigProblem(ReadCodedItem readCode, int priority, string problemName)
            : base(ExpectedTag, readCode, priority)
        {
            this.ProblemName = problemName;
        }

        protected MigProblem(resultsEntity entity)
            : base(entity)
        {
            this.Group = DisplayGroup.Problems;
            this.ProblemName = MigEntry.GetStringAttribute(entity, "problem_name");
            this.EndDate = MigEntry.GetFlexibleDateAttribute(entity, "end_date");
        }

        public new static MigProblem Create(resultsEntity entity)
        {
            return new MigProblem(entity);
        }

        public static MigProblem Create(ReadCodedItem readCode, int priority, string problemName)
        {
            var problem = new MigProblem(readCode, priority, problemName);
            problem.Validate(true);
            return problem;
        }

        public static bool IsProblem(IEntry entry)
        {
            return entry is MigProblem;
        }
    }
}

using PatientGateway;

namespace TorsaVo
{
    public class MigOperation : Observation, IOperation
    {
        public const string ExpectedTag = "Journal:Procedures/Operation";

        protected MigOperation(resultsEntity entity)
            : base(entity)
        {
            Group = DisplayGroup.Procedures;
        }

        public static MigOperation Create(resultsEntity entity)
        {
            return new MigOperation(entity);
        }

        public static bool IsOperation(IEntry entry)
        {
            return entry is MigOperation;
        }
    }
}

using PatientGateway;

namespace TorsaVo
{
    public class MigTestResult : Measurement, ITestResult
    {
        public const string ExpectedTag = "Journal:Test Result";

        public MigTestResult(ReadCodedItem readCode, double value, string measure)
            : base(ExpectedTag, readCode, value, measure)
        {
        }

        public MigTestResult(resultsEntity entity)
            : base(entity)
        {
            Group = DisplayGroup.TestResults;
        }

        public static MigTestResult Create(resultsEntity entity)
        {
            return new MigTestResult(entity);
        }

        public static MigTestResult Create(ReadCodedItem readCode, double value, string measure)
        {
            var testResult = new MigTestResult(readCode, value, measure);
            testResult.Validate(true);
            return testResult;
        }

        public static bool IsTestResult(IEntry entry)
        {
            return entry is MigTestResult;
        }
    }
}

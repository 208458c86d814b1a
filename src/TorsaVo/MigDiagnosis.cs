namespace TorsaVo
{
    #region

    using TorsaVo.ServiceReference;
    using PatientGateway;

    #endregion

    /// <summary>
    /// Journal:Diagnosis
    /// </summary>
    public class MigDiagnosis : Observation, IDiagnosis
    {
        public const string ExpectedTag = "Journal:Diagnosis";
        public override OpenHrHeading OpenHrHeading => OpenHrHeading.Diagnosis;

        protected MigDiagnosis(ReadCodedItem readCode, int priority) : base(ExpectedTag, readCode)
        {
            this.Priority = priority;
        }

        protected MigDiagnosis(string tag, ReadCodedItem readCode, int priority) : base(tag, readCode)
        {
            this.Priority = priority;
        }

        protected MigDiagnosis(resultsEntity entity)
            : base(entity)
        {
            this.Group = DisplayGroup.Diagnoses;
        }

        public static MigDiagnosis Create(resultsEntity entity)
        {
            return new MigDiagnosis(entity);
        }

        public static MigDiagnosis Create(ReadCodedItem readCode, int priority)
        {
            var diagnosis = new MigDiagnosis(readCode, priority);
            diagnosis.Validate(true);
            return diagnosis;
        }

        public static bool IsDiagnosis(IEntry entry)
        {
            return entry is MigDiagnosis;
        }
    }
}

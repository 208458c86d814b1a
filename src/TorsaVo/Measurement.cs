/*
 * Abstract base for observations that carry a numeric value with a unit. One constructor takes the
 * value and unit from the caller; the other reads measure, qualifier, num_result and abnormal from
 * a result entity.
 */
using TorsaVo.ServiceReference;
using PatientGateway;

namespace TorsaVo
{
    public abstract class Measurement : Observation, IMeasurement
    {
        public string Measure { get; private set; }

        public string Qualifier { get; set; }

        public double Value { get; private set; }

        public bool Abnormal { get; set; }

        /// <summary>
        /// Only value and measure are set here, so Qualifier and Abnormal keep their defaults until
        /// a caller assigns them.
        /// </summary>
        protected Measurement(string tag, ReadCodedItem readCode, double value, string measure)
            : base(tag, readCode)
        {
            Value = value;
            Measure = measure;
        }

        protected Measurement(resultsEntity entity)
            : base(entity)
        {
            Measure = GetStringAttribute(entity, "measure");
            Qualifier = GetStringAttribute(entity, "qualifier");
            Value = GetFloatingPointAttribute(entity, "num_result");
            Abnormal = GetBoolAttribute(entity, "abnormal");
        }
    }
}

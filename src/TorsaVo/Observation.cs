/*
 * Base for coded clinical observations that reads shared journal attributes from a gateway entity
 * and adds a priority range check to validation.
 */
using System;
using PatientGateway;

namespace TorsaVo
{
    public abstract class Observation : MigCodedEntry, IObservation
    {
        /// <summary>
        /// Leaves all observation fields at defaults, including EncounterId, which has no setter
        /// and so stays null.
        /// </summary>
        protected Observation(string tag, ReadCodedItem readCode) : base(tag, readCode)
        {  
        }

        protected Observation(resultsEntity entity) : base(entity)
        {
            Category = GetStringAttribute(entity, "category");
            InPractice = GetBoolAttribute(entity, "inpractice");
            Private = GetBoolAttribute(entity, "private");
            Priority = GetIntegerAttribute(entity, "priority");
            Text = GetStringAttribute(entity, "text");
            // Uppercased first, so "Continuing" and "CONTINUING" map alike.
            Episode = GetEpisodicity(GetStringAttribute(entity, "episode").ToUpperInvariant());
            EncounterId = GetStringAttribute(entity, "consult_id");
        }

        /// <summary>
        /// Matches by prefix: "" gives Undefined, "FIRST EPISODE" First, "NEW" NewEvent,
        /// "CONTINUING" Continuing, and anything else, such as "ENDED", Other.
        /// </summary>
        private Episodicity GetEpisodicity(string episode)
        {
            if (episode == string.Empty)
            {
                return Episodicity.Undefined;
            }
            if (episode.StartsWith("FIRST"))
            {
                return Episodicity.First;
            }
            if (episode.StartsWith("NEW"))
            {
                return Episodicity.NewEvent;
            }
            return (episode.StartsWith("CONTINU")) ? Episodicity.Continuing : Episodicity.Other;
        }

        /// <summary>
        /// Rounds to the given number of places with Decimal.Round's default midpoint rule, for
        /// example 72.456 gives 72.46.
        /// </summary>
        protected static decimal ConvertToDecimal(double value, int decimals = 2)
        {
            return Decimal.Round(Convert.ToDecimal(value), decimals);
        }

        protected override void ValidateValues()
        {
            base.ValidateValues();
            // Bounds are inclusive: 0 and 9 pass, while -1 or 10 throw.
            if (Priority < 0 || Priority > 9)
            {
                throw new ArgumentException("Observation priority must be between 0 and 9");
            }
        }

        public string Category { get; set; }
        public Episodicity Episode { get; set; }
        public bool InPractice { get; set; }
        public bool Private { get; set; }
        public int Priority { get; set; }
        public string Text { get; set; }
        public string EncounterId { get; }
    }
}

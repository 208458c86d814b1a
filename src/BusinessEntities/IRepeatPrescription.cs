using System;

namespace PatientGateway
{
    /// <summary>
    /// Usually a clinician Repeated prescription date
    /// </summary>
    public interface IRepeatPrescription : IMedication
    {
        /// <summary>
        /// Number of issues against repeat script
        /// </summary>
        int Issues { get; }

        /// <summary>
        /// Maximum number of issues
        /// </summary>
        int MaxIssues { get; }

        /// <summary>
        /// Last issue date
        /// </summary>
        FlexibleDate LastIssueDate { get; }

        /// <summary>
        /// Repeat until date
        /// </summary>
        FlexibleDate RepeatUntilDate { get; }

        /// <summary>
        /// Minimum days between issues
        /// </summary>
        int MinDaysBetweenIssues { get; }

        /// <summary>
        /// Maximum days between issues
        /// </summary>
        int MaxDaysBetweenIssues { get; }

        /// <summary>
        /// Type of repeat e.g. automatic / manual
        /// </summary>
        string RepeatType { get; }
    }
}

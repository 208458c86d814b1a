using System;

namespace PatientGateway
{
	/// <summary>
	/// Precision to which date is known
	/// </summary>
	public enum DatePrecision
	{
		/// <summary>
		/// Month and day are unknown, DateTime.Month and DateTime.Day are irrelevant
		/// </summary>
		Year,
		/// <summary>
		/// Day is unknown, DateTime.Day is irrelevant
		/// </summary>
		Month,
		/// <summary>
		/// Date, but no time known
		/// </summary>
		Day,
		/// <summary>
		/// Date and Time
		/// </summary>
		Time
	}

    /// <summary>
    /// Summary description for Date.
    /// </summary>
    public class FlexibleDate
    {
        /// <summary>
        /// Gets the date value.
        /// </summary>
        public DateTime Value { get; private set; }

        /// <summary>
        /// Gets the presision of the date.
        /// </summary>
        public DatePrecision Precision { get; private set; }

        /// <summary>
        /// Factory method.
        /// </summary>
        /// <param name="value">The date value.</param>
        /// <returns>A FlexibleDate instance.</returns>
        public static FlexibleDate Create( DateTime value ) {
            // DateTime.MinValue means "no date": the factory returns null instead of an instance,
            // so callers must null-check the result. Any other value is taken as known to the
            // time.
            return value != DateTime.MinValue ? new FlexibleDate { Value = value, Precision = DatePrecision.Time } : null;
        }

        /// <summary>
        /// Factory method.
        /// </summary>
        /// <param name="value">The date value.</param>
        /// <param name="precision">The precision of the date.</param>
        /// <returns>A FlexibleDate instance.</returns>
        public static FlexibleDate Create( DateTime value, DatePrecision precision ) {
            // Same MinValue-to-null rule. Value is not truncated to the precision. For example, a
            // Year precision still keeps the month and day of Value, and readers must ignore them.
            return value != DateTime.MinValue ? new FlexibleDate { Value = value, Precision = precision } : null;
        }
    }
}

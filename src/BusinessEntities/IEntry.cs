// IEntry.cs

using System;

namespace PatientGateway
{
    /// <summary>
    /// Interface for Entries
    /// </summary>
    public interface IEntry
	{
		/// <summary>Specifies the entry group</summary>
		DisplayGroup Group { get; }

		/// <summary>
		/// Includes the nature of an Entry - Drug; Problem; Alcohol ...
		/// </summary>
		OpenHrHeading OpenHrHeading { get; }

		/// <summary>
		/// Guid - Unique identifier for a record for use as clinical or tree tag
		/// </summary>
		string Tag { get; }

		/// <summary>
		/// Numeric code identifying record type - used to determine uniqueness and for mapping
		/// Refers to uk.nhs.cfh.isb1609.models.dtos.entries.IEntry classes
		/// </summary>
		int EntryType { get; }

		/// <summary>
		/// Record ID. Must not be an empty string or null reference.
		/// </summary>
		string Id { get; }

		/// <summary>
		/// Gets or sets the date on which the observation was recorded.
		/// Must not be a null reference
		/// </summary>
		FlexibleDate EventDate { get; set; }

		/// <summary>
		/// Indicates this entry is marked as no longer current.
		/// This does not apply to prescriptions, where #Privte instead applies.
		/// </summary>
		bool Inactive { get; }

		/// <summary>
		/// Gets or sets the clinician that made the observation 
		/// </summary>
		string Clinician { get; set; }
	}

}

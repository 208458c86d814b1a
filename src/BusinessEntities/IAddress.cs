// IAddress.cs


namespace PatientGateway
{
	/// <summary>
	/// Generic interface for any person's address information
	/// </summary>
	/// <seealso cref="IPerson"/>
	public interface IAddress
	{
		/// <summary>Address type / intended use, e.g. 'Main Residence' - must not be a null reference</summary>
		string AddressType { get; }

		/// <summary>Address House number e.g. '104' - must not be a null reference</summary>
		string HouseNo { get; }

		/// <summary>Address House Name - must not be a null reference</summary>
		string HouseName { get; }

		/// <summary>Address street - must not be a null reference</summary>
		string Street { get; }

		/// <summary>Address locality - must not be a null reference</summary>
		string Locality { get; }

		/// <summary>Address town e.g. 'Glasgow' - must not be a null reference</summary>
		string Town { get; }

		/// <summary>Address county e.g. 'Lanarkshire' - must not be a null reference</summary>
		string County { get; }

		/// <summary>Address post code - must not be a null reference</summary>
		string Postcode { get; }
	}
}

// PersonContacts.cs

namespace PatientGateway
{
	/// <summary>
	/// Summary description for Contacts.
	/// </summary>
	public class PersonContacts : IContacts
	{
		/// <summary>Person Home telephone number - must not be a null reference</summary>
		public string HomePhone { get; set; }

		/// <summary>Person Work telephone number - must not be a null reference</summary>
		public string WorkPhone { get; set; }

		/// <summary>Person Mobile telephone number - must not be a null reference</summary>
		public string MobilePhone { get; set; }

		/// <summary>Person email address - must not be a null reference</summary>
		public string Email { get; set; }

		/// <summary>Person emergency contact - must not be a null reference</summary>
		public string Emergency { get; set; }

		/// <summary>
		/// Create a PersonContacts information object
		/// </summary>
		public PersonContacts()
		{
			// These start as empty to meet the IContacts non-null rule. Unlike PersonAddress, the
			// setters store null as given, so a later null assignment is returned as null.
			HomePhone = string.Empty;
			WorkPhone = string.Empty;
			MobilePhone = string.Empty;
			Email = string.Empty;
			Emergency = string.Empty;
		}
	}
}

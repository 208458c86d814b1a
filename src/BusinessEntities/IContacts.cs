// IContacts.cs

namespace PatientGateway
{
	/// <summary>
	/// Summary description for IContacts.
	/// </summary>
	public interface IContacts
	{
		/// <summary>Person Home telephone number - must not be a null reference</summary>
		string HomePhone { get; }

		/// <summary>Person Work telephone number - must not be a null reference</summary>
		string WorkPhone { get; }

		/// <summary>Person Mobile telephone number - must not be a null reference</summary>
		string MobilePhone { get; }

		/// <summary>Person email address - must not be a null reference</summary>
		string Email { get; }

		/// <summary>Person emergency contact - must not be a null reference</summary>
		string Emergency { get; }
	}
}

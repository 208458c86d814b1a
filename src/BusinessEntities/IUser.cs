// IUser.cs

namespace PatientGateway
{
	/// <summary>
	/// Summary description for IUser.
	/// </summary>
	public interface IUser : IPerson
	{
		/// <summary>Unique identifier of machine / device - must not be an empty string or null reference</summary>
		string SystemIdentity { get; set; }

		/// <summary>Type of remote system (device or code) - must not be an empty string or null reference</summary>
		/// <example>Without specifying this, some new services may reject the user</example>
		string SystemType { get; set; }

		/// <summary>Unique username - must not be an empty string or null reference - though systems
		/// should use SystemIdentity where this is available</summary>
		string UserName { get; set; }

		/// <summary>Password credential - required by some systems, but not others - must not be an
		/// empty string or null reference</summary>
		string Password { get; set; }

		/// <summary>Configuration data - optional - must not be an empty string or null reference</summary>
		/// <remarks>This field is populated when the user is autheticated, and is intended
		/// to provide complimentary configuration data in RFID / Smartcard scenarios where
		/// it would not be possible to store this within the credential itself. THIN services
		/// should ignore / override this field coming from the client</remarks>
		string ConfigData { get; }

		/// <summary>Is the user authenticated - technical REST specific use</summary>
		bool IsAuthenticated { get; }

		/// <summary>Current service context id, as advertised via Authenticate</summary>
		/// <remarks>If this value is null or an empty string the remote service is free to 
		/// select an appropriate service context.</remarks>
		string ServiceContextId { get; set; }

		/// <summary>Convenience property, returning the Name of CurrentServiceContext</summary>
		/// <remarks>If this value is null or an empty string the remote service is free to 
		/// select an appropriate service context.</remarks>
		string ServiceContextName { get; set; }

		/// <summary>Array of service contexts - optional - must not be an empty string or null reference</summary>
		/// <remarks>This field is populated when the user is authenticated and is intended for use
		/// restricted scenarios e.g. hospital - to set top right logo and persistent reporting strips
		/// on order comms reports etc. This field should be ignored by reporting services at load</remarks>
		ServiceContext[] ServiceContexts { get; }
		
		/// <summary>Perform primary function for patient e.g. give medication - must not be an empty string or null reference</summary>
		bool IsClinician { get; }
		
		/// <summary>Perform prescription actions - must not be an empty string or null reference</summary>
		bool IsPrescriber { get; }

		/// <summary>Array of permission identifiers the user has, additional to basic permissions
		/// implied by other properties e.g. basic IsClinician - this array may be empty, but
		/// must not be a null reference</summary>
		string[] Permissions { get; }
	}
}

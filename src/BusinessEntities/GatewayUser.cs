using System;

namespace PatientGateway
{
	/// <summary>
	/// Summary description for GatewayUser.
	/// </summary>
	public class GatewayUser : Person, IUser
	{
		/// <summary>User has permission to view clinical summary</summary>
		public const string UserCanViewClinical = "CanViewClinical";
		/// <summary>User can view blood & urine tests</summary>
		public const string UserCanViewTests = "CanViewTests";
		/// <summary>User can Update - update prescriptions</summary>
		public const string UserCanUpdate = "CanUpdate";
		/// <summary>User can record consultations</summary>
		public const string UserCanStartConsultation = "CanStartConsultation";
		/// <summary>User can add new acute prescriptions</summary>
		public const string UserCanAddAcute = "CanAddAcute";
		/// <summary>User can add new repeat prescriptions</summary>
		public const string UserCanAddRepeat = "CanAddRepeat";

		// private fields
		private string _systemId;
		/// <summary>
		/// All fields are null until set. Each string getter converts null on read instead of on
		/// write, so the stored value stays null.
		/// </summary>
		private string _systemType;
		private string _userName;
		private string _password;
		private string _configData;
		private string _serviceContextName;
		private ServiceContext[] _serviceContexts;
		private string[] _permissions;
		/// <summary>
		/// Unique identifier of machine / device - must not be an empty string or null reference
		/// </summary>
		public string SystemIdentity
		{
			// The setter does not reject empty or null. An unset SystemIdentity reads as an empty
			// string.
			get { return _systemId ?? string.Empty; }
			set { _systemId = value; }
		}

		/// <summary>
		/// Type of remote system (device or code) - must not be an empty string or null reference
		/// </summary>
		/// <example>Without specifying this, some new services may reject the user</example>
		public string SystemType
		{
			// Unlike the other strings, an unset SystemType falls back to a fixed device-type name
			// rather than empty. Assigning null restores that fallback, but assigning an empty
			// string reads back as empty.
			get { return _systemType ?? "MireTo Mobile Device"; }
			set { _systemType = value; }
		}

		/// <summary>
		/// Unique username - must not be an empty string or null reference - though systems
		/// should use SystemIdentity where this is available
		/// </summary>
		public string UserName
		{
			get { return _userName ?? string.Empty; }
			set { _userName = value; }
		}

		/// <summary>
		/// Password credential - required by some systems, but not others - must not be an
		/// empty string or null reference
		/// </summary>
		public string Password
		{
			// An unset Password reads as an empty string, the same as one that was set to empty.
			// The two cases cannot be told apart.
			get { return _password ?? string.Empty; }
			set { _password = value; }
		}

		/// <summary>
		/// Configuration data - optional - must not be an empty string or null reference
		/// </summary>
		/// <remarks>This field is populated when the user is autheticated, and is intended
		/// to provide complimentary configuration data in RFID / Smartcard scenarios where
		/// it would not be possible to store this within the credential itself. THIN services
		/// should ignore / override this field coming from the client</remarks>
		public string ConfigData
		{
			// ConfigData has a public setter here, although IUser exposes only a getter. Code
			// holding the interface cannot change it.
			get { return _configData ?? string.Empty; }
			set { _configData = value; }
		}

		/// <summary>
		/// Current service context id, as advertised via Authenticate. If this value is null
		/// or an empty string the remote service is free to select an appropriate service context
		/// </summary>
		public string ServiceContextId { get; set; }

		/// <summary>
		/// Convenience property, returning the Name of CurrentServiceContext, or an empty string if none selected.
		/// </summary>
		public string ServiceContextName
		{
			// The name is stored separately. It is not looked up from ServiceContextId or
			// ServiceContexts, so whoever sets one must set the others to match.
			get { return _serviceContextName ?? string.Empty; }
			set { _serviceContextName = value; }
		}

		/// <summary>
		/// Array of service contexts - optional - must not be an empty string or null reference
		/// </summary>
		/// <remarks>This field is populated when the user is autheticated and is intended for use
		/// restricted scenerios e.g. hospital - to set top right logo and persistent reporting strips
		/// on order comms reports etc. This field should be ignored by reporting services at load</remarks>
		public ServiceContext[] ServiceContexts
		{
			get { return _serviceContexts; }
			// Null and zero-length arrays are both stored as null. For example, assigning new
			// ServiceContext[0] reads back as null, so callers test for null, not Length == 0.
			set { _serviceContexts = value == null || value.Length == 0 ? null : value; }
		}

		/// <summary>
		/// Gets a value indicating whether this instance had been authenticated.
		/// </summary>
		/// <value><c>true</c> if authenticated; otherwise, <c>false</c>.</value>
		public bool IsAuthenticated { get; set; }
		/// <summary>
		/// Gets a value indicating whether this instance is clinician.
		/// </summary>
		/// <value><c>true</c> if this instance is clinician; otherwise, <c>false</c>.</value>
		public bool IsClinician { get; set; }
		/// <summary>
		/// Gets a value indicating whether this instance is prescriber.
		/// </summary>
		/// <value><c>true</c> if this instance is prescriber; otherwise, <c>false</c>.</value>
		public bool IsPrescriber { get; set; }

		/// <summary>
		/// Array of permission identifiers the user has, additional to basic permissions
		/// implied by other properties e.g. basic IsClinician - this array may be empty, but
		/// must not be a null reference
		/// </summary>
		public string[] Permissions
		{
			// On the first read after null, an empty array is created and cached, so Permissions
			// never returns null. The same array instance is then handed to every caller.
			get { return _permissions ?? (_permissions = new string[0]); }
			set { _permissions = value; }
		}
	}
}

// Person.cs

using System;
using System.Collections;
using System.Collections.Generic;

namespace PatientGateway
{
	/// <summary>
	/// Person - gender used by most computer systems, but strictly speaking 'sex'
	/// </summary>
	public enum GenderType
	{
		/// <summary>Unknown gender</summary>
		Unknown,
		/// <summary>Male gender</summary>
		Male,
		/// <summary>Female gender</summary>
		Female
	}

	/// <summary>
	/// Person - generic visitor to a theatre
	/// </summary>
	/// <seealso cref="IPerson"/>
	public class Person : IPerson
	{
		private string _title;
		private string _forenames;
		private string _surname;
		private IContacts _contacts;

		/// <summary>
		/// Person addresses
		/// </summary>
		protected readonly List<IAddress> AddressList;

		/// <summary>
		/// Initialises a new instance of the Person class.
		/// </summary>
		public Person()
		{
			AddressList = new List<IAddress>();
		}

		#region public properties

		/// <summary>Title, surname, forenames, delimited - must not be a null reference</summary>
		public string FullName {
			get { return BuildFormattedString(); }
			set { PopulateFromFormattedString(value); }
		}

        /// <summary>
        /// Setter/Getter for Title
        /// </summary>
        public string Title
        {
			get { return _title ?? string.Empty; }
			set { _title = value; }
		}

        /// <summary>
        /// Setter/Getter for Surname
        /// </summary>
        public string Surname
        {
			get { return _surname ?? string.Empty; }
			set { _surname = value; }
		}

        /// <summary>
        /// Setter/Getter for Forenames
        /// </summary>
        public string Forenames
        {
			get { return _forenames ?? string.Empty; }
			set { _forenames = value; }
		}

        /// <summary>
        /// Setter/Getter for DateOfBirth
        /// </summary>
        public DateTime DateOfBirth { get; set; }

        /// <summary>
        /// Setting/Getter for Gender
        /// </summary>
        public GenderType Gender { get; set; }

        /// <summary>
        /// Setter convenience property for Gender, accepting gender as string
        /// </summary>
        public string GenderAsString
        {
			set { Gender = ConvertGender( value ); }
		}

        /// <summary>
        /// ConversionGender
        /// </summary>
        private static GenderType ConvertGender( string sex )
        {
			if ( string.IsNullOrEmpty( sex ) ) return GenderType.Unknown;

			char letter = sex.ToUpperInvariant()[ 0 ];

			if ( letter == 'F' )
				return GenderType.Female;
			else if ( letter == 'M' )
				return GenderType.Male;

			return GenderType.Unknown;
		}

		/// <summary>Person contact information</summary>
		public IContacts Contacts {
			get { return _contacts ?? (_contacts = new PersonContacts()); }
			set { _contacts = value; }
		}
        #endregion

        /// <summary>Persons address</summary>
        public IEnumerable<IAddress> Addresses
        {
			get { return AddressList; }
		}

        /// <summary>
        /// Person's address
        /// </summary>
        public IAddress Address
        {
			get { return GetDefaultAddress(); }
		}

        /// <summary>
        /// Returns the default address of the person
        /// </summary>
        protected virtual IAddress GetDefaultAddress()
        {
			if ( AddressList.Count <= 0 ) {
				return new PersonAddress();
			}
			else
				return AddressList[ 0 ];
		}

        /// <summary>
        /// Builds the FullName from Title, Forename and Surname
        /// </summary>
        private string BuildFormattedString()
        {
            return string.Format("{0} {1} {2}", Title, Forenames, Surname).Trim();
        }

        /// <summary>
        /// Populates Title, Forenames and Surname from a formattedString
        /// </summary>
        /// <param name="formattedString"></param>
        private void PopulateFromFormattedString(string formattedString)
        {
            if (string.IsNullOrEmpty(formattedString))
                return;

            string[] splitString = new string[3];

            string[] parts = formattedString.Split(' ');
            if (parts.Length > splitString.Length)
                parts = new[] { parts[0], string.Join(" ", parts, 1, parts.Length - 2), parts[parts.Length - 1] };
            parts.CopyTo(splitString, splitString.Length - parts.Length);

            Title = splitString[0];
            Forenames = splitString[1];
            Surname = splitString[2];
        }

        /// <summary>Returns the FullName</summary>
        /// <returns>FullName</returns>
        public override string ToString() { return FullName; }
	}
}

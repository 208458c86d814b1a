// IPerson.cs

using System;
using System.Collections.Generic;

namespace PatientGateway
{
	/// <summary>
	/// interface for properties specific to a person 
	/// </summary>
	public interface IPerson
	{
		/// <summary>FullName includes Title, Surname, Firstname - must not be a null reference</summary>
		string FullName { get; set; }

		/// <summary>Person Title</summary>
		string Title { get; set; }

		/// <summary>Person Surname - must not be a null reference</summary>
		string Surname { get; set; }

		/// <summary>Person Forenames - must not be a null reference</summary>
		string Forenames { get; set; }

		/// <summary>Person date of birth</summary>
		DateTime DateOfBirth { get; set; }

		/// <summary>Person gender</summary>
		GenderType Gender { get; set; }

		/// <summary>Person Contact information</summary>
		IContacts Contacts { get; }

		/// <summary>Address collection for this person</summary>
		IEnumerable<IAddress> Addresses { get; }

		/// <summary>Single or main address for this person</summary>
		IAddress Address { get; }
	}
}

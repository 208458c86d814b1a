using System;

namespace PatientGateway
{
    /// <summary>
    /// Demographic Entry instances are normally confined to Detailed Records and represent
    /// 'snapshots' of specific demographic properties 
    /// </summary>
	public interface IPatient : IPerson
	{
		/// <summary>Identifier of remote system. Includes the IdType</summary>
		string Id { get; set; }

		/// <summary>NHS Identifier - must not be a null reference</summary>
		string NhsNumber { get; set; }

		/// <summary>CHI Identifier - must not be a null reference</summary>
		string ChiNumber { get; set; }

		/// <summary>General practice name / code of practice patient is registered to - must not be a null reference</summary>
		string PracticeName { get; set; }

        /// <summary>General practice code of practice patient is registered to - must not be a null reference</summary>
        string PracticeCode { get; set; }

		/// <summary>NHS system defined patient registration status / type</summary>
		string RegistrationStatus { get; set; }

		/// <summary>Date patient registered with practice</summary>
        DateTime RegistrationDate { get; set; }

		/// <summary>Registered GP name - must not be a null reference</summary>
		string RegisteredGp { get; set; }

		/// <summary>Usual GP name - must not be a null reference</summary>
		string UsualGp { get; set; }
	}
}

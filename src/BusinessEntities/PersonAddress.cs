// PersonAddress.cs

namespace PatientGateway
{
	/// <summary>
	/// Summary description for PersonAddress.
	/// </summary>
	public class PersonAddress : IAddress
	{
		/// <summary>
		/// All fields start null. Each getter maps null to an empty string, which meets the
		/// IAddress rule that members never return null.
		/// </summary>
		private string _addressType;
		private string _houseNo;
		private string _houseName;
		private string _street;
		private string _locality;
		private string _town;
		private string _county;
		private string _postcode;

        /// <summary>
        /// Address Type
        /// </summary>
        public string AddressType
        {
			// A null assignment is accepted and reads back as empty, so an unset address type and
			// an empty one look the same.
			get { return _addressType ?? string.Empty; }
			set { _addressType = value; }
		}

        /// <summary>
        /// House Number
        /// </summary>

        public string HouseNo
        {
			get { return _houseNo ?? string.Empty; }
			set { _houseNo = value; }
		}

        /// <summary>
        /// House Name
        /// </summary>
        public string HouseName
        {
			get { return _houseName ?? string.Empty; }
			set { _houseName = value; }
		}

        /// <summary>
        /// Address Street
        /// </summary>
        public string Street
        {
			get { return _street ?? string.Empty; }
			set { _street = value; }
		}

        /// <summary>
        /// Address Locality
        /// </summary>
        public string Locality
        {
			get { return _locality ?? string.Empty; }
			set { _locality = value; }
		}

        /// <summary>
        /// Address Town
        /// </summary>
        public string Town
        {
			get { return _town ?? string.Empty; }
			set { _town = value; }
		}
        /// <summary>
        /// Address County
        /// </summary>
        public string County
        {
			get { return _county ?? string.Empty; }
			set { _county = value; }
		}

        /// <summary>
        /// Address Postcode
        /// </summary>
        public string Postcode {
			// The postcode is returned exactly as stored. Nothing here trims it or checks its
			// format.
			get { return _postcode ?? string.Empty; }
			set { _postcode = value; }
		}
    }
}

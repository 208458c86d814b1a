/*
 * Registration form whose rules are all declared as data-annotation attributes. Three phone
 * setters feed one validated PhoneNumber and PhoneTypeID. Home always overwrites them, cell does
 * so only while home is empty, and work only while both are empty. The progress indicator is built
 * lazily with every step on its default image. The option lists carry no rules and stay null until
 * assigned.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace InspireShared.dto
{
    public class RegistrationDto
    {
        private PreRegProgressDto _preRegProgressVM = null;
        [Key]
        public int PatientCaseID { get; set; }
        public int PatientProtocolsID { get; set; }

        /// <summary>
        /// This is nullable so that Required fails when no ID is entered; a plain int always holds
        /// a value and would always pass. StateID, NationID and the other nullable required IDs
        /// below follow the same rule.
        /// </summary>
        [Required]
        [Display(Name = "ID Number")]
        public int? CandidateID { get; set; }
        [Required]
        [DataType(DataType.Text)]
        [Display(Name = "First Name")]
        public string FirstName { get; set; }
        [DataType(DataType.Text)]
        [Display(Name = "Preferred Name")]
        public string PreferredName { get; set; }
        [Required]
        [DataType(DataType.Text)]
        [Display(Name = "Last Name")]
        public string LastName { get; set; }
        [Required]
        [DataType(DataType.EmailAddress)]
        [Display(Name = "Email")]
        [EmailAddress(ErrorMessage = "Not a valid Email address.")]
        public string EmailAddress { get; set; }
        /// <summary>
        /// Compare tests plain string equality with EmailAddress, so two entries that differ only
        /// in letter case fail with the mismatch message.
        /// </summary>
        [Required]
        [Compare("EmailAddress", ErrorMessage = "Email and confirmation do not match.")]
        [DataType(DataType.EmailAddress)]
        [Display(Name = "Re-enter Email")]
        [EmailAddress(ErrorMessage = "Not a valid Email address.")]
        public string EmailAddressConfirm { get; set; }

        /// <summary>
        /// {0} is filled with the Display name, giving "The Address field is required.".
        /// </summary>
        [Required(ErrorMessage = "The {0} field is required.")]
        [DataType(DataType.Text)]
        [Display(Name = "Address")]
        public string Address { get; set; }
        [DataType(DataType.Text)]
        [Display(Name = "Address 2")]
        public  string Address2 { get; set; }
        [Required(ErrorMessage = "The {0} field is required.")]
        [DataType(DataType.Text)]
        [Display(Name = "City")]        
        public string City { get; set; }
        [Required(ErrorMessage = "The {0} field is required.")]
        [Display(Name = "State")]
        public int? StateID { get; set; }
        [Required]
        [DataType(DataType.PostalCode)]
        [Display(Name = "Postal Code")]
        public string ZipCode { get; set; }
        [Required(ErrorMessage = "The {0} field is required.")]
        [Display(Name = "Country")]
        public int? NationID { get; set; }
        /// <summary>
        /// A non-nullable int is never null, so Required cannot fail here. The regex checks the
        /// number's string form: 0 and 12 pass, while -1 fails because of the minus sign.
        /// </summary>
        [Required(ErrorMessage = "The {0} field is required.")]
        [RegularExpression("^[0-9]\\d*$", ErrorMessage = "Cannot be lessthan zero")]
        [Display(Name = "Number of Care Plan hard copies")]
        public int NoOfCarePlanCopies { get; set; }
        /// <summary>
        /// Accepts three, three and four digits, with an optional separator of -, . or space after
        /// the first two groups. Each parenthesis around the area code is optional on its own, and
        /// ten bare digits also match. The blank line below does not detach these attributes from
        /// PhoneNumber.
        /// </summary>
        [Required]
        [DataType(DataType.PhoneNumber)]
        [Display(Name = "Phone")]
        [RegularExpression(@"^\(?([0-9]{3})\)?[-. ]?([0-9]{3})[-. ]?([0-9]{4})$", ErrorMessage = "Not a valid Phone number.")]

        public string PhoneNumber { get; set; }
        /// <summary>
        /// Private backing property for PhoneHome; _phoneCell and _phoneWork play the same role.
        /// </summary>
        private string _phoneHome { get; set; }
        /// <summary>
        /// Setting home always copies the value into PhoneNumber with type 1, even when it is null
        /// or empty. This replaces any cell or work number chosen earlier.
        /// </summary>
        public string PhoneHome
        {
            get
            {
                return this._phoneHome;
            }
            set
            {
                this._phoneHome = value;
                this.PhoneNumber = this._phoneHome;
                this.PhoneTypeID = 1;
            }
        }
        private string _phoneCell { get; set; }
        /// <summary>
        /// Cell wins, with type 2, only while PhoneHome is null or empty. Setting cell then home
        /// ends on home, and setting home then cell also keeps home.
        /// </summary>
        public string PhoneCell
        {
            get
            {
                return this._phoneCell;
            }
            set
            {
                this._phoneCell = value;
                if (string.IsNullOrEmpty(this.PhoneHome))
                {
                  this.PhoneNumber = this._phoneCell;
                  this.PhoneTypeID = 2;
                }
            }
        }
        private string _phoneWork { get; set; }
        /// <summary>
        /// Work is used, with type 3, only when home and cell are both empty. Setting work first
        /// and cell later ends on cell with type 2.
        /// </summary>
        public string PhoneWork
        {
            get
            {
                return this._phoneWork;
            }
            set
            {
                this._phoneWork = value;
                if (string.IsNullOrEmpty(this.PhoneHome) && string.IsNullOrEmpty(this.PhoneCell))
                {
                  this.PhoneNumber = this._phoneWork;
                  this.PhoneTypeID = 3;
                }

            }
        }
        /// <summary>
        /// Stays null, and so fails Required, until a phone setter or a direct assignment sets it.
        /// </summary>
        [Required]
        [Display(Name = "Phone Type")]
        public int? PhoneTypeID { get; set; }
        [Required]
        [Display(Name = "Patient Site")]
        public string PrimarySite { get; set; }
        [Required]
        [DataType(DataType.Text)]
        [Display(Name = "Preferred Contact Method")]
        public int? PreferredContactMethodID { get; set; }
        [Required]
        [DataType(DataType.Text)]
        [Display(Name = "Best Time to Contact")]
        public int? BestTimeToContactID { get; set; }
        [Required]
        [Display(Name = "Ok to Leave Message")]
        public bool? OkToLeaveMessage { get; set; }
        /// <summary>
        /// Up to 250 characters pass and 251 fail; null passes because the field is not Required.
        /// </summary>
        [DataType(DataType.Text)]
        [MaxLength(250)]
        [Display(Name = "Comments or Questions")]
        public string Comments { get; set; }
        /// <summary>
        /// Built once on first read with all arguments null, so every step shows the light-circle
        /// image.
        /// </summary>
        public PreRegProgressDto PreRegProgressVM
        {
            get
            {
                if (this._preRegProgressVM == null)
                {
                    this._preRegProgressVM = new PreRegProgressDto(null, null, null);
                }
                return this._preRegProgressVM;
            }
        }
        /// <summary>
        /// These lists carry no validation and no shown code ties them to the ID fields.
        /// </summary>
        public List<LookUp4DDsDto> NationOptions { get; set; }
        public List<LookUp4DDsDto> PhoneTypeOptions { get; set; }
        public List<LookUp4DDsDto> PreferredContactOptions { get; set; }
        public List<LookUp4DDsDto> BestTimeContactOptions { get; set; }
        public List<LookUp4DDsDto> LeaveMessageOptions { get; set; }
        public List<LookUp4DDsDto> StateOptions { get; set; }

    }
}

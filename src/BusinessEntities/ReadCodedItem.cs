namespace PatientGateway
{
    /// <summary>
    /// ReadCodedItem can be a recordable id (Read Code), drug reference or a disease/finding
    /// </summary>
    public class ReadCodedItem
    {

        /// <summary>
        /// The Read Code including the term part
        /// </summary>
        public string Code { get; private set; }
        /// <summary>
        /// The Term part of Read Code
        /// </summary>
        public string TermCode { get; private set; }
        /// <summary>
        /// The text associated with the Read Code
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReadCodedItem"/> class.
        /// </summary>
        protected ReadCodedItem() : this( string.Empty ) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReadCodedItem"/> class.
        /// </summary>
        /// <param name="fullCode">Read Code</param>
        protected ReadCodedItem( string fullCode ) : this( fullCode, string.Empty ) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReadCodedItem"/> class.
        /// </summary>
        /// <param name="fullCode">Read Code</param>
        /// <param name="description">User entered description</param>
        protected ReadCodedItem( string fullCode, string description ) {
            // The description is kept even when the code is empty or null, which then gives an
            // empty Code.
            Description = description ?? string.Empty;

            Code = fullCode ?? string.Empty;
            // Codes of five characters or fewer are kept whole with an empty TermCode. Only longer
            // codes are split; for example, "ABCDE" stays as Code "ABCDE".
            if ( !( Code.Length > 5 ) ) {
                TermCode = string.Empty;
                return;
            }
            // parse the full read code
            TermCode = Code.Remove( 0, 5 );
            // TermCode must be taken before Code is cut to five characters. For example, "ABCDE12"
            // gives TermCode "12" and Code "ABCDE". Any characters past seven stay in TermCode.
            Code = Code.Remove( 5 );
        }

        /// <summary>
        /// Factory method to instantiate <see cref="ReadCodedItem"/> class.
        /// </summary>
        /// <param name="fullCode">Read Code</param>
        /// <param name="description">User entered description</param>
        /// <returns><see cref="ReadCodedItem"/> class</returns>
        public static ReadCodedItem Create( string fullCode, string description ) {
            // The constructors are protected, so this is the public way to build a plain item.
            // Null arguments become empty strings.
            return new ReadCodedItem( fullCode, description );
        }

		/// <summary>
		/// Read Code for use in string methods, database join criteria, or anything that assumes
		/// the full read code always has a length of 7 characters, so pads out to 7 characters
		/// if required
		/// </summary>
		/// <returns>A seven character Read Code</returns>
		public string FullCode
		{
			get {
				// Code is padded with dots to five characters and TermCode with zeros to two. For
				// example, "ABC" gives "ABC..00". A TermCode longer than two is not cut, so the
				// result can exceed seven characters.
				string sCode = Code.PadRight( 5, '.' );
				string sTerm = TermCode.PadRight( 2, '0' );
				return string.Format( "{0}{1}", sCode, sTerm );
			}
		}

    }
}

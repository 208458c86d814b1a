namespace PatientGateway
{
    /// <summary>
    /// ReadCodedItem can be a recordable id (Read Code), drug reference or a disease/finding
    /// </summary>
    public class DrugCodedItem : ReadCodedItem
    {

        #region Public Data Members
        /// <summary>
        /// Unique BNF code for a drug (client idetifier).
        /// </summary>
        public string DrugCode { get; private set; }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="DrugCodedItem"/> class
        /// </summary>
        public DrugCodedItem() : this( string.Empty ) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DrugCodedItem"/> class
        /// </summary>
        public DrugCodedItem( string drugCode ) : this( drugCode, string.Empty ) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DrugCodedItem"/> class
        /// </summary>
        public DrugCodedItem( string drugCode, string description ) : this( drugCode, description, string.Empty ) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DrugCodedItem"/> class
        /// </summary>
        public DrugCodedItem( string drugCode, string description, string readCode ) : base( readCode, description ) {
            // A null drugCode is stored as an empty string, so DrugCode is never null; the base
            // constructor does the same for readCode and description.
            DrugCode = drugCode ?? string.Empty;
        }

        /// <summary>
        /// Creates an instance of DrugCodedItem for the specified parameters, to be used in Data Contract methods
        /// that create objects; specifying null readCode is equivalent to specifying empty string
        /// </summary>
        public static DrugCodedItem Create( string drugCode, string description, string readCode ) {
            // Both branches give the same result for a null readCode, because the two-argument
            // constructor passes string.Empty and the base constructor also maps null to empty.
            if ( readCode != null )
                return new DrugCodedItem( drugCode, description, readCode );
            else
                return new DrugCodedItem( drugCode, description );
        }
    }
}

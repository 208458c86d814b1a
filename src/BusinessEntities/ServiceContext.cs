namespace PatientGateway
{
    /// <summary>
    /// A service (e.g. practice) the user may work in, as advertised via Authenticate
    /// </summary>
    public class ServiceContext
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceContext"/> class
        /// </summary>
        public ServiceContext( string id, string name )
        {
            Id = id;
            Name = name;
        }

        /// <summary>
        /// Service context id
        /// </summary>
        public string Id { get; private set; }

        /// <summary>
        /// Service context name
        /// </summary>
        public string Name { get; private set; }
    }
}

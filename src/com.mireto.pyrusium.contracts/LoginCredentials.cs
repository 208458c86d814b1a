/*
 * Value type holding a user name, password and additional info. Callers outside it can't change
 * these after construction because the setters are private.
 */
namespace com.mireto.pyrusium.contracts {
#region Re Sharper
    // ReSharper disable CSharpWarnings::CS1591
#endregion
    public struct LoginCredentials {
        /// <summary>
        /// All three properties are null here, the same as in any default-constructed instance.
        /// </summary>
        public static readonly LoginCredentials EMPTY = new LoginCredentials();

        public string UserName { get; private set; }
        public string Password { get; private set; }
        public string AdditionalInfo { get; private set; }

        /// <summary>
        /// additionalInfo is optional, so Create("u", "p") leaves AdditionalInfo null.
        /// </summary>
        public static LoginCredentials Create( string userName, string password, string additionalInfo = null ) {
            return new LoginCredentials {
                UserName = userName,
                Password = password,
                AdditionalInfo = additionalInfo

            };
        }
    }
}

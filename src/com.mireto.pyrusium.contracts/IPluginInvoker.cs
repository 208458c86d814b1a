/*
 * Lets a plugin request login credentials by passing a message, a label for additional info and a
 * string array.
 */
namespace com.mireto.pyrusium.contracts {
#region Re Sharper
    // ReSharper disable CSharpWarnings::CS1591
#endregion
    public interface IPluginInvoker {
        LoginCredentials RequestLoginDetails( string message, string additionalInfoLabel, string[] mru );
    }
}

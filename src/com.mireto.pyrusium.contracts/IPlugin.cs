/*
 * Contract for a named, versioned plugin that handles get, post, put and delete requests by URL
 * and headers. Only get and post return a string.
 */
using System.Collections.Specialized;

namespace com.mireto.pyrusium.contracts {
#region Re Sharper
    // ReSharper disable CSharpWarnings::CS1591
#endregion
    public interface IPlugin {
        string Name { get; }
        string Version { get; }

        string Get( string url, NameValueCollection headers );
        string Post( string url, string data, NameValueCollection headers );
        void Put( string url, string data, NameValueCollection headers );
        void Delete( string url, NameValueCollection headers );

        /// <summary>
        /// The invoker is write-only, so the plugin must keep its own reference to it if it wants
        /// to ask for login details later.
        /// </summary>
        IPluginInvoker Invoker { set; }
    }
}

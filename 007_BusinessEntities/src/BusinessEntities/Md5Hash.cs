using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System;
using System.IO;

namespace PatientGateway
{

    /// <summary>
    /// Extension method for generating a Guid from a string using MD5
    /// </summary>
    public static class Md5Hash
    {
        /// <summary>
        /// A guid generated from a string using MD5 - usually an empty Guid
        /// will not be generated but one is explicitly checked for in the method
        /// </summary>
        public static Guid ToGuid( string stringValue )
        {
            if ( string.IsNullOrEmpty( stringValue ) ) return Guid.Empty;
            var	bytes = StringToBytes( stringValue );
            var md5 = new MD5CryptoServiceProvider();
            var hashBytes = md5.ComputeHash(bytes);
            return new Guid(hashBytes);
        }

        private static byte[] StringToBytes(string s)
        {
            var	bf = new BinaryFormatter();
            var ms = new MemoryStream();
            bf.Serialize(ms, s);
            ms.Seek(0, SeekOrigin.Begin);
            return ms.ToArray();
        }
    }
}

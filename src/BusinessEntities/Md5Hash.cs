using System.Text;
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
            // the bytes BinaryFormatter writes for a string (header, string record, end), which net10.0 no longer serializes
            var ms = new MemoryStream();
            var bw = new BinaryWriter(ms, Encoding.UTF8);
            bw.Write((byte)0); bw.Write(1); bw.Write(-1); bw.Write(1); bw.Write(0);
            bw.Write((byte)6); bw.Write(1); bw.Write(s);
            bw.Write((byte)11);
            bw.Flush();
            return ms.ToArray();
        }
    }
}

/*
 * Holds a token lookup result: a list of items, each with CID and PID strings, a token, its type
 * and a refresh token. Count, ScannedCount and ErrorInfo are reported next to the list.
 */
using System.Collections.Generic;

namespace InspirePhone.Models
{
    public class CentaurItem
    {
        public string CID { get; set; }
        public string PID { get; set; }
        public string Token { get; set; }
        public string TokenType { get; set; }
        public string RefreshToken { get; set; }
    }

    public class CentaurToken
    {
        public List<CentaurItem> Items { get; set; }
        public int Count { get; set; }
        public int ScannedCount { get; set; }
        public string ErrorInfo { get; set; }
    }
}

/*
 * Text and color helpers for card content: lowercasing capitalized words and formatting a color as
 * #RRGGBB with alpha dropped.
 */
using System.Text.RegularExpressions;

namespace InspirePhone.Helpers
{
    static class CardHelper
    {
        public static string RemoveUpperCasing(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return input;
            }
            // Each capital followed by lowercase letters is lowercased, so "PSA Test" gives "PSA
            // test".
            return Regex.Replace(input, @"([A-Z]{1}[a-z]+)",
                m => m.ToString().ToLower());
        }

        public static string ColorToHex(System.Drawing.Color c)
        {
            return $"#{c.R.ToString("X2")}{c.G.ToString("X2")}{c.B.ToString("X2")}";
        }
    }
}

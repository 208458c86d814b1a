using System;
using System.Collections.Generic;
using System.Linq;
using PatientGateway;

namespace TorsaVo
{
    /// <summary>
    /// Provides a way to map personAddress elements of the XML schema into
    /// an IAddress
    /// </summary>
    public class MigPersonAddress : PersonAddress
    {
        /// <summary>
        /// Private constructor used by the factory method after 
        /// the address has been identified as a comma-separated 
        /// concatenation
        /// </summary>
        /// <param name="addressAsCommaSeparated">Address</param>
        private MigPersonAddress(string addressAsCommaSeparated)
        {
            if (string.IsNullOrWhiteSpace(addressAsCommaSeparated))
                return;
            
            var addressLines = SplitCommaSeparatedIntoLines(addressAsCommaSeparated);

            Postcode = ExtractPostcode(ref addressLines);
            HouseName = ExtractHouseName(ref addressLines);
            HouseNo = ExtractHouseNumber(ref addressLines);

            for (int index = 0; index < addressLines.Length; ++index)
            {
                switch (index)
                {
                    case 0:
                        Street = addressLines[index];
                        break;
                    case 1:
                        Locality = addressLines[index];
                        break;
                    case 2:
                        Town = addressLines[index];
                        break;
                    case 3:
                        County = addressLines[index];
                        break;
                }
            }    
        }

        private MigPersonAddress(ICollection<resultsAddressAttr> addressAsAttributes)
        {
            AddressType = GetAttribute(addressAsAttributes, "address_type");
            HouseName = GetAttribute(addressAsAttributes, "house_name");
            HouseNo = GetAttribute(addressAsAttributes, "house_no");
            Street = GetAttribute(addressAsAttributes, "road_name");
            Locality = GetAttribute(addressAsAttributes, "locality_name");
            Town = GetAttribute(addressAsAttributes, "town_name");
            County = GetAttribute(addressAsAttributes, "county_name");
            Postcode = GetAttribute(addressAsAttributes, "postcode");
        }

        public static MigPersonAddress Create(resultsAddressAttr[] address)
        {
            return new MigPersonAddress(address);
        }

        public static MigPersonAddress Create(string addressAsCommaSeparated)
        {
            return new MigPersonAddress(addressAsCommaSeparated);
        }

        // Get an array of address lines given a comma separated string of the entire address
        private static string[] SplitCommaSeparatedIntoLines(string commaSeparated)
        {
            var addressLines = commaSeparated.Split(',');

            for (int index = 0; index < addressLines.Length; index++)
            {
                addressLines[index] = addressLines[index].Trim();
            }

            return addressLines;
        }

        // Extract the postcode from the end of an address that has been split
        // into lines. The address array will have one line removed
        private static string ExtractPostcode(ref string[] addressLines)
        {
            if (addressLines == null || addressLines.Length == 0)
                return string.Empty;

            var postcode = addressLines[addressLines.Length - 1];

            postcode = ValidatePostcode(postcode);
            if (string.IsNullOrEmpty(postcode))
                return string.Empty;

            addressLines = RemoveOneLine(ref addressLines, true);

            return postcode;
        }

        private static string ValidatePostcode(string postcode)
        {
            postcode = FormatPostcode(postcode);
            if (string.IsNullOrEmpty(postcode))
                return null;

            for (var index = 0; index < postcode.Length; ++index)
            {
                var c = postcode[index];
                switch (index)
                {
                    case 0: // First character must be a letter
                    case 5: // Second last character must be a letter (starting from index 0)
                    case 6: // Last character must be a letter
                        if (!char.IsUpper(c))
                            return null;
                        break;
                    case 1:
                        if (!((char.IsUpper(c) || char.IsDigit(c))))
                            return null;
                        break;
                    case 4:
                        if (!char.IsDigit(c))
                            return null;
                        break;
                    default:
                        if (!(char.IsUpper(c) || char.IsDigit(c) || c == ' '))
                            return null;
                        break;
                }
            }

            return postcode;
        }

        private static string FormatPostcode(string postcode)
        {
            if (string.IsNullOrEmpty(postcode))
                return null;

            postcode = postcode.Replace(" ", string.Empty).ToUpperInvariant();

            if (postcode.Length > 7 || postcode.Length < 5)
                return null;

            var lastSection = postcode.Substring(postcode.Length - 3, 3);

            return postcode.Remove(postcode.Length - 3).PadRight(4) + lastSection;
        }

        private static string[] RemoveOneLine(ref string[] addressLines, bool fromEnd)
        {
            var newLines = new string[addressLines.Length - 1];
            var start = fromEnd ? 0 : 1;
            Array.Copy(addressLines, start, newLines, 0, newLines.Length);
            addressLines = newLines;
            return newLines;
        }

        private static string ExtractHouseName(ref string[] addressLines)
        {
            if (addressLines == null || addressLines.Length == 0)
                return string.Empty;

            var name = addressLines[0];
            if (ContainsNumber(name))
                return string.Empty;

            addressLines = RemoveOneLine(ref addressLines, false);

            return name;
        }

        private static bool ContainsNumber(string houseName)
        {
            return !string.IsNullOrEmpty(houseName) && houseName.Any(char.IsDigit);
        }

        private static string ExtractHouseNumber(ref string[] addressLines)
        {
            if (addressLines == null || addressLines.Length == 0)
                return string.Empty;

            var number = addressLines[0];
            if (!IsHouseNumber(number))
                return string.Empty;

            addressLines = RemoveOneLine(ref addressLines, false);

            return number;
        }

        private static bool IsHouseNumber(string houseNumber)
        {
            if (string.IsNullOrEmpty(houseNumber))
                return false;

            // A house number will never have more than one part -- '4' or '4a' are valid, but not '4 a'
            if (houseNumber.Split(' ').Count() > 1)
                return false;

            var modified = houseNumber;

            // If a number ends with a letter, try to parse without it...
            if (char.IsLetter(modified, modified.Length - 1))
                modified = modified.Remove(modified.Length - 1);

            int ignore;
            return int.TryParse(modified, out ignore);
        }

        private static string GetAttribute(ICollection<resultsAddressAttr> address, string attr)
        {
            if (address == null || address.Count == 0)
                return string.Empty;

            var value = address.FirstOrDefault(a => a.name == attr);
            return value == null ? string.Empty : value.Value;
        }
    }
}

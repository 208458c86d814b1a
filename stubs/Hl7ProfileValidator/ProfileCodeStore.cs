// Stand-in for the HL7 profile validator (DigitalHealth.Hl7ProfileValidator.ProfileCodeStore): the code
// tables of a code store file, <CodeStore><Table Name="HL70001">F M O U A N</Table>..</CodeStore>,
// each table's codes separated by white space.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using DigitalHealth.Hl7ProfileValidator.Interfaces;

namespace DigitalHealth.Hl7ProfileValidator
{
    public class ProfileCodeStore : ICodeStore
    {
        private readonly Dictionary<string, HashSet<string>> _tables;

        public ProfileCodeStore(string xml)
        {
            _tables = XDocument.Parse(xml).Root.Elements("Table").ToDictionary(
                t => (string)t.Attribute("Name"),
                t => new HashSet<string>(t.Value.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)));
        }

        public bool HasTable(string table) => table != null && _tables.ContainsKey(table);

        public bool IsValidCode(string table, string code) => HasTable(table) && _tables[table].Contains(code);
    }
}

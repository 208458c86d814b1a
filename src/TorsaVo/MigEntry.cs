namespace TorsaVo
{
    #region

    using System;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using TorsaVo.ServiceReference;
    using PatientGateway;

    #endregion

    /// <summary>
    /// Base class for all MIG entries
    /// </summary>
    public abstract class MigEntry : IEntry
    {
        public virtual OpenHrHeading OpenHrHeading { get { return OpenHrHeading.Unknown; } }
        public DisplayGroup Group { get; protected set; }

        public string Tag { get; private set; }
        public int EntryType { get; private set; }
        public string Id { get; set; }
        public FlexibleDate EventDate { get; set; }
        public bool Inactive { get; set; }
        public string Clinician { get; set; }

        protected MigEntry(string tag)
        {
            this.EventDate = FlexibleDate.Create(DateTime.Today, DatePrecision.Day);
            this.Tag = tag;
        }

        protected MigEntry(resultsEntity entity)
        {
            this.Tag = entity.tag;
            this.EntryType = MigEntry.GetIntegerAttribute(entity, "type_id");
            this.Id = MigEntry.GetStringAttribute(entity, "id");
            this.EventDate = MigEntry.GetFlexibleDateAttribute(entity, "eventdate");
            this.Inactive = MigEntry.GetBoolAttribute(entity, "inactive");
            this.Clinician = MigEntry.GetStringAttribute(entity, "clinician");
        }

        internal static string GetStringAttribute(resultsEntity entity, string attr)
        {
            var value = GetAttribute(entity, attr);
            return value == null || value.Value == null ? string.Empty : value.Value;
        }

        internal static FlexibleDate GetFlexibleDateAttribute(resultsEntity entity, string attr)
        {
            var value = GetAttribute(entity, attr);
            if (value == null)
                return null;

            DatePrecision precision;
            if (!Enum.TryParse(value.precision, true, out precision))
                precision = DatePrecision.Day;

            return FlexibleDate.Create(MigEntry.ConvertXmlDateTime(value.Value), precision);
        }

        internal static bool GetBoolAttribute(resultsEntity entity, string attr)
        {
            var value = GetAttribute(entity, attr);
            return value != null && value.Value != null && value.Value.ToUpperInvariant() == "YES";
        }

        internal static int GetIntegerAttribute(resultsEntity entity, string attr)
        {
            var value = GetAttribute(entity, attr);

            int i;
            if (value == null || !int.TryParse(value.Value, out i))
                return 0;

            return i;
        }
        internal static double GetFloatingPointAttribute(resultsEntity entity, string attr)
        {
            var value = GetAttribute(entity, attr);
            double d;
            if (value == null || !double.TryParse(value.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                return 0;
            return d;
        }

        internal static int GetNearestInteger(resultsEntity entity, string attr)
        {
            return Convert.ToInt32(MigEntry.GetFloatingPointAttribute(entity, attr));
        }

        internal static DateTime GetDateTimeAttribute(resultsEntity entity, string attr)
        {
            var value = GetAttribute(entity, attr);
            return value == null ? DateTime.MinValue : MigEntry.ConvertXmlDateTime(value.Value);
        }

        private static resultsEntityAttr GetAttribute(resultsEntity entity, string attr)
        {
            return entity == null || entity.attr == null ? null : entity.attr.FirstOrDefault(a => a.name == attr);
        }

        private static DateTime ConvertXmlDateTime(string dateStr)
        {
            DateTime value;
            return DateTime.TryParseExact(dateStr, "s", CultureInfo.InvariantCulture, DateTimeStyles.None, out value) ? value : DateTime.MinValue;
        }

        protected static ReadCodedItem LookupItemInReadCodeMap(string mapName, string searchString)
        {
            using (var reader = MigEntry.GetLookupFileFromResource(mapName))
                return MigEntry.FindReadCodeInResource(reader, searchString);
        }

        protected static string LookupStringInReadCodeMap(string mapName, string searchString)
        {
            using (var reader = MigEntry.GetLookupFileFromResource(mapName))
                return MigEntry.FindStringInResource(reader, searchString);
        }

        private static StreamReader GetLookupFileFromResource(string resourceName)
        {
            var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(string.Format("TorsaVo.{0}", resourceName));
            if (stream == null)
                throw new InvalidOperationException(string.Format("Cannot extract resource: {0}", resourceName));
            return new StreamReader(stream);
        }

        private static ReadCodedItem FindReadCodeInResource(TextReader reader, string searchString)
        {
            // prevent matching a substring
            if (!searchString.EndsWith(","))
                searchString += ",";

            using (reader)
            {
                string line;
                do
                {
                    line = reader.ReadLine();
                    if (line == null)
                        return null; // no match
                }
                while (!line.StartsWith(searchString, StringComparison.OrdinalIgnoreCase));

                return CreateReadCodedItemFromMap(line.Remove(0, searchString.Length));
            }
        }

        private static string FindStringInResource(TextReader reader, string searchString)
        {
            using (reader)
            {
                string line;
                do
                {
                    line = reader.ReadLine();
                    if (line == null)
                        return null; // no match
                }
                while (!line.Contains(searchString));

                return line;
            }
        }


        private static ReadCodedItem CreateReadCodedItemFromMap(string readCodeInfo)
        {
            var index = readCodeInfo.IndexOf(',');
            if (index < 0 || readCodeInfo.Length < 7)
                throw new InvalidOperationException(string.Format("Invalid Read code map ({0})", readCodeInfo));

            var readCode = readCodeInfo.Substring(0, index);
            var description = readCodeInfo.Substring(index + 1);

            return ReadCodedItem.Create(readCode, RemoveWrappedQuotes(description));
        }

        private static string RemoveWrappedQuotes(string data)
        {
            if (string.IsNullOrEmpty(data) || !data.StartsWith("\"") || !data.EndsWith("\""))
                return data;

            return data.Remove(data.Length - 1).Remove(0, 1);
        }
    }
}

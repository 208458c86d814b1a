// Stand-in for NHapi 2.x (NHapi.Base.Model.Primitive.TSComponentOne): the date and time of a TS,
// YYYY[MM[DD[HH[MM[SS[.S[S[S[S]]]]]]]]][+/-ZZZZ], read part by part. A part the value lacks reads 0;
// a value of another form, or a part out of its range, throws.
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace NHapi.Base.Model.Primitive
{
    public class TSComponentOne : AbstractPrimitive
    {
        private static readonly Regex Format = new Regex(@"^(\d{4})(\d{2})?(\d{2})?(\d{2})?(\d{2})?(\d{2})?(\.\d{1,4})?([+-]\d{4})?$");

        public int Year => Part(1, 1, 9999);

        public int Month => Part(2, 1, 12);

        public int Day => Part(3, 1, Month == 0 ? 31 : DateTime.DaysInMonth(Year, Month));

        public int Hour => Part(4, 0, 23);

        public int Minute => Part(5, 0, 59);

        public int Second => Part(6, 0, 59);

        public float FractSecond => float.Parse("0" + Parts().Groups[7].Value, CultureInfo.InvariantCulture);

        // +1000 for ten hours east of UTC, -0530 for five and a half west
        public int GMTOffset
        {
            get
            {
                var offset = Parts().Groups[8].Value;
                if (offset == "")
                {
                    return 0;
                }
                var value = int.Parse(offset.Substring(1), CultureInfo.InvariantCulture);
                if (value / 100 > 14 || value % 100 > 59)
                {
                    throw new HL7Exception($"The GMT offset '{offset}' is out of range");
                }
                return offset[0] == '-' ? -value : value;
            }
        }

        private Match Parts()
        {
            var match = Format.Match(Value ?? "");
            if (!match.Success)
            {
                throw new HL7Exception($"The value '{Value}' is not a date and time of the form YYYY[MM[DD[HHMM[SS[.S[S[S[S]]]]]]]][+/-ZZZZ]");
            }
            return match;
        }

        private int Part(int group, int min, int max)
        {
            var text = Parts().Groups[group].Value;
            if (text == "")
            {
                return 0;
            }
            var value = int.Parse(text, CultureInfo.InvariantCulture);
            if (value < min || value > max)
            {
                throw new HL7Exception($"The value '{Value}' has a part out of range: {text}");
            }
            return value;
        }
    }
}

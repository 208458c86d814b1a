namespace TorsaVo
{
    #region

    using System;
    using System.Linq;
    using TorsaVo.ServiceReference;
    using PatientGateway;

    #endregion

    /// <summary>
    /// Simple model for values like: smoking, height, weight
    /// </summary>
    public abstract class MigCodedEntry : MigEntry, ICodedEntry
    {
        public ReadCodedItem ReadCode { get; private set; }

        protected MigCodedEntry(string tag, ReadCodedItem readCode) : base(tag)
        {
            this.ReadCode = readCode;
        }

        protected MigCodedEntry(resultsEntity entity) : base(entity)
        {
            var readCode = MigEntry.GetStringAttribute(entity, "read_code");
            var description = MigEntry.GetStringAttribute(entity, "read_term");
            this.ReadCode = ReadCodedItem.Create(readCode, description);
        }

        protected void Validate(bool checkReadCode)
        {
            if (checkReadCode)
                ValidateReadCode();
            ValidateValues();
        }

        private void ValidateReadCode()
        {
            if (this.ReadCode == null)
                throw new ArgumentException(string.Format("Read code must not be null for {0}", Tag));
            if (!IsValidReadCode())
                throw new ArgumentException(string.Format("Read code is not valid for {0}", Tag));
        }

        protected virtual void ValidateValues()
        {
            if (this.EventDate == null)
                throw new ArgumentException("Event date must not be null");
        }

        protected virtual bool IsValidReadCode() { return true; }


        protected bool ReadCodeInGroup(params string[] substrings)
        {
            return substrings.Any(substring => this.ReadCode.Code.StartsWith(substring));
        }
        protected bool ReadCodeInSubset(string baseCode, string validChars)
        {
            var requiredLength = baseCode.Length + 1;
            if (this.ReadCode.Code.Length < requiredLength)
                return false;
            return this.ReadCode.Code.StartsWith(baseCode) &&
                   validChars.Contains(this.ReadCode.Code[requiredLength - 1]);
        }
    }
}

/*
 * Builds an HL7 v2.4 RRI^I12 referral response from an incoming REF^I12 referral message, which
 * arrives as pipe-delimited text. GenerateRriI12 parses the input, creates a fresh reply in the
 * _rriMessage field, then fills it segment by segment: MSH, MSA, RF1, one PRD group per provider
 * contact, then PID. It encodes the result back to pipe-delimited text. The Create methods write
 * into _rriMessage, so they work only after GenerateRriI12 has assigned it. The map helpers copy
 * HL7 composite types component by component, and a few of them fill blanks with defaults. The
 * testType argument selects which acknowledgement and referral outcome the reply carries.
 */
using System;
using System.Globalization;
using System.Linq;
using NHapi.Base.Parser;
using NHapi.Model.V24.Datatype;
using NHapi.Model.V24.Group;
using NHapi.Model.V24.Message;
using NHapi.Model.V24.Segment;

namespace SecureMessagingConformance
{
    public class MessageGeneratorV24 : IMessageGeneratorV24
    {
        /// <summary>
        /// Holds the reply being assembled. Each GenerateRriI12 call replaces it before any Create
        /// method runs, and the Create methods write into it rather than returning segments.
        /// </summary>
        private RRI_I12 _rriMessage;
        /// <summary>
        /// Returns the encoded reply for one referral. testType 1 accepts, 2 returns an application
        /// error, 3 returns a reject, and 4 accepts but with an MSA control ID that does not match
        /// the referral. Any other value leaves the acknowledgement code unset.
        /// </summary>
        public string GenerateRriI12(string refMessage, int testType) 
        {
            PipeParser pParser = new PipeParser();
            // If the text parses to a message type other than REF_I12, the as-cast yields null and
            // is handled below.
            var input = pParser.Parse(refMessage) as REF_I12;

            if ( input == null)
            {
                throw new Exception("Not an REF_I12");
            }

            // A new message on every call keeps segments and repetitions from an earlier call out
            // of this reply.
            _rriMessage = new RRI_I12();

            // Order matters only in that every call reads from the parsed input and writes into
            // the same _rriMessage. MSH and MSA both take the input MSH, because MSA echoes its
            // control ID.
            CreateMshSegment(input.MSH, "RRI");
            CreateMsaSegment(input.MSH, testType);
            CreateRf1Segment(input.RF1, testType);

            // Each input provider contact i is copied into reply repetition i, so the reply has as
            // many PRD groups as the referral and in the same order.
            for (var i = 0; i < input.PROVIDER_CONTACTs.Count(); i++)
            {
                CreatePrdSegment(input.GetPROVIDER_CONTACT(i), i);
            }

            CreatePidSegment(input.PID);

            // Encodes with '|' as the field separator, matching the value written into MSH-1.
            return PipeParser.Encode(_rriMessage, new EncodingCharacters('|', null));
        }

        /// <summary>
        /// Fills the reply header from the referral header. Sender and receiver are swapped so the
        /// reply goes back to the referral's sender.
        /// </summary>
        private void CreateMshSegment(MSH msh, string messageType)
        {
            MSH mshOut = _rriMessage.MSH;

            mshOut.FieldSeparator.Value = "|";
            mshOut.EncodingCharacters.Value = "^~\\&";

            // Reply sending application and facility come from the referral's receiving fields,
            // and the reverse happens on the next pair of lines.
            mapHD(mshOut.SendingApplication, msh.ReceivingApplication);
            mapHD(mshOut.SendingFacility, msh.ReceivingFacility);

            mapHD(mshOut.ReceivingApplication, msh.SendingApplication);
            mapHD(mshOut.ReceivingFacility, msh.SendingFacility);

            // The timestamp is the current time. Only the time zone of the referral's timestamp is
            // used, and GetCurrentTimeStamp handles that.
            mshOut.DateTimeOfMessage.TimeOfAnEvent.Value = GetCurrentTimeStamp(msh.DateTimeOfMessage.TimeOfAnEvent.Value);
            // A new GUID gives each reply its own control ID. The referral's control ID is echoed
            // in MSA instead.
            mshOut.MessageControlID.Value = Guid.NewGuid().ToString();
            mshOut.MessageType.MessageType.Value = messageType;
            mshOut.MessageType.TriggerEvent.Value = msh.MessageType.TriggerEvent.Value;
            // The structure is built from the message type and the referral's trigger, so trigger
            // "I12" gives "RRI_I12".
            mshOut.MessageType.MessageStructure.Value = $"{messageType}_{msh.MessageType.TriggerEvent.Value}";
            mshOut.VersionID.VersionID.Value = msh.VersionID.VersionID.Value;
            mapCE(mshOut.VersionID.InternationalizationCode, msh.VersionID.InternationalizationCode);
            mshOut.VersionID.InternationalVersionID.Identifier.Value = "HL7AU-OO-REF-SIMPLIFIED-201706/RRI";
            mshOut.VersionID.InternationalVersionID.NameOfCodingSystem.Value = "L";
            mshOut.ProcessingID.ProcessingID.Value = msh.ProcessingID.ProcessingID.Value;
            // Both acknowledgement types are set to "AL" regardless of what the referral
            // requested.
            mshOut.AcceptAcknowledgmentType.Value = "AL";
            mshOut.ApplicationAcknowledgmentType.Value = "AL";
            mshOut.CountryCode.Value = "AUS";
            mshOut.GetCharacterSet(0).Value = "ASCII";
            mapCE(mshOut.PrincipalLanguageOfMessage, msh.PrincipalLanguageOfMessage);
        }

        /// <summary>
        /// Sets the acknowledgement from testType. MSA-2 first echoes the referral's control ID, so
        /// the receiver can match the reply to its referral.
        /// </summary>
        private void CreateMsaSegment(MSH msh, int testType)
        {

            var outMSA = _rriMessage.MSA;
            outMSA.MessageControlID.Value = msh.MessageControlID.Value;

            // AA, AE and AR are the HL7 application accept, error and reject codes. Cases 2 and 3
            // add a text message and empty error-condition components.
            switch (testType)
            {
                case 1:
                    outMSA.AcknowledgementCode.Value = "AA";
                    break;
                case 2:
                    outMSA.AcknowledgementCode.Value = "AE";
                    outMSA.TextMessage.Value = "Application Error";
                    outMSA.ErrorCondition.Identifier.Value = "";
                    outMSA.ErrorCondition.Text.Value = "";
                    break;
                case 3:
                    outMSA.AcknowledgementCode.Value = "AR";
                    outMSA.TextMessage.Value = "Application Reject";
                    outMSA.ErrorCondition.Identifier.Value = "";
                    outMSA.ErrorCondition.Text.Value = "";
                    break;
                // Case 4 overwrites the echoed control ID with a fresh GUID, so the reply no
                // longer refers to the referral's control ID.
                case 4:
                    outMSA.AcknowledgementCode.Value = "AA";
                    outMSA.MessageControlID.Value = Guid.NewGuid().ToString();
                    break;
            }
        }
   
        /// <summary>
        /// Copies the referral's RF1 into the reply. For the accepting test types it replaces the
        /// status with a fixed "Accepted" code and adds a generated external referral identifier.
        /// </summary>
        private void CreateRf1Segment(RF1 rf1, int testType)
        {

            var outRF1 = _rriMessage.RF1;

            // Types 1 and 4 are the accepting cases in CreateMsaSegment, and they are the only
            // ones that overwrite the status. Types 2 and 3 keep the referral's own status.
            if (testType == 1 || testType == 4)
            {
                outRF1.ReferralStatus.Identifier.Value = "A";
                outRF1.ReferralStatus.Text.Value = "Accepted";
                outRF1.ReferralStatus.NameOfCodingSystem.Value = "HL70283";
            }
            else
            {
                mapCE(outRF1.ReferralStatus, rf1.ReferralStatus);
            }
            mapCE(outRF1.ReferralPriority, rf1.ReferralPriority);
            mapCE(outRF1.ReferralType, rf1.ReferralType);
            // Only the first disposition repetition is copied. The length check keeps an absent
            // field from creating an empty repetition in the reply.
            if (rf1.GetReferralDisposition().Length > 0)
            { mapCE(outRF1.GetReferralDisposition(0), rf1.GetReferralDisposition(0)); }
            mapCE(outRF1.ReferralCategory, rf1.ReferralCategory);
            mapEI(outRF1.OriginatingReferralIdentifier, rf1.OriginatingReferralIdentifier);
            mapTS(outRF1.EffectiveDate, rf1.EffectiveDate);
            mapTS(outRF1.ExpirationDate, rf1.ExpirationDate);
            mapTS(outRF1.ProcessDate, rf1.ProcessDate);
            if (rf1.GetReferralReason().Length > 0)
            { mapCE(outRF1.GetReferralReason(0), rf1.GetReferralReason(0)); }
            // Both the entity identifier and the universal ID get independent new GUIDs, so they
            // differ from each other and from the MSH control ID.
            if (testType == 1 || testType == 4)
            {
                outRF1.GetExternalReferralIdentifier(0).EntityIdentifier.Value = Guid.NewGuid().ToString();
                outRF1.GetExternalReferralIdentifier(0).NamespaceID.Value = "Gatton Spec";
                outRF1.GetExternalReferralIdentifier(0).UniversalID.Value = Guid.NewGuid().ToString();
                outRF1.GetExternalReferralIdentifier(0).UniversalIDType.Value = "GUID";
            }
        }

        /// <summary>
        /// Copies one provider contact's PRD into reply repetition i. Each repeating field is
        /// copied only up to its first three repetitions, and each repetition is guarded by a
        /// length check so absent repetitions are not created.
        /// </summary>
        private void CreatePrdSegment(REF_I12_PROVIDER_CONTACT prd, int i)
        {

            RRI_I12_PROVIDER_CONTACT outPrd = _rriMessage.GetPROVIDER_CONTACT(i);

            // A PRD with five provider roles yields three in the reply. A PRD with one role yields
            // exactly one.
            if (prd.PRD.GetProviderRole().Length > 0)
            {
                mapCE(outPrd.PRD.GetProviderRole(0), prd.PRD.GetProviderRole(0));
                if (prd.PRD.GetProviderRole().Length > 1) { mapCE(outPrd.PRD.GetProviderRole(1), prd.PRD.GetProviderRole(1)); }
                if (prd.PRD.GetProviderRole().Length > 2) { mapCE(outPrd.PRD.GetProviderRole(2), prd.PRD.GetProviderRole(2)); }
            }

            if (prd.PRD.GetProviderName().Length > 0)
            {
                mapXPN(outPrd.PRD.GetProviderName(0), prd.PRD.GetProviderName(0));
                if (prd.PRD.GetProviderName().Length > 1) { mapXPN(outPrd.PRD.GetProviderName(1), prd.PRD.GetProviderName(1)); }
                if (prd.PRD.GetProviderName().Length > 2) { mapXPN(outPrd.PRD.GetProviderName(2), prd.PRD.GetProviderName(2)); }
            }

            if (prd.PRD.GetProviderAddress().Length > 0)
            {
                mapXAD(outPrd.PRD.GetProviderAddress(0), prd.PRD.GetProviderAddress(0));
                if (prd.PRD.GetProviderAddress().Length > 1) { mapXAD(outPrd.PRD.GetProviderAddress(1), prd.PRD.GetProviderAddress(1)); }
                if (prd.PRD.GetProviderAddress().Length > 2) { mapXAD(outPrd.PRD.GetProviderAddress(2), prd.PRD.GetProviderAddress(2)); }
            }

            // Non-repeating components are copied without a check because a missing source simply
            // carries empty values across.
            mapPL(outPrd.PRD.ProviderLocation, prd.PRD.ProviderLocation);

            if (prd.PRD.GetProviderCommunicationInformation().Length > 0)
            {
                mapXTN(outPrd.PRD.GetProviderCommunicationInformation(0), prd.PRD.GetProviderCommunicationInformation(0));
                if (prd.PRD.GetProviderCommunicationInformation().Length > 1) { mapXTN(outPrd.PRD.GetProviderCommunicationInformation(1), prd.PRD.GetProviderCommunicationInformation(1)); }
                if (prd.PRD.GetProviderCommunicationInformation().Length > 2) { mapXTN(outPrd.PRD.GetProviderCommunicationInformation(2), prd.PRD.GetProviderCommunicationInformation(2)); }
            }

            mapCE(outPrd.PRD.PreferredMethodOfContact, prd.PRD.PreferredMethodOfContact);

            if (prd.PRD.GetProviderIdentifiers().Length > 0)
            {
                mapPI(outPrd.PRD.GetProviderIdentifiers(0), prd.PRD.GetProviderIdentifiers(0));

                if (prd.PRD.GetProviderIdentifiers().Length > 1) { mapPI(outPrd.PRD.GetProviderIdentifiers(1), prd.PRD.GetProviderIdentifiers(1)); }
                if (prd.PRD.GetProviderIdentifiers().Length > 2) { mapPI(outPrd.PRD.GetProviderIdentifiers(2), prd.PRD.GetProviderIdentifiers(2)); }
            }

            mapTS(outPrd.PRD.EffectiveStartDateOfProviderRole, prd.PRD.EffectiveStartDateOfProviderRole);
            mapTS(outPrd.PRD.EffectiveEndDateOfProviderRole, prd.PRD.EffectiveEndDateOfProviderRole);
        }

        /// <summary>
        /// Copies selected PID fields into the reply. Identifier lists, alternate IDs, names,
        /// aliases and addresses keep at most three repetitions. Mother's maiden name and race keep
        /// one.
        /// </summary>
        private void CreatePidSegment(PID pid)
        {

            PID outpid = _rriMessage.PID;
            outpid.SetIDPID.Value = pid.SetIDPID.Value;
            mapCX(outpid.PatientID, pid.PatientID);

            if (pid.GetPatientIdentifierList().Length > 0)
            {
                mapCX(outpid.GetPatientIdentifierList(0), pid.GetPatientIdentifierList(0));
                if (pid.GetPatientIdentifierList().Length > 1) { mapCX(outpid.GetPatientIdentifierList(1), pid.GetPatientIdentifierList(1)); }
                if (pid.GetPatientIdentifierList().Length > 2) { mapCX(outpid.GetPatientIdentifierList(2), pid.GetPatientIdentifierList(2)); }
            }

            if (pid.GetAlternatePatientIDPID().Length > 0)
            {
                mapCX(outpid.GetAlternatePatientIDPID(0), pid.GetAlternatePatientIDPID(0));
                if (pid.GetAlternatePatientIDPID().Length > 1) { mapCX(outpid.GetAlternatePatientIDPID(1), pid.GetAlternatePatientIDPID(1)); }
                if (pid.GetAlternatePatientIDPID().Length > 2) { mapCX(outpid.GetAlternatePatientIDPID(2), pid.GetAlternatePatientIDPID(2)); }
            }

            if (pid.GetPatientName().Length > 0)
            {
                mapXPN(outpid.GetPatientName(0), pid.GetPatientName(0));
                if (pid.GetPatientName().Length > 1) { mapXPN(outpid.GetPatientName(1), pid.GetPatientName(1)); }
                if (pid.GetPatientName().Length > 2) { mapXPN(outpid.GetPatientName(2), pid.GetPatientName(2)); }
            }

            // Only the first repetition of mother's maiden name is carried across.
            if (pid.GetMotherSMaidenName().Length > 0) { mapXPN(outpid.GetMotherSMaidenName(0), pid.GetMotherSMaidenName(0)); }

            mapTS(outpid.DateTimeOfBirth, pid.DateTimeOfBirth);
            outpid.AdministrativeSex.Value = pid.AdministrativeSex.Value;
            if (pid.GetPatientAlias().Length > 0)
            {
                mapXPN(outpid.GetPatientAlias(0), pid.GetPatientAlias(0));
                if (pid.GetPatientAlias().Length > 1) { mapXPN(outpid.GetPatientAlias(1), pid.GetPatientAlias(1)); }
                if (pid.GetPatientAlias().Length > 2) { mapXPN(outpid.GetPatientAlias(2), pid.GetPatientAlias(2)); }
            }

            if (pid.GetRace().Length > 0) { mapCE(outpid.GetRace(0), pid.GetRace(0)); }

            if (pid.GetPatientAddress().Length > 0)
            {
                mapXAD(outpid.GetPatientAddress(0), pid.GetPatientAddress(0));
                if (pid.GetPatientAddress().Length > 1) { mapXAD(outpid.GetPatientAddress(1), pid.GetPatientAddress(1)); }
                if (pid.GetPatientAddress().Length > 2) { mapXAD(outpid.GetPatientAddress(2), pid.GetPatientAddress(2)); }
            }
        }

        /// <summary>
        /// Returns the current time as yyyyMMddHHmmss followed by a four-digit offset such as
        /// "+1000". The offset is taken from messTime when that string contains a sign, and from
        /// the local machine otherwise.
        /// </summary>
        private static string GetCurrentTimeStamp(string messTime)
        {
            // A null timestamp is treated as empty, so the local zone is used.
            messTime = messTime ?? string.Empty;
            // "zzz" yields a form like "+10:00", and removing the colon gives "+1000", the same
            // shape as an HL7 offset.
            var currentTimeZone = DateTime.Now.ToString("zzz", CultureInfo.InvariantCulture).Replace(":", "");

            //override time zone if in date-time stamp from device
            if (messTime.Contains("+")) { currentTimeZone = messTime.Substring(messTime.IndexOf("+"), 5); }
            // This check runs after the '+' check, so a string containing both signs uses the
            // first '-'. Five characters are taken from the sign, and fewer than four characters
            // after it make Substring throw.
            if (messTime.Contains("-")) { currentTimeZone = messTime.Substring(messTime.IndexOf("-"), 5); }

            // Parses the four digits after the sign as hours and minutes, so "+0930" becomes 9:30.
            // Characters that are not digits make ParseExact throw.
            var offset = TimeSpan.ParseExact(currentTimeZone.Substring(1), "hhmm", CultureInfo.InvariantCulture);
            // For "-0500" the offset is negated to -5:00 and the current instant is shown at that
            // offset. The sign-and-digits zone string is then appended unchanged.
            var currentTime = DateTimeOffset.Now.ToOffset(currentTimeZone[0] == '-' ? offset.Negate() : offset).ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
            return currentTime + currentTimeZone;
        }

        /// <summary>
        /// Copies all six CE components, whether empty or not, so the target ends up as a copy of
        /// the source.
        /// </summary>
        private void mapCE(CE ceTo, CE ceFrom)
        {
            ceTo.AlternateIdentifier.Value = ceFrom.AlternateIdentifier.Value;
            ceTo.AlternateText.Value = ceFrom.AlternateText.Value;
            ceTo.Identifier.Value = ceFrom.Identifier.Value;
            ceTo.NameOfAlternateCodingSystem.Value = ceFrom.NameOfAlternateCodingSystem.Value;
            ceTo.NameOfCodingSystem.Value = ceFrom.NameOfCodingSystem.Value;
            ceTo.Text.Value = ceFrom.Text.Value;
        }

        /// <summary>
        /// Copies the identifier, check digit data, type code and both HD authorities. The HDs are
        /// copied through mapHD.
        /// </summary>
        private void mapCX(CX cxTo, CX cxFrom)
        {
            mapHD(cxTo.AssigningAuthority, cxFrom.AssigningAuthority);
            mapHD(cxTo.AssigningFacility, cxFrom.AssigningFacility);
            cxTo.CheckDigit.Value = cxFrom.CheckDigit.Value;
            cxTo.CodeIdentifyingTheCheckDigitSchemeEmployed.Value = cxFrom.CodeIdentifyingTheCheckDigitSchemeEmployed.Value;
            cxTo.ID.Value = cxFrom.ID.Value;
            cxTo.IdentifierTypeCode.Value = cxFrom.IdentifierTypeCode.Value;
        }

        /// <summary>
        /// Copies all four EI components directly.
        /// </summary>
        private void mapEI(EI eiTo, EI eiFrom)
        {
            eiTo.EntityIdentifier.Value = eiFrom.EntityIdentifier.Value;
            eiTo.NamespaceID.Value = eiFrom.NamespaceID.Value;
            eiTo.UniversalID.Value = eiFrom.UniversalID.Value;
            eiTo.UniversalIDType.Value = eiFrom.UniversalIDType.Value;
        }

        /// <summary>
        /// Copies the surname and its prefix and partner components. mapXPN uses it for the family
        /// name.
        /// </summary>
        private void mapFN(FN fnTo, FN fnFrom)
        {
            fnTo.OwnSurname.Value = fnFrom.OwnSurname.Value;
            fnTo.OwnSurnamePrefix.Value = fnFrom.OwnSurnamePrefix.Value;
            fnTo.Surname.Value = fnFrom.Surname.Value;
            fnTo.SurnameFromPartnerSpouse.Value = fnFrom.SurnameFromPartnerSpouse.Value;
            fnTo.SurnamePrefixFromPartnerSpouse.Value = fnFrom.SurnamePrefixFromPartnerSpouse.Value;
        }

        /// <summary>
        /// Copies the three HD components. It is used for MSH applications and facilities, CX
        /// authorities and the PL facility.
        /// </summary>
        private void mapHD(HD hdTo, HD hdFrom)
        {
            hdTo.NamespaceID.Value = hdFrom.NamespaceID.Value;
            hdTo.UniversalID.Value = hdFrom.UniversalID.Value;
            hdTo.UniversalIDType.Value = hdFrom.UniversalIDType.Value;
        }

        /// <summary>
        /// Copies location components, and copies the facility through mapHD.
        /// </summary>
        private void mapPL(PL plTo, PL plFrom)
        {
            plTo.Bed.Value = plFrom.Bed.Value;
            plTo.Building.Value = plFrom.Building.Value;
            mapHD(plTo.Facility, plFrom.Facility);
            plTo.Floor.Value = plFrom.Floor.Value;
            plTo.LocationDescription.Value = plFrom.LocationDescription.Value;
            plTo.LocationStatus.Value = plFrom.LocationStatus.Value;
            plTo.PersonLocationType.Value = plFrom.PersonLocationType.Value;
            plTo.PointOfCare.Value = plFrom.PointOfCare.Value;
            plTo.Room.Value = plFrom.Room.Value;
        }

        /// <summary>
        /// Copies the time and precision as raw strings, so the format is not checked or
        /// normalised.
        /// </summary>
        private void mapTS(TS tsTo, TS tsFrom)
        {
            tsTo.TimeOfAnEvent.Value = tsFrom.TimeOfAnEvent.Value;
            tsTo.DegreeOfPrecision.Value = tsFrom.DegreeOfPrecision.Value;
        }

        /// <summary>
        /// Copies the three PI components of a provider identifier.
        /// </summary>
        private void mapPI(PI piTo, PI piFrom)
        {
            piTo.IDNumber.Value = piFrom.IDNumber.Value;
            piTo.OtherQualifyingInfo.Value = piFrom.OtherQualifyingInfo.Value;
            piTo.TypeOfIDNumber.Value = piFrom.TypeOfIDNumber.Value;
        }

        /// <summary>
        /// Copies an address. A blank country or other geographic designation is filled with a
        /// default.
        /// </summary>
        private void mapXAD(XAD xadTo, XAD xadFrom)
        {
            xadTo.AddressRepresentationCode.Value = xadFrom.AddressRepresentationCode.Value;
            xadTo.AddressType.Value = xadFrom.AddressType.Value;
            xadTo.CensusTract.Value = xadFrom.CensusTract.Value;
            xadTo.City.Value = xadFrom.City.Value;
            // Null, empty or whitespace-only countries become "AUS", so every copied address
            // carries a country.
            xadTo.Country.Value = String.IsNullOrWhiteSpace(xadFrom.Country.Value) ? "AUS" : xadFrom.Country.Value;
            xadTo.CountyParishCode.Value = xadFrom.CountyParishCode.Value;
            xadTo.OtherDesignation.Value = xadFrom.OtherDesignation.Value;
            // Likewise, a blank other geographic designation becomes "0", while a supplied value
            // passes through unchanged.
            xadTo.OtherGeographicDesignation.Value = String.IsNullOrWhiteSpace(xadFrom.OtherGeographicDesignation.Value) ? "0" : xadFrom.OtherGeographicDesignation.Value;
            xadTo.StateOrProvince.Value = xadFrom.StateOrProvince.Value;
            xadTo.StreetAddress.DwellingNumber.Value = xadFrom.StreetAddress.DwellingNumber.Value;
            xadTo.StreetAddress.StreetName.Value = xadFrom.StreetAddress.StreetName.Value;
            xadTo.StreetAddress.StreetOrMailingAddress.Value = xadFrom.StreetAddress.StreetOrMailingAddress.Value;
            xadTo.ZipOrPostalCode.Value = xadFrom.ZipOrPostalCode.Value;
        }

        /// <summary>
        /// Copies a person name, using mapFN, mapCE and mapTS for the nested parts. It is used for
        /// provider names and for the patient's names and aliases.
        /// </summary>
        private void mapXPN(XPN xpnTo, XPN xpnFrom)
        {
            xpnTo.DegreeEgMD.Value = xpnFrom.DegreeEgMD.Value;
            mapFN(xpnTo.FamilyName, xpnFrom.FamilyName);
            xpnTo.GivenName.Value = xpnFrom.GivenName.Value;
            xpnTo.NameAssemblyOrder.Value = xpnFrom.NameAssemblyOrder.Value;
            mapCE(xpnTo.NameContext, xpnFrom.NameContext);
            xpnTo.NameRepresentationCode.Value = xpnFrom.NameRepresentationCode.Value;
            // A blank name type code becomes "L", so every copied name has a type.
            xpnTo.NameTypeCode.Value = String.IsNullOrWhiteSpace(xpnFrom.NameTypeCode.Value) ? "L" : xpnFrom.NameTypeCode.Value;
            mapTS(xpnTo.NameValidityRange.RangeEndDateTime, xpnFrom.NameValidityRange.RangeEndDateTime);
            mapTS(xpnTo.NameValidityRange.RangeStartDateTime, xpnFrom.NameValidityRange.RangeStartDateTime);
            xpnTo.PrefixEgDR.Value = xpnFrom.PrefixEgDR.Value;
            xpnTo.SecondAndFurtherGivenNamesOrInitialsThereof.Value = xpnFrom.SecondAndFurtherGivenNamesOrInitialsThereof.Value;
            xpnTo.SuffixEgJRorIII.Value = xpnFrom.SuffixEgJRorIII.Value;
        }

        /// <summary>
        /// Copies all telecom components, including email and the free-text forms, unchanged.
        /// </summary>
        private void mapXTN(XTN xtnTo, XTN xtnFrom)
        {
            xtnTo.AnyText.Value = xtnFrom.AnyText.Value;
            xtnTo.AreaCityCode.Value = xtnFrom.AreaCityCode.Value;
            xtnTo.CountryCode.Value = xtnFrom.CountryCode.Value;
            xtnTo.EmailAddress.Value = xtnFrom.EmailAddress.Value;
            xtnTo.Extension.Value = xtnFrom.Extension.Value;
            xtnTo.Get9999999X99999CAnyText.Value = xtnFrom.Get9999999X99999CAnyText.Value;
            xtnTo.PhoneNumber.Value = xtnFrom.PhoneNumber.Value;
            xtnTo.TelecommunicationEquipmentType.Value = xtnFrom.TelecommunicationEquipmentType.Value;
            xtnTo.TelecommunicationUseCode.Value = xtnFrom.TelecommunicationUseCode.Value;
        }
    }
}

/*
 * Converts PatientGateway clinical entries into the XML-serializable OpenHR message types.
 * Observations gather qualifiers into one list through a chain of type-specific helpers, each of
 * which does nothing unless the observation implements its interface, and the list is then
 * attached to a Read2-coded value. Drug items choose Snomed when a DrugCode is present and Read2
 * otherwise, and dates are mapped by precision into date parts. Every method is static and holds
 * no state; the only shared values are the two code-system constants.
 */
using PatientGateway;
using System;
using System.Collections.Generic;
using System.Linq;

namespace OpenHrMessage
{
    public static class Utils
    {
        /// <summary>
        /// Used for observation codes, location types and drug items that have no DrugCode.
        /// </summary>
        private const vocCodeSystem Read2 = vocCodeSystem.Item21684011138832162;
        /// <summary>
        /// Used only when a drug item's DrugCode is the chosen code.
        /// </summary>
        private const vocCodeSystem Snomed = vocCodeSystem.Item21684011138832132415;

        public static string NewGuid()
        {
            // The default Guid format gives the 36-character hyphenated form.
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Observations are checked before medications, so an entry implementing both is coded as
        /// an observation; any other entry type, like null, yields null.
        /// </summary>
        public static dtCodeQualified CodeQualifiedFromEntryType(IEntry entry)
        {
            if (entry == null)
            {
                return null;
            }

            IObservation observation = entry as IObservation;
            if (observation != null)
            {
                return CodeQualifiedFromObservation(observation);
            }

            IMedication medication = entry as IMedication;
            if (medication != null)
            {
                return CodeQualifiedFromDrugCodedItem(medication.Drug);
            }

            return null;
        }

        /// <summary>
        /// The observation must not be null because Priority is read straight away. Qualifiers
        /// appear in the fixed order of the helper calls, and an observation implementing several
        /// interfaces gets qualifiers from each, so two entries named Status are possible.
        /// </summary>
        public static dtCodeQualified CodeQualifiedFromObservation(IObservation observation)
        {
            List<dtQualifier> qualifierList = new List<dtQualifier>();

            if (observation.Priority != Priority.NotSet)
            {
                // The "D" format writes the enum's numeric value rather than its name.
                AddQualifier(qualifierList, "Priority", observation.Priority.ToString("D"));
            }

            AddAllergyQualifiers(qualifierList, observation);
            AddAlcoholQualifiers(qualifierList, observation);
            AddSmokingQualifiers(qualifierList, observation);
            AddImmunisationQualifiers(qualifierList, observation);
            AddProblemQualifiers(qualifierList, observation);

            // An empty list becomes null so that no empty qualifier array is attached.
            dtQualifier[] qualifiers = qualifierList.Count == 0  ? null : qualifierList.ToArray();

            return CodeQualifiedFromReadCodedItem(observation.ReadCode, qualifiers);
        }

        private static void AddAllergyQualifiers(ICollection<dtQualifier> qualifierList, IObservation observation) {
            IAllergy allergy = observation as IAllergy;
            if (allergy == null) {
                return;
            }

            // Each mapper returns null for Undefined, and AddQualifier drops null values, so
            // undefined fields add no qualifier.
            AddQualifier(qualifierList, "Reaction", GetAllergyReaction(allergy.Reaction));
            AddQualifier(qualifierList, "Certainty", GetAllergyCertainty(allergy.Certainty));
            AddQualifier(qualifierList, "Severity", GetAllergySeverity(allergy.Severity));
        }

        private static void AddAlcoholQualifiers(ICollection<dtQualifier> qualifierList, IObservation observation) {
            IAlcohol alcohol = observation as IAlcohol;
            if (alcohol == null) {
                return;
            }
            AddQualifier(qualifierList, "Status", GetAlcoholStatus(alcohol.Status));
        }

        private static void AddSmokingQualifiers(ICollection<dtQualifier> qualifierList, IObservation observation) {
            ISmoking smoking = observation as ISmoking;
            if (smoking == null) {
                return;
            }
            AddQualifier(qualifierList, "Status", GetSmokingStatus(smoking.Status));
        }

        private static void AddImmunisationQualifiers(ICollection<dtQualifier> qualifierList, IObservation observation) {
            IImmunisation immunisation = observation as IImmunisation;
            if (immunisation == null) {
                return;
            }

            AddQualifier(qualifierList, "Imms_Code", immunisation.Immunisation);
            AddQualifier(qualifierList, "Stage", immunisation.Stage);
            AddQualifier(qualifierList, "Batch", immunisation.Batch);
        }

        private static void AddProblemQualifiers(ICollection<dtQualifier> qualifierList, IObservation observation) {
            IProblem problem = observation as IProblem;
            if (problem == null) {
                return;
            }

            AddQualifier(qualifierList, "Problem short name", problem.ProblemName);
        }

        /// <summary>
        /// Apart from the two listed cases, the enum name is used verbatim as the qualifier text.
        /// </summary>
        private static string GetAllergyReaction(AllergyReaction reaction) {
            switch (reaction) {
                case AllergyReaction.Undefined:
                    return null;
                case AllergyReaction.AdverseEffect:
                    return "Adverse Effect";
                default:
                    return reaction.ToString();
            }
        }

        private static string GetAllergyCertainty(AllergyCertainty certainty) {
            if (certainty == AllergyCertainty.Undefined) {
                return null;
            }
            return certainty.ToString();
        }

        private static string GetAllergySeverity(AllergySeverity severity) {
            switch (severity) {
                case AllergySeverity.Undefined:
                    return null;
                case AllergySeverity.VerySevere:
                    return "Very severe";
                case AllergySeverity.PotentiallyFatal:
                    return "Potentially Fatal";
                default:
                    return severity.ToString();
            }
        }

        /// <summary>
        /// Members other than the two listed give their enum name in lower case.
        /// </summary>
        private static string GetAlcoholStatus(AlcoholStatus status) {
            switch (status) {
                case AlcoholStatus.Undefined:
                    return null;
                case AlcoholStatus.ExDrinker:
                    return "ex-drinker";
                default:
                    return status.ToString().ToLowerInvariant();
            }
        }

        /// <summary>
        /// Unlike the other mappers, the default branch here returns null, so only the three listed
        /// statuses ever produce a qualifier.
        /// </summary>
        private static string GetSmokingStatus(SmokingStatus status) {
            switch (status) {
                case SmokingStatus.Smoker:
                    return "smoker";
                case SmokingStatus.ExSmoker:
                    return "ex-smoker";
                case SmokingStatus.NeverSmoked:
                    return "never smoked";
                case SmokingStatus.Undefined:
                default:
                    return null;
            }
        }

        /// <summary>
        /// Null or empty values are skipped. Name and value both use the same code system and carry
        /// their text only in displayName, with no code set.
        /// </summary>
        private static void AddQualifier(ICollection<dtQualifier> qualifierList, string name, string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return;
            }

            qualifierList.Add(new dtQualifier
            {
                name = CodedDtCode(name, vocCodeSystem.Item216840111388321610),
                value = CodedDtCode(value, vocCodeSystem.Item216840111388321610)
            });
        }

        /// <summary>
        /// Null is returned only when both Code and Description are empty. The emitted code is
        /// FullCode, not the Code that was tested. Qualifiers are optional and stay null by
        /// default.
        /// </summary>
        public static dtCodeQualified CodeQualifiedFromReadCodedItem(ReadCodedItem codedItem, dtQualifier[] qualifiers = null)
        {
            if (codedItem == null)
            {
                return null;
            }

            if (string.IsNullOrEmpty(codedItem.Code) && string.IsNullOrEmpty(codedItem.Description))
            {
                return null;
            }

            return new dtCodeQualified
            {
                codeSystem = Read2,
                code = codedItem.FullCode,
                displayName = codedItem.Description,
                qualifier = qualifiers
            };
        }
        
        /// <summary>
        /// The DrugCode is preferred over the Code. For example, DrugCode "123" with Code "abc"
        /// gives "123" under Snomed; an empty DrugCode with Code "abc" gives "abc" under Read2. If
        /// both are empty but a description exists, the code system becomes UNKNOWN.
        /// </summary>
        public static OpenHR001Allergy AllergyDrugFromCodedItem(DrugCodedItem codedItem)
        {
            if (codedItem == null)
            {
                return null;
            }

            if (string.IsNullOrEmpty(codedItem.Code) && string.IsNullOrEmpty(codedItem.Description))
            {
                return null;
            }

            string code = string.IsNullOrEmpty(codedItem.DrugCode) ? codedItem.Code : codedItem.DrugCode;
            vocCodeSystem codeSystem = string.IsNullOrEmpty(code) ? vocCodeSystem.UNKNOWN : code == codedItem.DrugCode ? Snomed : Read2;
            return new OpenHR001Allergy
            {
                targetDrug = new dtCode
                {
                    codeSystem = codeSystem,
                    code = code,
                    displayName = codedItem.Description
                }
            };
        }

        /// <summary>
        /// Chooses the code the same way as AllergyDrugFromCodedItem but returns a dtCodeQualified
        /// for a medication entry.
        /// </summary>
        private static dtCodeQualified CodeQualifiedFromDrugCodedItem(DrugCodedItem codedItem)
        {
            if (codedItem == null)
            {
                return null;
            }

            if (string.IsNullOrEmpty(codedItem.Code) && string.IsNullOrEmpty(codedItem.Description))
            {
                return null;
            }

            string code = string.IsNullOrEmpty(codedItem.DrugCode) ? codedItem.Code : codedItem.DrugCode;
            dtCodeQualified codeQualified = new dtCodeQualified
            {
                codeSystem = code == codedItem.DrugCode ? Snomed : Read2,
                code = code,
                displayName = codedItem.Description
            };

            // A translation is added only when the Snomed DrugCode was used and a Read2 Code also
            // exists. For example, DrugCode "123" with Code "abc" gives primary code 123 and a
            // Read2 translation of abc.
            if (!string.IsNullOrEmpty(codedItem.Code) && code == codedItem.DrugCode)
            {
                codeQualified.translation = new[]
                {
                    new dtCodeQualified
                    {
                        codeSystem = Read2,
                        code = codedItem.Code,
                        displayName = codedItem.Description
                    }
                };
            }

            return codeQualified;
        }

        /// <summary>
        /// A null date returns a part with precision U, no value and valueSpecified left false.
        /// </summary>
        public static dtDatePart DatePartFromFlexibleDate(FlexibleDate date)
        {
            dtDatePart datePart = new dtDatePart { datepart = vocDatePart.U };
            if (date == null)
            {
                return datePart;
            }

            // The value keeps only the fields the precision covers. For example, 2020-05-17 14:30
            // with Month precision becomes 2020-05-01.
            switch (date.Precision)
            {
                case DatePrecision.Year:
                    datePart.datepart = vocDatePart.Y;
                    datePart.value = new DateTime(date.Value.Year, 1, 1);
                    break;

                case DatePrecision.Month:
                    datePart.datepart = vocDatePart.YM;
                    datePart.value = new DateTime(date.Value.Year, date.Value.Month, 1);
                    break;

                case DatePrecision.Day:
                    datePart.datepart = vocDatePart.YMD;
                    datePart.value = new DateTime(date.Value.Year, date.Value.Month, date.Value.Day);
                    break;

                // Time precision, and any other value, keeps the full date and time to whole
                // seconds; milliseconds are dropped.
                default:
                    datePart.datepart = vocDatePart.YMDT;
                    datePart.value = new DateTime(
                        date.Value.Year,
                        date.Value.Month,
                        date.Value.Day,
                        date.Value.Hour,
                        date.Value.Minute,
                        date.Value.Second);
                    break;
            }
            // Set only on this path so that the serializer writes the value whenever one was
            // computed.
            datePart.valueSpecified = true;

            return datePart;
        }

        /// <summary>
        /// Only observations carry free text. Whitespace-only text gives null, and the text is
        /// passed through untruncated as a single POST entry.
        /// </summary>
        public static OpenHR001EventAssociatedText[] AssociatedFreeText(IEntry entry)
        {
            IObservation observation = entry as IObservation;

            if (observation == null)
            {
                return null;
            }

            if (!string.IsNullOrWhiteSpace(observation.Text))
            {
                return new[]
                {
                    new OpenHR001EventAssociatedText
                    {
                        associatedTextType = vocAssociatedTextType.POST,
                        value = observation.Text
                    }
                };
            }

            return null;
        }

        /// <summary>
        /// Null or empty input gives an empty string, not null. For example, a 650-character text
        /// is cut to its first 600 characters.
        /// </summary>
        private static string TruncateText(string text, int maxLength = 600)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            return (text.Length <= maxLength) ? text : text.Remove(maxLength);
        }

        /// <summary>
        /// Undefined gives null, so no observation is built. Other values are mapped by
        /// ConvertEpisodicity with the Specified flag set.
        /// </summary>
        public static OpenHR001Observation ObservationFromEpisode(Episodicity episode)
        {
            if (episode == Episodicity.Undefined)
            {
                return null;
            }

            return new OpenHR001Observation
            {
                episodicity = ConvertEpisodicity(episode),
                episodicitySpecified = true
            };
        }

        /// <summary>
        /// The text is used as given, with no null check or truncation.
        /// </summary>
        public static OpenHR001Observation ObservationFromTextValue(string textValue)
        {
            return new OpenHR001Observation
            {
                value = new OpenHR001ObservationValue
                {
                    Item = new OpenHR001TextValue
                    {
                        value = textValue
                    }
                }
            };
        }

        /// <summary>
        /// The value is rounded to the item's DecimalPlaces. Convert.ToDecimal throws for NaN or
        /// values beyond decimal's range, and decimal.Round throws for more than 28 places. The
        /// abnormal element is created only when Abnormal is true.
        /// </summary>
        public static OpenHR001Observation ObservationFromNumericValue(ObservationValue observationValue)
        {
            return new OpenHR001Observation
            {
                value = new OpenHR001ObservationValue
                {
                    Item = new OpenHR001NumericValue
                    {
                        value = ConvertToDecimal(observationValue.Value, observationValue.DecimalPlaces),
                        units = observationValue.UnitsOfMeasure
                    }
                },
                abnormal = GetAbnormalFromBool(observationValue.Abnormal)
            };
        }

        private static OpenHR001Abnormal GetAbnormalFromBool(bool abnormal)
        {
            if (!abnormal)
            {
                return null;
            }

            return new OpenHR001Abnormal { value = true };
        }

        public static OpenHR001Medication MedicationFromEntry(IMedication prescription, vocPrescriptionType prescriptionType, string authorisingUser, string enteredByUser)
        {
            // decimal.Round rounds halves to even by default, so a quantity of 2.345 becomes 2.34.
            decimal quantity = decimal.Round(Convert.ToDecimal(prescription.Quantity), 2);
            OpenHR001Medication medicationMessage = new OpenHR001Medication
            {
                dosage = prescription.Dosage,
                quantity = quantity,
                quantityUnit = prescription.Form,
                prescriptionType = prescriptionType
            };
            AddRepeatInformation(medicationMessage, prescription, authorisingUser, enteredByUser);

            return medicationMessage;
        }

        /// <summary>
        /// Does nothing unless the entry is a repeat prescription. Each optional field is set, with
        /// its Specified flag, only when present or positive, so zero day limits are left out.
        /// </summary>
        private static void AddRepeatInformation(OpenHR001Medication medication, IMedication medicationEntry, string authorisingUser, string enteredByUser)
        {
            IRepeatPrescription repeatPrescription = medicationEntry as IRepeatPrescription;

            if (repeatPrescription == null)
            {
                return;
            }

            if (repeatPrescription.RepeatUntilDate != null)
            {
                medication.expiryDate = repeatPrescription.RepeatUntilDate.Value;
                medication.expiryDateSpecified = true;
            }

            if (repeatPrescription.MinDaysBetweenIssues > 0)
            {
                medication.minNextIssueDays = repeatPrescription.MinDaysBetweenIssues;
                medication.minNextIssueDaysSpecified = true;
            }

            if (repeatPrescription.MaxDaysBetweenIssues > 0)
            {
                medication.maxNextIssueDays = repeatPrescription.MaxDaysBetweenIssues;
                medication.maxNextIssueDaysSpecified = true;
            }

            // A missing event date becomes DateTime.MinValue rather than null, because the
            // authorised date is always filled.
            DateTime fromDate = repeatPrescription.EventDate == null ? DateTime.MinValue : repeatPrescription.EventDate.Value;
            // A repeat always gets exactly one authorised-issue record, holding MaxIssues and the
            // two user values.
            medication.authorisedIssues = new[]
            {
                new OpenHR001AuthorisedIssue
                {
                    authorisedDate = fromDate,
                    authorisingUserInRole = authorisingUser,
                    enteredByUserInRole = enteredByUser,
                    authorisedIssues = repeatPrescription.MaxIssues
                }
            };
        }

        /// <summary>
        /// medicationId ties the issue to its parent medication. The form is cut to 600 characters
        /// by TruncateText, and the quantity is rounded as in MedicationFromEntry.
        /// </summary>
        public static OpenHR001MedicationIssue MedicationIssueFromEntry(IPrescription medication, vocPrescriptionType prescriptionType, string medicationId)
        {
            decimal quantity = decimal.Round(Convert.ToDecimal(medication.Quantity), 2);

            return new OpenHR001MedicationIssue
            {
                medication = medicationId,
                dosage = medication.Dosage,
                quantity = quantity,
                quantityUnit = TruncateText(medication.Form),
                prescriptionType = prescriptionType
            };
        }

        /// <summary>
        /// Undefined and any unlisted value map to NONE. ObservationFromEpisode filters Undefined
        /// out before this is reached.
        /// </summary>
        private static vocEpisodicity ConvertEpisodicity(Episodicity episode)
        {
            switch (episode)
            {
                case Episodicity.First:
                    return vocEpisodicity.FIRST;
                case Episodicity.NewEvent:
                    return vocEpisodicity.NEW;
                case Episodicity.Continuing:
                    return vocEpisodicity.EVO;
                case Episodicity.Undefined:
                default:
                    return vocEpisodicity.NONE;
            }
        }

        /// <summary>
        /// A duration is returned only when both times have Time precision.
        /// </summary>
        public static dtDuration GetDuration(FlexibleDate startTime, FlexibleDate endTime)
        {
            if (startTime == null || endTime == null)
            {
                return null;
            }
            if (startTime.Precision != DatePrecision.Time || endTime.Precision != DatePrecision.Time)
            {
                return null;
            }
            // The int cast drops partial minutes, and Math.Abs makes the argument order
            // irrelevant. For example, 10:00:00 to 10:45:50 is 45.83 minutes, which gives 45, and
            // the same holds with the times swapped.
            int minuteDifference = (int)endTime.Value.Subtract(startTime.Value).TotalMinutes;

            return new dtDuration
            {
                unit = vocTimeUnit.N,
                value = Math.Abs(minuteDifference)
            };
        }

        /// <summary>
        /// Applies the same null rules as CodeQualifiedFromReadCodedItem, but the result is a
        /// location type with no qualifiers.
        /// </summary>
        public static OpenHR001LocationType ReadCodedLocationType(ReadCodedItem codedItem)
        {
            // For location, we have to use Read2. V3 isn't valid. 
            if (codedItem == null)
            {
                return null;
            }

            if (string.IsNullOrEmpty(codedItem.Code) && string.IsNullOrEmpty(codedItem.Description))
            {
                return null;
            }

            return new OpenHR001LocationType
            {
                codeSystem = Read2,
                code = codedItem.FullCode,
                displayName = codedItem.Description
            };
        }
        
        public static dtCode CodedDtCode(string displayName, vocCodeSystem codeSystem)
        {
            // Only the system and displayName are set; the code stays unset.
            return new dtCode { codeSystem = codeSystem, displayName = displayName };
        }

        public static dtCode UncodedDtCode(string displayName)
        {
            return CodedDtCode(displayName, vocCodeSystem.UNKNOWN);
        }

        public static decimal ConvertToDecimal(double value, int decimals = 2)
        {
            return decimal.Round(Convert.ToDecimal(value), decimals);
        }

        /// <summary>
        /// With no arguments childLink is an empty array, while an explicit null array leaves it
        /// null.
        /// </summary>
        public static OpenHR001Observation ComplexObservation(params string[] eventGuids)
        {
            return new OpenHR001Observation
            {
                complexObservation = new OpenHR001ComplexObservation
                {
                    childLink = eventGuids
                }
            };
        }

        /// <summary>
        /// The problem and its single event link share eventId. A null endDate leaves endTime null
        /// instead of the U-precision part that DatePartFromFlexibleDate would return.
        /// </summary>
        public static OpenHR001Problem GetProblem(string eventId, FlexibleDate endDate)
        {
            dtDatePart endDatePart = endDate != null ? DatePartFromFlexibleDate(endDate) : null;
            return new OpenHR001Problem
            {
                id = eventId,
                endTime = endDatePart,
                eventLink = new[]
                {
                    new OpenHR001ProblemEventLink
                    {
                        id = eventId
                    }
                }
            };
        }
    }
}

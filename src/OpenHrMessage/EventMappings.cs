/*
 * Builds the event, heading-component and problem lists of an OpenHR health domain from patient
 * record entries. Callers set PatientGuid, OrganisationGuid, MessageTime and Clinicians, then call
 * AddObservation or AddMedication once per entry. Each call builds a base event from fields every
 * entry shares, and a chain of type tests then picks the first handler whose interface the entry
 * implements. That handler sets the event type and payload and may return linked value events that
 * the parent points to by id. SaveToHealthDomain finally copies the accumulated lists into the
 * health domain, and ObservationValue carries one numeric reading with its code, units, precision
 * and abnormal flag.
 */
using System;
using System.Collections.Generic;
using PatientGateway;

namespace OpenHrMessage
{
    public class EventToOpenHrMapper
    {
        /// <summary>
        /// These lists are never cleared, so each SaveToHealthDomain call writes every entry added
        /// since construction.
        /// </summary>
        private readonly List<OpenHR001Component> _components;
        private readonly List<OpenHR001HealthDomainEvent> _events;
        private readonly List<OpenHR001Problem> _problems;

        /// <summary>
        /// The getters are private, so these four values are write-only from outside; CreateEvent
        /// reads them, so they must be set before the first Add call, and a null Clinicians makes
        /// CreateEvent throw NullReferenceException.
        /// </summary>
        public String PatientGuid
        {
            private get;
            set;
        }
        public String OrganisationGuid
        {
            private get;
            set;
        }
        public DateTime MessageTime
        {
            private get;
            set;
        }
        public ClinicianList Clinicians
        {
            private get;
            set;
        }

        public EventToOpenHrMapper()
        {
            _components = new List<OpenHR001Component>();
            _events = new List<OpenHR001HealthDomainEvent>();
            _problems = new List<OpenHR001Problem>();
        }

        public void AddObservation(IObservation entry)
        {
            if (entry == null) return;

            // The base event is built and extended before anything is stored, so when ExtendEvent
            // throws for an unsupported type the lists are left unchanged.
            var hrEvent = CreateEvent(entry);
            // Null for single-event entries, otherwise the child value events that the parent's
            // payload refers to by id.
            var linkedObservations = ExtendEvent(hrEvent, entry);
            var hrHeading = new OpenHR001Component { @event = hrEvent.id, heading = Utils.UncodedDtCode(entry.OpenHrHeading.ToString()) };

            // The parent goes in ahead of its children, so a blood pressure entry adds three
            // consecutive events: parent, systolic, diastolic.
            _events.Add(hrEvent);
            
            if (linkedObservations != null)
            {
                foreach (var hrLinkedObservation in linkedObservations)
                {
                    _events.Add(hrLinkedObservation);
                }
            }

            _components.Add(hrHeading);
            AddProblemToList(entry, hrEvent.id);
        }

        /// <summary>
        /// Only entries that also implement IProblem add a problem record, tied to the new event's
        /// id and carrying the problem's end date.
        /// </summary>
        private void AddProblemToList(IObservation entry, String eventId)
        {
            var problem = entry as IProblem;
            if (problem == null) return;
            _problems.Add(Utils.GetProblem(eventId, problem.EndDate));
        }

        public void AddMedication(IMedication entry)
        {
            if (entry == null) return;

            var hrMedicationEvent = CreateEvent(entry);
            // AddIssueObservation takes an IPrescription and is handed an IAcutePrescription, so
            // every acute entry gets this issue event; its payload later refers back to the
            // medication event's id.
            var hrIssueEvent = entry is IPrescription ? CreateEvent(entry) : null;
            // Throws ArgumentException for a medication that is neither acute nor repeat, before
            // anything is added to the lists.
            ExtendPrescriptionEvent(hrMedicationEvent, hrIssueEvent, entry);
            var hrHeading = new OpenHR001Component { @event = hrMedicationEvent.id, heading = Utils.UncodedDtCode(entry.OpenHrHeading.ToString()) };

            _events.Add(hrMedicationEvent);

            if (hrIssueEvent != null)
            {
                _events.Add(hrIssueEvent);
            }

            _components.Add(hrHeading);
        }

        public void SaveToHealthDomain(OpenHR001HealthDomain healthDomain)
        {
            // Sorts in place with the default comparer, so OpenHR001Component must be comparable
            // or List.Sort throws InvalidOperationException; events and problems keep insertion
            // order. The health domain needs at least one encounter, and only the first one
            // receives components.
            _components.Sort();
            healthDomain.encounter[0].component = _components.ToArray();
            healthDomain.@event = _events.ToArray();
            healthDomain.problem = _problems.ToArray();
        }

        /// <summary>
        /// Sets the fields every event shares: a new id, the patient, the effective time from the
        /// entry's EventDate, MessageTime as availability, and a single organisation. The
        /// authoriser is the entry's clinician looked up with fallback, while entered-by is always
        /// the default clinician. displayTerm copies the code's display name, or stays null when
        /// the entry type yields no code.
        /// </summary>
        private OpenHR001HealthDomainEvent CreateEvent(IEntry entry)
        {
            var readCoded = Utils.CodeQualifiedFromEntryType(entry);
            var displayTerm = readCoded == null ? null : readCoded.displayName;
            return new OpenHR001HealthDomainEvent
            {
                updateMode = vocUpdateMode.add,
                id = Utils.NewGuid(),
                patient = PatientGuid,
                effectiveTime = Utils.DatePartFromFlexibleDate(entry.EventDate),
                availabilityTimeStamp = MessageTime,
                availabilityTimeStampSpecified = true,
                authorisingUserInRole = Clinicians.GetClinicianOrDefault(entry.Clinician),
                enteredByUserInRole = Clinicians.DefaultClinicianGuid,
                code = readCoded,
                displayTerm = displayTerm,
                associatedText = Utils.AssociatedFreeText(entry),
                organisation = new[] { OrganisationGuid },
            };
        }

        private static IEnumerable<OpenHR001HealthDomainEvent> ExtendEvent(OpenHR001Event hrEvent, IEntry entry)
        {
            // Handlers run in this fixed order and the first match wins, so an entry implementing
            // two handled interfaces, say IHeight and IJournalEntry, is mapped only as the earlier
            // one. A handler that does not match returns false without touching the event. Only
            // blood pressure, alcohol and smoking can return linked events.
            if (AddDiagnosis(hrEvent, entry))
            {
                return null;
            }

            OpenHR001HealthDomainEvent[] linkedEvents;
            if (AddBloodPressure(hrEvent, entry, out linkedEvents))
            {
                return linkedEvents;
            }

            if (AddHeight(hrEvent, entry))
            {
                return null;
            }

            if (AddWeight(hrEvent, entry))
            {
                return null;
            }

            if (AddPeakFlow(hrEvent, entry))
            {
                return null;
            }

            if (AddAlcoholStatus(hrEvent, entry, out linkedEvents))
            {
                return linkedEvents;
            }

            if (AddSmokingStatus(hrEvent, entry, out linkedEvents))
            {
                return linkedEvents;
            }

            if (AddImmunisation(hrEvent, entry))
            {
                return null;
            }

            if (AddTestResult(hrEvent, entry))
            {
                return null;
            }

            if (AddNonDrugAllergy(hrEvent, entry))
            {
                return null;
            }

            if (AddDrugAllergy(hrEvent, entry))
            {
                return null;
            }

            if (AddJournalEntry(hrEvent, entry))
            {
                return null;
            }

            throw new ArgumentException(String.Format("Entry of type {0} is not currently supported for OpenHR message", entry.GetType()));
        }

        private static void ExtendPrescriptionEvent(OpenHR001Event hrMedicationEvent, OpenHR001Event hrIssueEvent, IMedication entry)
        {
            // Acute is tested before repeat, so an entry implementing both interfaces is mapped as
            // acute.
            if (AddAcutePrescription(hrMedicationEvent, hrIssueEvent, entry))
            {
                return;
            }

            if (AddRepeatPrescription(hrMedicationEvent, entry))
            {
                return;
            }

            throw new ArgumentException(String.Format("Entry of type {0} is not currently supported for OpenHR message", entry.GetType()));
        }

        private static Boolean AddDiagnosis(OpenHR001Event hrEvent, IEntry entry)
        {
            var diagnosis = entry as IDiagnosis;
            if (diagnosis == null)
            {
                return false;
            }

            hrEvent.eventType = vocEventType.OBS;
            hrEvent.eventTypeSpecified = true;
            hrEvent.Item = Utils.ObservationFromEpisode(diagnosis.Episode);

            return true;
        }

        private static Boolean AddBloodPressure(OpenHR001Event hrEvent, IEntry entry, out OpenHR001HealthDomainEvent[] linkedEvents)
        {
            var bloodPressure = entry as IBloodPressure;
            if (bloodPressure == null)
            {
                linkedEvents = null;
                return false;
            }

            hrEvent.eventType = vocEventType.OBS;
            hrEvent.eventTypeSpecified = true;
            var systolicReadCode = ReadCodedItem.Create("2469.00", "O/E - Systolic BP reading");
            var diastolicReadCode = ReadCodedItem.Create("246A.00", "O/E - Diastolic BP reading");
            // Two child VAL events, one per reading, each with its own code and mm(Hg) units; the
            // parent stays OBS and its payload lists both child ids.
            linkedEvents = new[]
            {
                CreateLinkedValueEvent(hrEvent, ObservationValue.Create(systolicReadCode, bloodPressure.Systolic, "mm(Hg)")),
                CreateLinkedValueEvent(hrEvent, ObservationValue.Create(diastolicReadCode, bloodPressure.Diastolic, "mm(Hg)"))
            };

            hrEvent.Item = Utils.ComplexObservation(new[] { linkedEvents[0].id, linkedEvents[1].id });

            return true;
        }

        /// <summary>
        /// Copies patient, times, users and organisation from the parent so the child is stored
        /// under the same context; organisation is assigned the parent's array instance, not a
        /// copy. The child gets the reading's code and a numeric payload, but no display term or
        /// associated text.
        /// </summary>
        public static OpenHR001HealthDomainEvent CreateLinkedValueEvent(OpenHR001Event hrEvent, ObservationValue observationValue)
        {
            return new OpenHR001HealthDomainEvent
            {
                updateMode = vocUpdateMode.add,
                id = Utils.NewGuid(),
                patient = hrEvent.patient,
                effectiveTime = hrEvent.effectiveTime,
                availabilityTimeStamp = hrEvent.availabilityTimeStamp,
                availabilityTimeStampSpecified = hrEvent.availabilityTimeStampSpecified,
                authorisingUserInRole = hrEvent.authorisingUserInRole,
                enteredByUserInRole = hrEvent.enteredByUserInRole,
                code = Utils.CodeQualifiedFromReadCodedItem(observationValue.ReadCode, null),
                organisation = hrEvent.organisation,
                eventType = vocEventType.VAL,
                eventTypeSpecified = true,
                Item = Utils.ObservationFromNumericValue(observationValue)
            };
        }

        private static Boolean AddHeight(OpenHR001Event hrEvent, IEntry entry)
        {
            var height = entry as IHeight;
            if (height == null)
            {
                return false;
            }

            hrEvent.eventType = vocEventType.VAL;
            hrEvent.eventTypeSpecified = true;
            // The four-argument call selects the double overload, so the value keeps three decimal
            // places, is never flagged abnormal, and carries no code of its own.
            hrEvent.Item = Utils.ObservationFromNumericValue(ObservationValue.Create(null, height.Height, "m", false));

            return true;
        }

        private static Boolean AddWeight(OpenHR001Event hrEvent, IEntry entry)
        {
            var weight = entry as IWeight;
            if (weight == null)
            {
                return false;
            }

            hrEvent.eventType = vocEventType.VAL;
            hrEvent.eventTypeSpecified = true;
            hrEvent.Item = Utils.ObservationFromNumericValue(ObservationValue.Create(null, weight.Weight, "kg", false));

            return true;
        }

        private static Boolean AddAlcoholStatus(OpenHR001Event hrEvent, IEntry entry, out OpenHR001HealthDomainEvent[] linkedEvents)
        {
            var alcohol = entry as IAlcohol;
            if (alcohol == null)
            {
                linkedEvents = null;
                return false;
            }

            hrEvent.eventType = vocEventType.OBS;
            hrEvent.eventTypeSpecified = true;
            var readCodedItem = ReadCodedItem.Create("136..00", "Alcohol consumption");
            // A single child event holds the weekly units and is referenced from the parent's
            // payload.
            linkedEvents = new[] { CreateLinkedValueEvent(hrEvent, ObservationValue.Create(readCodedItem, alcohol.AlcoholUnits, "/week")) };
            hrEvent.Item = Utils.ComplexObservation(new[] { linkedEvents[0].id });

            return true;
        }

        private static Boolean AddSmokingStatus(OpenHR001Event hrEvent, IEntry entry, out OpenHR001HealthDomainEvent[] linkedEvents)
        {
            // Assigned up front so every return path sets the out parameter.
            linkedEvents = null;
            var smoking = entry as ISmoking;
            if (smoking == null)
            {
                return false;
            }

            hrEvent.eventType = vocEventType.OBS;
            hrEvent.eventTypeSpecified = true;
            var readCodedItem = ReadCodeFromSmokingType(smoking);
            if (readCodedItem == null)
            {
                // Smoking still claims the entry here: the event stays OBS with no payload and no
                // linked events, and later handlers never see it.
                return true;
            }

            linkedEvents = new[] { CreateLinkedValueEvent(hrEvent, ObservationValue.Create(readCodedItem, smoking.Amount, "/day")) };
            hrEvent.Item = Utils.ComplexObservation(new[] { linkedEvents[0].id });

            return true;
        }

        private static ReadCodedItem ReadCodeFromSmokingType(ISmoking smoking)
        {
            // For example, a current smoker with Amount 0 gets no consumption value, and neither
            // does a never-smoker recorded with Amount 20.
            if (smoking.Status == SmokingStatus.NeverSmoked || smoking.Amount == 0)
            {
                return null;
            }

            switch (smoking.Smokes)
            {
                case SmokingType.Cigar:
                    return ReadCodedItem.Create("137Y.00", "Cigar consumption");
                case SmokingType.Cigarette:
                    return ReadCodedItem.Create("137X.00", "Cigarette consumption");
                case SmokingType.Tobacco:
                    return ReadCodedItem.Create("137a.00", "Pipe tobacco consumption");
            }

            // Any smoking type other than the three listed also yields no code.
            return null;
        }

        /// <summary>
        /// Only the event type is set; the event keeps just the code and free text that CreateEvent
        /// gave it. AddNonDrugAllergy works the same way.
        /// </summary>
        private static Boolean AddImmunisation(OpenHR001Event hrEvent, IEntry entry)
        {
            if (!(entry is IImmunisation))
            {
                return false;
            }

            hrEvent.eventType = vocEventType.IMM;
            hrEvent.eventTypeSpecified = true;
            return true;
        }

        private static Boolean AddPeakFlow(OpenHR001Event hrEvent, IEntry entry)
        {
            var peakFlow = entry as IPeakExpiratoryFlow;
            if (peakFlow == null)
            {
                return false;
            }

            hrEvent.eventType = vocEventType.VAL;
            hrEvent.eventTypeSpecified = true;

            // Unlike height and weight, the units and abnormal flag come from the entry itself;
            // AddTestResult does the same.
            var value = ObservationValue.Create(null, peakFlow.Value, peakFlow.Measure, peakFlow.Abnormal);
            hrEvent.Item = Utils.ObservationFromNumericValue(value);
            return true;
        }

        private static Boolean AddTestResult(OpenHR001Event hrEvent, IEntry entry)
        {
            var testResult = entry as ITestResult;
            if (testResult == null)
            {
                return false;
            }

            hrEvent.eventType = vocEventType.VAL;
            hrEvent.eventTypeSpecified = true;

            var value = ObservationValue.Create(null, testResult.Value, testResult.Measure, testResult.Abnormal);
            hrEvent.Item = Utils.ObservationFromNumericValue(value);
            return true;
        }

        private static Boolean AddJournalEntry(OpenHR001Event hrEvent, IEntry entry)
        {
            var record = entry as IJournalEntry;
            if (record == null)
            {
                return false;
            }

            // Values within double.Epsilon of zero count as absent: 0.0 gives an OBS event, while
            // 0.5 or -2 gives a VAL event with units and abnormal flag.
            if (Math.Abs(record.Value) <= double.Epsilon)
            {
                // no value, such as a plain note: an observation of its code and text alone
                hrEvent.eventType = vocEventType.OBS;
                hrEvent.eventTypeSpecified = true;
                return true;
            }

            hrEvent.eventType = vocEventType.VAL;
            hrEvent.eventTypeSpecified = true;

            var value = ObservationValue.Create(null, record.Value, record.Measure, record.Abnormal);
            hrEvent.Item = Utils.ObservationFromNumericValue(value);
            return true;
        }

        private static Boolean AddNonDrugAllergy(OpenHR001Event hrEvent, IEntry entry)
        {
            if (!(entry is INonDrugAllergy))
            {
                return false;
            }

            hrEvent.eventType = vocEventType.ALL;
            hrEvent.eventTypeSpecified = true;
            return true;
        }

        private static Boolean AddDrugAllergy(OpenHR001Event hrEvent, IEntry entry)
        {
            var drugAllergy = entry as IDrugAllergy;
            if (drugAllergy == null)
            {
                return false;
            }

            hrEvent.eventType = vocEventType.ALL;
            hrEvent.eventTypeSpecified = true;
            // The allergy payload is built from the entry's drug item.
            hrEvent.Item = Utils.AllergyDrugFromCodedItem(drugAllergy.Drug);

            return true;
        }

        private static Boolean AddRepeatPrescription(OpenHR001Event hrMedicationEvent, IMedication entry)
        {
            var repeatPrescription = entry as IRepeatPrescription;
            if (repeatPrescription == null)
            {
                return false;
            }

            AddMedicationObservation(hrMedicationEvent, repeatPrescription, vocPrescriptionType.R);
            return true;
        }

        private static Boolean AddAcutePrescription(OpenHR001Event hrMedicationEvent, OpenHR001Event hrIssueEvent, IMedication entry)
        {
            var acutePrescription = entry as IAcutePrescription;
            if (acutePrescription == null)
            {
                return false;
            }

            AddMedicationObservation(hrMedicationEvent, acutePrescription, vocPrescriptionType.A);
            AddIssueObservation(hrIssueEvent, acutePrescription, vocPrescriptionType.A, hrMedicationEvent.id);
            return true;
        }

        /// <summary>
        /// Type A is passed for acute and R for repeat, and the payload reuses the users that
        /// CreateEvent already set on the event.
        /// </summary>
        private static void AddMedicationObservation(OpenHR001Event hrMedicationEvent, IMedication medication, vocPrescriptionType prescriptionType)
        {
            hrMedicationEvent.eventType = vocEventType.MED;
            hrMedicationEvent.eventTypeSpecified = true;
            hrMedicationEvent.Item = Utils.MedicationFromEntry(medication, prescriptionType, hrMedicationEvent.authorisingUserInRole, hrMedicationEvent.enteredByUserInRole);
        }

        private static void AddIssueObservation(OpenHR001Event hrIssueEvent, IPrescription issue, vocPrescriptionType prescriptionType, String medicationId)
        {
            hrIssueEvent.eventType = vocEventType.ISS;
            hrIssueEvent.eventTypeSpecified = true;
            // medicationId links the issue to its medication event.
            hrIssueEvent.Item = Utils.MedicationIssueFromEntry(issue, prescriptionType, medicationId);
        }
    }

    /// <summary>
    /// Instances come only from the Create overloads; ReadCode is null for readings that rely on
    /// their event's own code. DecimalPlaces is the one property callers can change after creation.
    /// </summary>
    public class ObservationValue
    {
        public ReadCodedItem ReadCode { get; private set; }
        public double Value { get; private set; }
        public int DecimalPlaces { get; set; }
        public string UnitsOfMeasure { get; private set; }
        public Boolean Abnormal { get; private set; }

        private ObservationValue(ReadCodedItem readCode, double value, string unitsOfMeasure, Boolean abnormal)
        {
            ReadCode = readCode;
            Value = value;
            UnitsOfMeasure = unitsOfMeasure;
            DecimalPlaces = 3;
            Abnormal = abnormal;
        }

        public static ObservationValue Create(ReadCodedItem readCode, Double value, String unitsOfMeasure, Boolean abnormal = false)
        {
            return new ObservationValue(readCode, value, unitsOfMeasure, abnormal);
        }

        /// <summary>
        /// Overload choice follows the arguments: Create(code, 20, "/day") picks this one with 0
        /// decimal places and no abnormal flag, while Create(code, 1.75, "m") or any four-argument
        /// call picks the double overload with 3.
        /// </summary>
        public static ObservationValue Create(ReadCodedItem readCode, int value, String unitsOfMeasure)
        {
            return new ObservationValue(readCode, value, unitsOfMeasure, false) { DecimalPlaces = 0 };
        }
    }
}

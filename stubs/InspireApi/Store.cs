// Part of the stand-in for the Inspire API server (see Server.cs): the seed data and what the app sends, kept in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using InspireData.Home;
using InspireShared.CentaurModels;
using InspireShared.dto;
using InspireShared.SimsModels;
using Newtonsoft.Json;

namespace InspireApi
{
    /// <summary>
    /// A seed item dated a number of days from today
    /// </summary>
    public class Dated<T>
    {
        public int InDays { get; set; }
        public T Item { get; set; }
    }

    public class SeedUser
    {
        public string UserName { get; set; }
        public string IdToken { get; set; }
        public string CaseId { get; set; }
        public string Arm { get; set; }
        public int Period { get; set; } = 1;
        public string SurveyLink { get; set; }
        public List<Dated<CentaurAppointment>> Appointments { get; set; } = new List<Dated<CentaurAppointment>>();
        public List<Dated<CentaurObservation>> Observations { get; set; } = new List<Dated<CentaurObservation>>();

        [JsonIgnore]
        public SurveyDto Survey { get; set; }

        [JsonIgnore]
        public Cognitos Cognito { get; set; }
    }

    public class Seed
    {
        public List<SeedUser> Users { get; set; }
        public List<TableUpdates> TableUpdates { get; set; }
        public List<Sets> Sets { get; set; }
        public List<MhapItems> MhapItems { get; set; }
        public List<MhapItemLinks> MhapItemLinks { get; set; }
        public List<SetsParentChild> SetsParentChild { get; set; }
        public Dictionary<string, List<LookUp4DDsDto>> Lookups { get; set; }

        /// <summary>
        /// Normal range of a test by MhapItems ID: low and high of the value, then of the second value
        /// </summary>
        public Dictionary<int, decimal[]> Ranges { get; set; }

        /// <summary>
        /// The cards each patient gets every day
        /// </summary>
        public List<DailyTaskCard> DailyTaskCards { get; set; }
    }

    public class Store
    {
        public readonly Seed Seed;
        public readonly List<CentaurPatient> Patients = new List<CentaurPatient>();
        public readonly List<CentaurAppointment> Appointments = new List<CentaurAppointment>();
        public readonly List<CentaurObservation> Observations = new List<CentaurObservation>();
        public readonly List<CentaurCondition> Conditions = new List<CentaurCondition>();
        public readonly List<CentaurQuestionResponse> Responses = new List<CentaurQuestionResponse>();
        public readonly List<CentaurGoal> Goals = new List<CentaurGoal>();
        public readonly List<UserAttributeValues> Attributes = new List<UserAttributeValues>();
        public readonly List<DeviceInfo> Devices = new List<DeviceInfo>();
        public readonly List<UsageTracking> Usage = new List<UsageTracking>();
        public readonly List<ErrorLog> Errors = new List<ErrorLog>();

        /// <summary>
        /// REDCap completion dates by "caseId/periodName"
        /// </summary>
        public readonly Dictionary<string, string> SurveyCompletions = new Dictionary<string, string>();

        readonly Dictionary<string, List<DailyTaskCard>> cards = new Dictionary<string, List<DailyTaskCard>>();
        int lastId = 100;

        public Store(string seedPath)
        {
            Seed = JsonConvert.DeserializeObject<Seed>(File.ReadAllText(seedPath));
            foreach (var user in Seed.Users)
            {
                user.Survey = new SurveyDto
                {
                    PatientProtocol = new PatientProtocols { PatientCaseId = int.Parse(user.CaseId), CurrentPeriod = user.Period },
                    PatientProtocol9819 = new PatientProtocols9819 { Period = user.Period, SurveyExpires = DateTime.Today.AddDays(30) }
                };
                foreach (var appointment in user.Appointments)
                {
                    appointment.Item.PatientId = int.Parse(user.CaseId);
                    appointment.Item.StartDate = DateTime.Today.AddDays(appointment.InDays).AddHours(10);
                    Save(Appointments, appointment.Item);
                }
                foreach (var observation in user.Observations)
                {
                    observation.Item.CaseId = int.Parse(user.CaseId);
                    observation.Item.Date = DateTime.Today.AddDays(observation.InDays);
                    AddObservation(observation.Item);
                }
            }
        }

        public int NextId() => ++lastId;

        public SeedUser User(string caseId) => Seed.Users.FirstOrDefault(u => u.CaseId == caseId);

        /// <summary>
        /// Adds an item without an Id under a new one, or replaces the stored item with the same Id.
        /// </summary>
        public T Save<T>(List<T> list, T item)
        {
            var idProperty = typeof(T).GetProperty("Id");
            var id = (string)idProperty.GetValue(item);
            if (string.IsNullOrEmpty(id))
            {
                idProperty.SetValue(item, NextId().ToString());
            }
            else
            {
                list.RemoveAll(x => (string)idProperty.GetValue(x) == id);
            }
            list.Add(item);
            return item;
        }

        /// <summary>
        /// Stores a result under the MhapItems item of its title, read against the item's normal range
        /// (both values for a two-value test) or, for a cancer exam, by the result named.
        /// </summary>
        public CentaurObservation AddObservation(CentaurObservation observation)
        {
            var item = Seed.MhapItems.FirstOrDefault(i => i.Title == observation.Type);
            if (item != null)
            {
                observation.MhapItemsId = item.ID.ToString();
                observation.UnitOfMeasure = item.UnitOfMeasure;

                bool? normal = null;
                if (Seed.Ranges.TryGetValue(item.ID, out var range))
                {
                    normal = InRange(observation.Value, range[0], range[1])
                        && (string.IsNullOrEmpty(observation.Value2) || range.Length < 4 || InRange(observation.Value2, range[2], range[3]));
                }
                else if (item.ItemType == "CancerExam" && (observation.Value == "Normal" || observation.Value == "Abnormal"))
                {
                    normal = observation.Value == "Normal";
                }

                observation.Interpretation = normal == null ? null : normal.Value ? "Normal" : "Abnormal";
                observation.Advice = normal == null ? item.AdviceOther : normal.Value ? item.AdviceNormal : item.AdviceAbnormal;
            }
            return Save(Observations, observation);
        }

        static bool InRange(string value, decimal low, decimal high)
        {
            return decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out var number) && number >= low && number <= high;
        }

        public IEnumerable<CentaurObservation> ObservationsOf(string caseId) => Observations.Where(o => o.CaseId.ToString() == caseId);

        /// <summary>
        /// Results of one item, newest first (of one day, the last entered first).
        /// </summary>
        public IEnumerable<CentaurObservation> ResultsOf(string caseId, string mhapItemId) =>
            ObservationsOf(caseId).Where(o => o.MhapItemsId == mhapItemId).Reverse().OrderByDescending(o => o.Date);

        public IEnumerable<CentaurAppointment> BookedFor(string caseId) =>
            Appointments.Where(a => a.PatientId.ToString() == caseId && a.Status != InspireShared.CentaurModels.AppointmentStatus.Cancelled).OrderBy(a => a.StartDate);

        /// <summary>
        /// One row per plan item (the daily mood check-in is none): its latest result and, for a yearly item, when the next
        /// is due and whether it is due now.
        /// </summary>
        public List<CentaurObservation> Plan(string caseId)
        {
            return Seed.MhapItems.Where(item => item.ItemType != "Mood").Select(item =>
            {
                var latest = ResultsOf(caseId, item.ID.ToString()).FirstOrDefault();
                var row = latest == null
                    ? new CentaurObservation { CaseId = int.Parse(caseId), Type = item.Title, MhapItemsId = item.ID.ToString() }
                    : (CentaurObservation)latest.Clone();
                if (item.IsAnnual == "Yes")
                {
                    row.NextTestDueDate = latest?.Date.AddYears(1);
                    row.isDue = latest == null || row.NextTestDueDate <= DateTime.Today;
                }
                return row;
            }).ToList();
        }

        /// <summary>
        /// Today's cards of a patient, made from the seed's the first time they are asked for on a day.
        /// </summary>
        public List<DailyTaskCard> Cards(string caseId)
        {
            var key = caseId + DateTime.Today.ToString("/yyyy-MM-dd");
            if (!cards.TryGetValue(key, out var list))
            {
                cards[key] = list = JsonConvert.DeserializeObject<List<DailyTaskCard>>(JsonConvert.SerializeObject(Seed.DailyTaskCards));
                foreach (var card in list)
                {
                    var appointment = BookedFor(caseId).FirstOrDefault(a => a.Id == card.AppointmentId?.ToString());
                    card.CaseId = int.Parse(caseId);
                    card.LastModifiedDate = DateTime.Now;
                    card.AppointmentId = appointment == null ? null : card.AppointmentId;
                    card.AppointmentDateTime = appointment?.StartDate.DateTime;
                }
            }
            return list;
        }

        public DailyTaskCard Card(string caseId, string cardName) => Cards(caseId).FirstOrDefault(c => c.CardName == cardName);

        /// <summary>
        /// Marks the card a result or appointment was entered from as done.
        /// </summary>
        public void CompleteCard(string caseId, string cardName)
        {
            var card = Card(caseId, cardName);
            if (card != null)
            {
                card.IsCompleted = true;
                card.LastModifiedDate = DateTime.Now;
            }
        }

        public string PeriodName(SeedUser user) =>
            Seed.Lookups["Redcap9819Period"].First(x => x.Code == "Period" + user.Survey.PatientProtocol.CurrentPeriod).Description;
    }
}

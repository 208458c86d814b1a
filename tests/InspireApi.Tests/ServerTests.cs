using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using InspireData.Home;
using InspireShared.CentaurModels;
using InspireShared.dto;
using InspireShared.SimsModels;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json;
using Xunit;
using AppointmentStatus = InspireShared.CentaurModels.AppointmentStatus;
using Goal = Hl7.Fhir.Model.Goal;

namespace InspireApi.Tests
{
    // Each test starts its own server from the shipped seed, on a free port of 127.0.0.1.
    public class ServerTests : IAsyncLifetime
    {
        WebApplication app;
        HttpClient client;

        public async Task InitializeAsync()
        {
            app = Server.Build("--port", "0");
            await app.StartAsync();
            client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }) { BaseAddress = new Uri(app.Urls.First()) };
        }

        public async Task DisposeAsync()
        {
            client.Dispose();
            await app.DisposeAsync();
        }

        async Task<T> Call<T>(string verb, string path, object body = null)
        {
            var request = new HttpRequestMessage(new HttpMethod(verb), path);
            if (body != null)
            {
                request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            }
            var response = await client.SendAsync(request);
            Assert.True(response.IsSuccessStatusCode, $"{verb} {path}: {response.StatusCode}");
            return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
        }

        async Task<string> SignIn(string userName)
        {
            var response = await client.GetAsync($"/login?response_type=token&client_id=app&redirect_uri=https://portal.example&username={userName}");
            Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
            var location = response.Headers.Location.OriginalString;
            Assert.StartsWith("https://portal.example#", location);
            var idToken = location.Substring(location.IndexOf("id_token=") + 9).Split('&')[0];
            Assert.True(idToken.Length > 10, "CognitoViewModel takes only a token longer than 10 characters");
            return idToken;
        }

        [Fact]
        public async Task SignInMapsTheUserToCaseIdAndStudyArm()
        {
            var form = await client.GetStringAsync("/login?response_type=token&client_id=app&redirect_uri=https://portal.example");
            Assert.Contains("name=\"username\"", form);
            Assert.Contains("value=\"https://portal.example\"", form);

            var info = await Call<CognitosDto>("POST", "/public/cognitos?idToken=" + await SignIn("intervention"));
            Assert.Equal("1002", info.CaseId);
            Assert.False(string.IsNullOrEmpty(info.InspireToken));
            Assert.Equal("Intervention", await Call<string>("GET", "/survey/status/1002"));
            Assert.Equal("Control", await Call<string>("GET", "/survey/status/1001"));

            var unknown = await Call<CognitosDto>("POST", "/public/cognitos?idToken=" + await SignIn("nobody"));
            Assert.Equal("0", unknown.CaseId);

            var logout = await client.GetAsync("/logout?response_type=token&client_id=app&redirect_uri=https://portal.example");
            Assert.StartsWith("/login?", logout.Headers.Location.OriginalString);
        }

        [Fact]
        public async Task TablesDownloadWithinTheAppsCapAndDateTheLocalCopy()
        {
            foreach (var table in new[] { "TableUpdates", "Sets", "MhapItems", "MhapItemLinks", "SetsParentChild" })
            {
                var json = await client.GetStringAsync("/phone/GetDataByTableName?tablename=" + table);
                Assert.True(json.Length < 256000, table);
            }

            // The app dates its copy by the first TableUpdates row: it must be the newest, or every sign-in downloads again.
            var updates = await Call<List<TableUpdates>>("GET", "/phone/GetDataByTableName?tablename=TableUpdates");
            Assert.Equal(await Call<DateTime>("GET", "/phone/LastTableUpdate"), updates[0].LastUpdated);

            var sets = await Call<List<Sets>>("GET", "/phone/GetDataByTableName?tablename=Sets");
            var items = await Call<List<MhapItems>>("GET", "/phone/GetDataByTableName?tablename=MhapItems");
            foreach (var name in new[] { "Bothers", "MoodControl", "SmallStepCategory", "SmallStep", "SmallStepBody", "SmallStepResult", "ChallengeTip",
                "TipFilters", "Contacts", "MhapFilters", "CompleteIcon", "BatchCards", "ExamResult", "ProductionUrl", "SliderRangeText", "RedcapCompleteURL" })
            {
                Assert.Contains(sets, s => s.SetName == name);
            }
            Assert.Equal(6, sets.Count(s => s.SetName == "Contacts"));
            Assert.Equal("Nothing is bothering me", sets.Single(s => s.ID == 36).Title);
            Assert.Equal("Due", sets.Single(s => s.ID == (int)Enums.PlanType.IsDue).Title);
            Assert.Contains(items, i => i.Title == "Mood");
        }

        [Fact]
        public async Task ResultsAreStoredReadAndCompleteTheirCard()
        {
            var today = DateTime.Today;
            await Call<CentaurObservation>("POST", "centaur/Observation?cardName=DailyTaskCard1",
                new CentaurObservation { CaseId = 1002, Type = "Blood pressure", Value = "150", Value2 = "95", Date = today });
            await Call<CentaurObservation>("POST", "centaur/Observation?cardName=MoodSlider",
                new CentaurObservation { CaseId = 1002, Type = "Mood", Value = "4", Date = today });

            var history = await Call<List<CentaurObservation>>("GET", "centaur/ObservationByPatient?caseId=1002&mhapItemId=1&maxRows=10");
            Assert.Equal("150", history[0].Value);
            Assert.Equal("Abnormal", history[0].Interpretation);
            Assert.Equal("mmHg", history[0].UnitOfMeasure);
            Assert.Equal(2, history.Count);
            Assert.Equal("Abnormal", (await Call<CentaurObservation>("POST", "centaur/Observation",
                new CentaurObservation { CaseId = 1002, Type = "Blood pressure", Value = "120", Value2 = "85", Date = today })).Interpretation);
            Assert.Equal("Normal", (await Call<CentaurObservation>("POST", "centaur/Observation",
                new CentaurObservation { CaseId = 1002, Type = "Mammogram", Value = "Normal", Date = today })).Interpretation);

            var moods = await Call<List<CentaurObservation>>("GET", $"centaur/ObservationByPatientMoodByMonthYear?caseId=1002&date={today:yyyy-MM}");
            Assert.Equal("4", moods.Last().Value);

            var cards = await Call<List<DailyTaskCard>>("GET", "home/patient/dailyTaskCards/1002");
            Assert.True(cards.Single(c => c.CardName == "DailyTaskCard1").IsCompleted);
            Assert.True(cards.Single(c => c.CardName == DailyTaskCardName.MoodSlider.ToString()).IsCompleted);
            Assert.False(cards.Single(c => c.CardType == DailyTaskCardType.ChallengeTip).IsCompleted);

            await Call<string>("PUT", "/home/patient/remindMeLater/1002?cardName=DailyTaskCard4&remindMeLater=True");
            cards = await Call<List<DailyTaskCard>>("GET", "home/patient/dailyTaskCards/1002");
            Assert.True(cards.Single(c => c.CardName == "DailyTaskCard4").RemindMeLater);

            var plan = await Call<List<CentaurObservation>>("GET", "report/mhapitemsandobservations?caseId=1002");
            var bloodPressure = plan.Single(o => o.MhapItemsId == "1");
            Assert.Equal("120", bloodPressure.Value);
            Assert.False(bloodPressure.isDue);
            Assert.True(plan.Single(o => o.MhapItemsId == "2").isDue); // the seed's LDL result is over a year old
        }

        [Fact]
        public async Task GoalsAreFoundByTheirStatusName()
        {
            var goal = await Call<CentaurGoal>("POST", "centaur/Goal",
                new CentaurGoal { CaseId = "1002", IdentifierId = "1", Title = "Take a short walk", Status = Goal.GoalLifecycleStatus.Planned });
            var planned = await Call<List<CentaurGoal>>("GET", $"centaur/GoalByCaseID?caseId=1002&status={Goal.GoalLifecycleStatus.Planned}");
            Assert.Equal(goal.Id, planned.Single().Id);

            goal.Status = Goal.GoalLifecycleStatus.Completed;
            goal.Outcome = "Better";
            await Call<CentaurGoal>("PUT", "centaur/Goal", goal);
            Assert.Empty(await Call<List<CentaurGoal>>("GET", "centaur/GoalByCaseID?caseId=1002&status=Planned"));
            Assert.Equal("Better", (await Call<List<CentaurGoal>>("GET", "centaur/GoalByCaseID?caseId=1002&status=Completed")).Single().Outcome);
        }

        [Fact]
        public async Task AppointmentsAreSavedEditedAndCancelled()
        {
            var added = await Call<CentaurAppointment>("POST", "centaur/Appointment/?cardName=DailyTaskCard2", new CentaurAppointment
            {
                ServiceTypeId = "2", ServiceTypeTable = "Sets", StartDate = DateTime.Today.AddDays(1).AddHours(9), PatientId = 1002, Status = AppointmentStatus.Queued
            });
            Assert.Equal("2", (await Call<CentaurAppointment>("GET", "centaur/Appointment/" + added.Id)).ServiceTypeId);

            added.Location = "Main Street";
            await Call<CentaurAppointment>("PUT", "centaur/Appointment/" + added.Id, added);
            var upcoming = await Call<List<CentaurAppointment>>("GET", "centaur/AllAppointmentsByPatient?caseId=1002");
            Assert.Equal("Main Street", upcoming.Single(a => a.Id == added.Id).Location);
            Assert.True(upcoming.SequenceEqual(upcoming.OrderBy(a => a.StartDate)));
            Assert.True((await Call<List<DailyTaskCard>>("GET", "home/patient/dailyTaskCards/1002")).Single(c => c.CardName == "DailyTaskCard2").IsCompleted);

            added.Status = AppointmentStatus.Cancelled;
            await Call<CentaurAppointment>("PUT", "centaur/Appointment/" + added.Id, added);
            Assert.DoesNotContain(await Call<List<CentaurAppointment>>("GET", "centaur/AllAppointmentsByPatient?caseId=1002"), a => a.Id == added.Id);
            Assert.DoesNotContain(await Call<List<CentaurAppointment>>("GET", $"centaur/AppointmentsByPatient?caseId=1002&date={added.StartDate.DateTime}&interval=m"),
                a => a.Id == added.Id);
        }

        [Fact]
        public async Task OwnItemsAndSettingsAreKept()
        {
            var bother = await Call<CentaurCondition>("POST", "centaur/Condition", new CentaurCondition { CaseId = "1002", Text = "Traffic" });
            bother.Text = "Noisy neighbours";
            await Call<CentaurCondition>("PUT", "centaur/Condition/", bother);
            await Call<CentaurCondition>("POST", "centaur/Condition", new CentaurCondition { CaseId = "1002", Text = "Stretch", Type = "SmallStep" });
            Assert.Equal("Noisy neighbours", (await Call<List<CentaurCondition>>("GET", "centaur/ConditionByCaseId?caseId=1002&type=Bothers&maxRows=")).Single().Text);
            await client.DeleteAsync("centaur/Condition/" + bother.Id);
            Assert.Empty(await Call<List<CentaurCondition>>("GET", "centaur/ConditionByCaseId?caseId=1002&type=Bothers&maxRows="));

            Assert.Null(await Call<UserAttributeValues>("GET", "user/GetAttributeById?caseid=1002&attributeid=5"));
            var note = await Call<UserAttributeValues>("POST", "user/attribute", new UserAttributeValues { CaseId = 1002, AttributeId = 5, Value = "first" });
            note.Value = "second";
            await Call<UserAttributeValues>("PUT", "user/attribute", note);
            Assert.Equal("second", (await Call<UserAttributeValues>("GET", "user/GetAttributeById?caseid=1002&attributeid=5")).Value);

            await Call<PatientProtocols>("PUT", "user/PromoEmail?caseId=1002&stopPromoEmail=False", null);
            Assert.False(await Call<bool>("GET", "user/GetPromoEmail?caseid=1002"));
        }

        [Fact]
        public async Task SurveySubmittedOnTheRedcapPageIsSeenAsCompleted()
        {
            var survey = await Call<SurveyDto>("GET", "survey/1003");
            var period = (await Call<List<LookUp4DDsDto>>("GET", "/public/lookups?setName=Redcap9819Period"))
                .Single(x => x.Code == "Period" + survey.PatientProtocol.CurrentPeriod).Description;
            Assert.Null(await Call<string>("GET", $"redcap/GetCompletionDate?caseId=1003&periodName={period}"));

            Assert.StartsWith(client.BaseAddress.ToString(), survey.RedcapSurveyLink);
            Assert.Contains("<form", await client.GetStringAsync(survey.RedcapSurveyLink));
            await client.PostAsync(survey.RedcapSurveyLink, null);
            Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), await Call<string>("GET", $"redcap/GetCompletionDate?caseId=1003&periodName={period}"));

            Assert.True(await Call<bool>("GET", "/survey/complete/1003"));
            Assert.NotNull((await Call<SurveyDto>("GET", "survey/1003")).PatientProtocol9819.CompletedDate);
        }
    }
}

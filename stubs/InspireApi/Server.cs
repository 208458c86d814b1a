// Stand-in for the outside servers the phone app (002) talks to: the Inspire API (ApiService.apiBase), the
// Cognito hosted sign-in page, the REDCap survey page and the study's resources page. It answers from seed.json
// and from what the app sends, kept in memory while it runs, in the app's own JSON shapes (Newtonsoft, enums as integers).
// Start: dotnet run --project stubs/InspireApi [-- --port 5080]; it listens on 127.0.0.1 only.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using InspireShared.CentaurModels;
using InspireShared.dto;
using InspireShared.SimsModels;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace InspireApi
{
    public static class Server
    {
        public static void Main(string[] args)
        {
            Build(args).Run();
        }

        public static WebApplication Build(params string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
            var store = new Store(Path.Combine(AppContext.BaseDirectory, "seed.json"));
            builder.Services.AddSingleton(store);
            var app = builder.Build();
            app.Urls.Add("http://127.0.0.1:" + (app.Configuration["port"] ?? "5080"));

            var gate = new SemaphoreSlim(1);
            app.Use(async (context, next) =>
            {
                await gate.WaitAsync();
                try { await next(); } finally { gate.Release(); }
            });

            // Sign-in page: a user name in, the app's redirect address out, with the tokens in its fragment.
            app.MapGet("/login", (HttpContext c) =>
            {
                var userName = Query(c, "username");
                if (string.IsNullOrEmpty(userName))
                {
                    var fields = string.Concat(c.Request.Query.Where(q => q.Key != "username").Select(q =>
                        $"<input type=\"hidden\" name=\"{WebUtility.HtmlEncode(q.Key)}\" value=\"{WebUtility.HtmlEncode(q.Value)}\">"));
                    return Page("Sign in", $"<form method=\"get\" action=\"/login\">{fields}<label>User name <input name=\"username\"></label> <button type=\"submit\">Sign in</button></form>");
                }
                var user = store.Seed.Users.FirstOrDefault(u => u.UserName.Equals(userName, StringComparison.OrdinalIgnoreCase));
                var idToken = user?.IdToken ?? "id-token-unknown-" + Uri.EscapeDataString(userName);
                return Results.Redirect($"{Query(c, "redirect_uri")}#id_token={idToken}&access_token=access-token-{Guid.NewGuid():N}&token_type=Bearer&expires_in=3600");
            });
            app.MapGet("/logout", (HttpContext c) => Results.Redirect("/login" + c.Request.QueryString));

            app.MapPost("/public/cognitos", (HttpContext c) =>
            {
                var user = store.Seed.Users.FirstOrDefault(u => u.IdToken == Query(c, "idToken"));
                return Json(new CognitosDto
                {
                    CaseId = user?.CaseId ?? "0",
                    UserName = user?.UserName,
                    InspireToken = user == null ? null : Guid.NewGuid().ToString("N"),
                    TokenExpires = 3600
                });
            });
            app.MapPut("/home/patient/loginDate/{caseId}", (string caseId) =>
            {
                var user = store.User(caseId);
                if (user == null) return Results.NotFound();
                user.Cognito ??= new Cognitos { CognitoName = user.UserName, PatientCaseId = int.Parse(caseId), CreatedDate = DateTime.Now, FirstLoginDate = DateTime.Now };
                user.Cognito.LastLoginDate = DateTime.Now;
                return Json(user.Cognito);
            });
            app.MapPost("/centaur/Patient", async (HttpContext c) =>
            {
                var patient = await Body<CentaurPatient>(c);
                store.Patients.RemoveAll(p => p.CaseId == patient.CaseId);
                store.Patients.Add(patient);
                return Json(patient);
            });

            // Reference tables the app copies into its local database when they are newer than its copy.
            app.MapGet("/phone/LastTableUpdate", () => Json(store.Seed.TableUpdates.Max(t => t.LastUpdated)));
            app.MapGet("/phone/GetDataByTableName", (HttpContext c) => Query(c, "tablename") switch
            {
                "TableUpdates" => Json(store.Seed.TableUpdates),
                "Sets" => Json(store.Seed.Sets),
                "MhapItems" => Json(store.Seed.MhapItems),
                "MhapItemLinks" => Json(store.Seed.MhapItemLinks),
                "SetsParentChild" => Json(store.Seed.SetsParentChild),
                _ => Results.NotFound()
            });
            app.MapGet("/public/lookups", (HttpContext c) =>
                Json(store.Seed.Lookups.TryGetValue(Query(c, "setName") ?? "", out var lookups) ? lookups : new System.Collections.Generic.List<LookUp4DDsDto>()));

            // User settings, device and telemetry
            app.MapGet("/user/GetAttributeById", (HttpContext c) =>
                Json(store.Attributes.LastOrDefault(a => a.CaseId.ToString() == Query(c, "caseid") && a.AttributeId.ToString() == Query(c, "attributeid"))));
            app.MapMethods("/user/attribute", new[] { "POST", "PUT" }, async (HttpContext c) =>
            {
                var value = await Body<UserAttributeValues>(c);
                if (c.Request.Method == "POST") value.UserAttributeValueId = store.NextId();
                store.Attributes.RemoveAll(a => a.UserAttributeValueId == value.UserAttributeValueId);
                store.Attributes.Add(value);
                return Json(value);
            });
            app.MapGet("/user/GetPromoEmail", (HttpContext c) =>
                store.User(Query(c, "caseid")) is SeedUser user ? Json(user.Survey.PatientProtocol.StopPromoEmail ?? true) : Results.NotFound());
            app.MapPut("/user/PromoEmail", (HttpContext c) =>
            {
                var user = store.User(Query(c, "caseId"));
                if (user == null) return Results.NotFound();
                user.Survey.PatientProtocol.StopPromoEmail = bool.Parse(Query(c, "stopPromoEmail"));
                return Json(user.Survey.PatientProtocol);
            });
            app.MapGet("/Device/GetDeviceInfoByInstallId", (HttpContext c) =>
                Json(store.Devices.FirstOrDefault(d => d.InstallId == Query(c, "installId") && d.CaseId.ToString() == Query(c, "caseId"))));
            app.MapPost("/Device/DeviceInfo", async (HttpContext c) =>
            {
                var device = await Body<DeviceInfo>(c);
                device.ID = store.NextId();
                store.Devices.Add(device);
                return Json(device);
            });
            app.MapPost("/user/usageTracking", async (HttpContext c) =>
            {
                var usage = await Body<UsageTracking>(c);
                usage.Id = store.NextId();
                usage.Created = DateTime.Now;
                store.Usage.Add(usage);
                return Json(usage);
            });
            app.MapPost("/phone/errorLog", async (HttpContext c) =>
            {
                var error = await Body<ErrorLog>(c);
                store.Errors.Add(error);
                return Json(error);
            });

            // Today feed
            app.MapGet("/home/patient/dailyTaskCards/{caseId}", (string caseId) => Json(store.Cards(caseId)));
            app.MapPut("/home/patient/dailyTaskCardCompleted/{caseId}", (string caseId, HttpContext c) =>
                MarkCard(store.Card(caseId, Query(c, "cardName")), card => card.IsCompleted = bool.Parse(Query(c, "completed"))));
            app.MapPut("/home/patient/remindMeLater/{caseId}", (string caseId, HttpContext c) =>
                MarkCard(store.Card(caseId, Query(c, "cardName")), card => card.RemindMeLater = bool.Parse(Query(c, "remindMeLater"))));

            // Appointments; one entered from a card marks the card done.
            app.MapGet("/centaur/AllAppointmentsByPatient", (HttpContext c) =>
                Json(store.BookedFor(Query(c, "caseId")).Where(a => a.StartDate >= DateTime.Today)));
            app.MapGet("/centaur/AppointmentsByPatient", (HttpContext c) =>
            {
                var month = DateTime.Parse(Query(c, "date"));
                return Json(store.BookedFor(Query(c, "caseId")).Where(a => a.StartDate.Year == month.Year && a.StartDate.Month == month.Month));
            });
            app.MapGet("/centaur/Appointment/{id}", (string id) => Json(store.Appointments.FirstOrDefault(a => a.Id == id)));
            app.MapPost("/centaur/Appointment", async Task<IResult> (HttpContext c) => await SaveAppointment(store, c, null));
            app.MapPut("/centaur/Appointment/{id}", (string id, HttpContext c) => SaveAppointment(store, c, id));

            // Results; a mood or test result entered from a card marks the card done.
            app.MapPost("/centaur/Observation", async (HttpContext c) =>
            {
                var observation = await Body<CentaurObservation>(c);
                store.CompleteCard(observation.CaseId.ToString(), Query(c, "cardName"));
                return Json(store.AddObservation(observation));
            });
            app.MapGet("/centaur/ObservationByPatientMoodByMonthYear", (HttpContext c) =>
            {
                var month = DateTime.ParseExact(Query(c, "date"), "yyyy-MM", System.Globalization.CultureInfo.InvariantCulture);
                return Json(store.ObservationsOf(Query(c, "caseId"))
                    .Where(o => o.Type == "Mood" && o.Date.Year == month.Year && o.Date.Month == month.Month).OrderBy(o => o.Date));
            });
            app.MapGet("/centaur/ObservationByPatient", (HttpContext c) =>
                Json(store.ResultsOf(Query(c, "caseId"), Query(c, "mhapItemId")).Take(MaxRows(c))));
            app.MapGet("/report/mhapitemsandobservations", (HttpContext c) => Json(store.Plan(Query(c, "caseId"))));

            // Mood flow: own bothers and small steps, answers and goals
            app.MapGet("/centaur/ConditionByCaseId", (HttpContext c) =>
                Json(store.Conditions.Where(x => x.CaseId == Query(c, "caseId") && x.Type == Query(c, "type")).Take(MaxRows(c))));
            app.MapMethods("/centaur/Condition", new[] { "POST", "PUT" }, async Task<IResult> (HttpContext c) =>
                Json(store.Save(store.Conditions, Sent(c, await Body<CentaurCondition>(c)))));
            app.MapDelete("/centaur/Condition/{id}", (string id) => store.Conditions.RemoveAll(x => x.Id == id) > 0 ? Results.Ok() : Results.NotFound());
            app.MapMethods("/centaur/QuestionResponse", new[] { "POST", "PUT" }, async Task<IResult> (HttpContext c) =>
                Json(store.Save(store.Responses, Sent(c, await Body<CentaurQuestionResponse>(c)))));
            app.MapGet("/centaur/GoalByCaseID", (HttpContext c) =>
                Json(store.Goals.Where(g => g.CaseId == Query(c, "caseId") && g.Status.ToString() == Query(c, "status"))));
            app.MapMethods("/centaur/Goal", new[] { "POST", "PUT" }, async Task<IResult> (HttpContext c) =>
                Json(store.Save(store.Goals, Sent(c, await Body<CentaurGoal>(c)))));

            // Study surveys, and the REDCap page the survey link opens
            app.MapGet("/survey/status/{caseId}", (string caseId) => store.User(caseId) is SeedUser user ? Json(user.Arm) : Results.NotFound());
            app.MapGet("/survey/{caseId}", (string caseId, HttpContext c) =>
            {
                var user = store.User(caseId);
                if (user == null) return Results.NotFound();
                user.Survey.RedcapSurveyLink = user.SurveyLink == null ? null : $"{c.Request.Scheme}://{c.Request.Host}/{user.SurveyLink}";
                return Json(user.Survey);
            });
            app.MapGet("/survey/complete/{caseId}", (string caseId) =>
            {
                var user = store.User(caseId);
                if (user == null) return Results.NotFound();
                user.Survey.PatientProtocol9819.CompletedDate = DateTime.Now;
                user.Survey.PatientProtocol9819.CompletedPercent = 100;
                return Json(true);
            });
            app.MapGet("/redcap/GetCompletionDate", (HttpContext c) =>
                Json(store.SurveyCompletions.TryGetValue(Query(c, "caseId") + "/" + Query(c, "periodName"), out var date) ? date : null));
            app.MapGet("/redcap/survey", () => Page("Inspire survey", "<form method=\"post\"><button type=\"submit\">Submit survey</button></form>"));
            app.MapPost("/redcap/survey", (HttpContext c) =>
            {
                var user = store.User(Query(c, "caseId"));
                if (user == null) return Results.NotFound();
                store.SurveyCompletions[user.CaseId + "/" + store.PeriodName(user)] = DateTime.Today.ToString("yyyy-MM-dd");
                return Results.Redirect("/redcap/survey/complete");
            });
            app.MapGet("/redcap/survey/complete", () => Page("Thank you", "<p>Your survey is complete.</p>"));

            // The study's resources page, shown to the control arm
            app.MapGet("/public/resources.html", () => Page("INSPIRE resources",
                "<p>Heart health: know your blood pressure and cholesterol numbers.</p><p>Cancer screening: ask your doctor which screenings are due.</p>"
                + "<p>Stress and mood: take a few minutes for yourself every day.</p><p>Questions? <a href=\"mailto:inspire@inspire.example\">Email the INSPIRE team</a></p>"));

            return app;
        }

        static async Task<IResult> SaveAppointment(Store store, HttpContext c, string id)
        {
            var appointment = await Body<CentaurAppointment>(c);
            appointment.Id = id ?? appointment.Id;
            store.CompleteCard(appointment.PatientId.ToString(), Query(c, "cardName"));
            return Json(store.Save(store.Appointments, appointment));
        }

        // What a POST sends is stored as new, under an Id of its own; a PUT replaces the item with its Id.
        static T Sent<T>(HttpContext c, T item)
        {
            if (c.Request.Method == "POST") typeof(T).GetProperty("Id").SetValue(item, null);
            return item;
        }

        static IResult MarkCard(InspireData.Home.DailyTaskCard card, Action<InspireData.Home.DailyTaskCard> mark)
        {
            if (card == null) return Results.NotFound();
            mark(card);
            card.LastModifiedDate = DateTime.Now;
            return Json(card.CardName);
        }

        static string Query(HttpContext c, string key) => c.Request.Query[key];

        static int MaxRows(HttpContext c) => int.TryParse(Query(c, "maxRows"), out var max) ? max : int.MaxValue;

        static async Task<T> Body<T>(HttpContext c) => JsonConvert.DeserializeObject<T>(await new StreamReader(c.Request.Body).ReadToEndAsync());

        static IResult Json(object value) => Results.Content(JsonConvert.SerializeObject(value), "application/json");

        static IResult Page(string title, string body) =>
            Results.Content($"<html><head><title>{title}</title></head><body><h1>{title}</h1>{body}</body></html>", "text/html");
    }
}

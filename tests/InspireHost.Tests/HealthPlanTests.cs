using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace InspireHost.Tests
{
    // The health action plan, test results, entering a result, test-batch information and appointments, used by the
    // seed's Intervention user (blood pressure 128/84 some 200 days ago, LDL cholesterol 110 over a year ago).
    public class HealthPlanTests
    {
        // The action that taps the first button named text after the line holding near.
        static string TapAfter(string screen, string near, string text)
        {
            string rest = screen.Substring(screen.IndexOf(near, StringComparison.Ordinal));
            return "tap " + Regex.Match(rest, $@"\[(\d+)\] button ""{Regex.Escape(text)}""").Groups[1].Value;
        }

        // One card per plan item (none for the mood check-in), with its due and heart or cancer marks; a filter keeps
        // the cards of its category; a card's button goes to the page its data names.
        [Fact]
        public async Task PlanShowsACardPerItemFilteredByCategory()
        {
            await using HostSession session = await HostSession.StartAsync();

            string[] screens = session.Run(HostSession.AfterTour("tap Plan", "pick Select to filter = Cancer", "tap Schedule an appointment"));
            string plan = screens[^3];
            Assert.Contains("=== My Health Action Plan (MhapPage) ===", plan);
            Assert.DoesNotContain("can't be drawn", plan);
            Assert.Contains("*Blood pressure*\n      (card_heart.svg)\n    High blood", plan);
            Assert.Contains("Last result 128 / 84 mmHg", plan);
            Assert.Contains("*LDL cholesterol*\n      (card_heart.svg)\n      *due*", plan);
            Assert.Contains("*Annual physical*", plan);
            Assert.DoesNotContain("How are you doing today?", plan);

            Assert.Contains("*Mammogram*\n      (card_cancer.svg)\n      *due*", screens[^2]);
            Assert.DoesNotContain("Blood pressure", screens[^2]);
            Assert.Contains("[1] picker \"Select Appointment type\": Mammogram (", screens[^1]);
        }

        // The latest result against its goal, marked normal or not with the advice, and the history newest first.
        [Fact]
        public async Task ResultDetailsShowTheLatestValuesAdviceAndHistory()
        {
            await using HostSession session = await HostSession.StartAsync();

            string details = session.Run(HostSession.AfterTour("tap Plan", "tap See details")).Last();
            Assert.Contains("(LabTestDetailsPage) ===\n[1] tap: navigation_back.svg\nBlood pressure\n", details);
            Assert.Contains("Below 130/80 mmHg\n  128 mmHg\n  84 mmHg\n    (mhap_exclamation.svg)\n  Your blood pressure is high.", details);
            Assert.Contains($"128 / 84 mmHg\n  {DateTime.Today.AddDays(-200):MMMM dd, yyyy}", details);
        }

        // A value that fails the item's regular expression shows its message and can't be sent; a good one is posted
        // and becomes the last result, read against the goal.
        [Fact]
        public async Task EnteringAResultChecksItAgainstTheItemsExpression()
        {
            await using HostSession session = await HostSession.StartAsync();

            string[] screens = session.Run(HostSession.AfterTour("tap tab_add", "tap Add test results", "tap LDL cholesterol",
                "type Test result = 12.5", "tap Add Result", "type Test result = 95", "tap Add Result", "tap Cancel", "tap Cancel", "tap Plan"));
            Assert.Contains("row:\n  Echocardiogram\n", screens[^9]);
            Assert.Contains("row:\n  Mammogram\n", screens[^9]);
            Assert.DoesNotContain("Mood", screens[^9]);
            Assert.DoesNotContain("Annual physical", screens[^9]);
            Assert.Contains("[3] entry: 12.5\nmg/dL\nEnter a number, such as 120.\n[4] button \"Add Result\" (disabled)", screens[^6]);
            Assert.Contains("=== Enter result (LabTestPage) ===", screens[^6]);
            Assert.Contains("[4] button \"Add Result\"\n", screens[^5]);
            Assert.DoesNotContain("Enter a number", screens[^5]);
            Assert.Contains("*LDL cholesterol*\n      (card_heart.svg)\n    LDL", screens[^1]);
            Assert.Contains("Last result 95 mg/dL", screens[^1]);

            string details = session.Run("tap Plan", TapAfter(screens[^1], "*LDL cholesterol*", "See details")).Last();
            Assert.Contains("95 mg/dL\n    (mhap_check.svg)\n  Your LDL cholesterol is in the healthy range.", details);
            Assert.DoesNotContain("12.5", details);
        }

        // Two values (systolic and diastolic) each checked, an exam result chosen from set ExamResult (Other with its
        // own words), and an item that only takes the date it was done, whose details page is DateCompletedPage.
        [Fact]
        public async Task ResultsOfTwoValuesExamsAndDatesAreEntered()
        {
            await using HostSession session = await HostSession.StartAsync();

            string[] screens = session.Run(HostSession.AfterTour("tap Plan", "tap Add a result", "type Systolic = 118", "type Diastolic = 7",
                "type Diastolic = 76", "tap Add Result", "pick Select to filter = Cancer", "tap Add a result", "tap Other",
                "type Please specify = Dense tissue", "tap Add Result"));
            Assert.Contains("Systolic\n[3] entry: 118\nmmHg\nDiastolic\n[4] entry: 7\nmmHg\nEnter a number of 2 or 3 digits.", screens[^8]);
            Assert.Contains("Last result 118 / 76 mmHg", screens[^6]);
            Assert.Contains("[3] row:\n    Normal\n[4] row:\n    Abnormal\n[5] row:\n    *Other*\nPlease specify", screens[^3]);
            Assert.Contains("Last result Other / Dense tissue", screens[^1]);

            string plan = screens[^1];
            screens = session.Run("tap Plan", TapAfter(plan, "*Echocardiogram*", "Add a result"), "tap Add", TapAfter(plan, "*Echocardiogram*", "See details"));
            Assert.Contains("Echocardiogram\nTest date\n[2] date: ", screens[^3]);
            Assert.Contains("[3] button \"Add\"", screens[^3]);
            Assert.Contains("*Echocardiogram*\n      (card_heart.svg)\n    An echocardiogram", screens[^2]);
            Assert.Contains($"Goal Once a year\n    Last result No results\n    Next test due {DateTime.Today.AddYears(1):MMM yyyy}", screens[^2]);
            Assert.Contains("=== Date Completed (DateCompletedPage) ===", screens[^1]);
        }

        // The annual physical lists its tests by group from the local tables; another batch lists its own tests.
        [Fact]
        public async Task BatchInformationListsTheTestsOfTheBatch()
        {
            await using HostSession session = await HostSession.StartAsync();

            string[] screens = session.Run(HostSession.AfterTour("tap Plan", "tap See the tests"));
            string annual = Regex.Replace(screens[^1], @"\[\d+\] ", "");
            Assert.Contains("=== Annual physical (AboutBatchPage) ===", annual);
            Assert.Contains("A yearly visit with the tests", annual);
            Assert.Contains("Heart tests\n  Blood pressure\n  row:\n    Systolic\n  row:\n    Diastolic", annual);
            Assert.Contains("Other organs\n  Kidney function\n  row:\n    Creatinine", annual);
            Assert.Contains("Other health\n  row:\n    Body mass index", annual);

            string batch = session.Run("tap Plan", TapAfter(screens[^2], "*Fasting blood lipids*", "See the tests")).Last();
            Assert.Contains("=== Fasting blood lipids (AboutBatchPage) ===", batch);
            Assert.Contains("row:\n    LDL cholesterol", batch);
            Assert.DoesNotContain("Heart tests", batch);
        }

        // Scheduling a test from its card preselects its own type (not the batch of the same id), posts the appointment
        // and shows it in the calendar; it is opened by id and put back changed, then cancelled through the popup on a phone
        // whose calendar is not the server's (Thai, Buddhist years), which asks for the month by its ISO date.
        [Fact]
        public async Task AppointmentsAreAddedEditedAndCancelled()
        {
            await using HostSession session = await HostSession.StartAsync();

            string plan = session.Run(HostSession.AfterTour("tap Plan")).Last();
            string[] screens = session.Run("tap Plan", TapAfter(plan, "*Creatinine*", "Schedule a test"), "pick Appointment time = 08:15",
                "type Appointment location = Kidney Lab", "tap Add an appointment");
            Assert.Contains("[1] picker \"Select Appointment type\": Creatinine (", screens[^3]);
            Assert.Contains($"{DateTime.Today:yyyy-MM-dd} 08:15 Creatinine", screens[^1]);

            screens = session.Run("tap tab_add", "tap Go to calendar", TapAfter(screens[^1], "*Creatinine*", ". . ."), "tap Edit",
                "pick Appointment time = 16:45", "tap Update an appointment");
            Assert.Contains("[1] picker \"Select Appointment type\": Creatinine (", screens[^3]);
            Assert.Contains("[3] time: 08:15\nAppointment location\n[4] entry: Kidney Lab", screens[^3]);
            Assert.Contains($"{DateTime.Today:yyyy-MM-dd} 16:45 Creatinine", screens[^1]);
            Assert.Single(Regex.Matches(screens[^1], "Creatinine\\*"));

            CultureInfo.CurrentCulture = new CultureInfo("th-TH");
            screens = session.Run("tap tab_add", "tap Go to calendar", TapAfter(screens[^1], "*Creatinine*", ". . ."), "tap Delete", "tap Delete");
            Assert.Contains("*Creatinine*", screens[^4]);
            Assert.Contains("--- popup (DeletePopupPage) ---\nDelete this item?", screens[^2]);
            Assert.DoesNotContain("Creatinine", screens[^1]);
            Assert.Contains("=== Calendar (CalendarPage) ===", screens[^1]);
        }
    }
}

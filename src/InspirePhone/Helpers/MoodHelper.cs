/*
 * Decides the next step of the mood flow from a slider value and posts that value to the server.
 * Thresholds on the value decide the next page and whether the flow may end, and
 * GetMoodFlowNavParams packs that decision into a cache passed to the next page.
 */
using System;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Prism.Navigation;
using InspirePhone.Models;
using InspirePhone.Interfaces;
using System.Threading.Tasks;
using InspireShared.CentaurModels;
using InspireData.Home;

namespace InspirePhone.Helpers
{
    class MoodHelper
    {
        private readonly IApiService _apiService;

        public MoodHelper(IApiService apiService)
        {
            _apiService = apiService;
        }

        public bool CanExitMoodFlow(int moodValue)
        {
            return moodValue >= 5;
        }

        /// <summary>
        /// Below 7 goes to BothersPage, and 7 and above to MoodSuccessPage; with CanExitMoodFlow, a
        /// 6 reaches BothersPage yet may exit, while a 4 may not.
        /// </summary>
        public string GetNextMoodFlowPage(int moodValue)
        {
            return moodValue < 7
                ? "BothersPage"
                : "MoodSuccessPage";
        }

        public NavigationParameters GetMoodFlowNavParams(string fhirId, int sliderValue, string moodEntryPage)
        {
            var navPars = new NavigationParameters();
            var cache = new MoodFlowCache()
            {
                Id = fhirId.ToString(),
                CanExitMoodFlow = CanExitMoodFlow(sliderValue),
                MoodEntryPage = moodEntryPage
            };
            navPars.Add(App.MoodFlowParamKey, cache);
            return navPars;
        }

        public async Task<CentaurObservation> SaveMoodValue(int sliderValue)
        {
            int caseId = Convert.ToInt32(App.CaseId);
            // The date is today with the time cut off, and the value is sent as text.
            var moodObservation = new CentaurObservation() { CaseId = caseId, Type = "Mood", Value = sliderValue.ToString(), Date = DateTime.Now.Date };

            var endPoint = $"centaur/Observation?cardName={DailyTaskCardName.MoodSlider}";
            return await JsonToObject<CentaurObservation>.PostAsync(_apiService, endPoint, JsonConvert.SerializeObject(moodObservation));
        }
    }
}

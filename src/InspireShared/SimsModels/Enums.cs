using InspireShared.Models;

namespace InspireShared.SimsModels
{
    public static class Enums
    {
        /// <summary>
        /// User attribute that records the app tour was shown
        /// </summary>
        public enum VideoTourId
        {
            VideoTour = AppConstants.USER_ATTR_SHOW_TOUR
        }

        /// <summary>
        /// Sets ID of the "Due" filter in set MhapFilters
        /// </summary>
        public enum PlanType
        {
            IsDue = 104
        }
    }
}

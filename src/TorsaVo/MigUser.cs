using System.Linq;
using PatientGateway;
using TorsaVo.ServiceReference;

namespace TorsaVo
{
    public class MigUser : GatewayUser
    {
        public static MigUser Create(IUser user)
        {
            if (user == null)
                return null;

            return new MigUser
            {
                SystemIdentity = user.SystemIdentity,
                SystemType = user.SystemType,
                UserName = user.UserName,
                Password = user.Password,
                Title = user.Title,
                Forenames = user.Forenames,
                Surname = user.Surname,
                DateOfBirth = user.DateOfBirth,
                Gender = user.Gender,
                ConfigData = user.ConfigData,
                IsAuthenticated = user.IsAuthenticated,
                IsClinician = user.IsClinician,
                IsPrescriber = user.IsPrescriber,
                ServiceContexts = user.ServiceContexts,
                ServiceContextId = user.ServiceContextId,
                ServiceContextName = user.ServiceContextName,
                Permissions = user.Permissions
            };
        }

        public void SetPermissionsFromActivities(System.Collections.Generic.IEnumerable<Activity> activities)
        {
            if (activities != null)
                Permissions = activities
                    .Select(GetPermissionFromActivity)
                    .Where(IsNotEmpty)
                    .ToArray();
            else
                Permissions = null;
        }

        private const string ActivityReadOnly = "0201000000";
        private const string ActivityViewPathology = "0201020000";
        private const string ActivityLockPatient = "0201010000";
        private const string ActivityStartConsultation = "0201010300";
        private const string ActivityAddAcuteScript = "0201010301";
        private const string ActivityAddRepeatMaster = "0201010302";

        private static string GetPermissionFromActivity(Activity activity)
        {
            if (activity == null)
                return null;

            switch (activity.Code)
            {
                case ActivityReadOnly:
                    return "CanViewClinical";
                case ActivityViewPathology:
                    return "CanViewTests";
                case ActivityLockPatient:
                    return "CanUpdate";
                case ActivityStartConsultation:
                    return "CanStartConsultation";
                case ActivityAddAcuteScript:
                    return "CanAddAcute";
                case ActivityAddRepeatMaster:
                    return "CanAddRepeat";
                default:
                    return null;
            }
        }

        private static bool IsNotEmpty(string item)
        {
            return !string.IsNullOrWhiteSpace(item);
        }
    }
}

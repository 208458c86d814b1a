/*
 * Maps clinician names to identifier strings, falling back to a default identifier when a name is
 * blank, equals the default name, or has no non-empty mapping.
 */
using System;
using System.Collections.Generic;

namespace OpenHrMessage
{
    public class ClinicianList
    {
        public const string UserRole = "MOBILE_ACCESS";
        public const string ClinicianRole = "Partner";
        public string DefaultClinicianName { get; set; }
        public string DefaultClinicianGuid { get; set; }
        public string ClinicianRoleGuid { get; set; }
        public string UserRoleGuid { get; set; }
        private readonly Dictionary<string, string> _clinicians;

        public ClinicianList()
        {
            _clinicians = new Dictionary<string, string>();
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException for a name already added and
        /// ArgumentNullException for a null name.
        /// </summary>
        public void Add(string clinicianName, string clinicianGuid)
        {
            _clinicians.Add(clinicianName, clinicianGuid);
        }

        public string GetClinicianOrDefault(string clinicianName)
        {
            if (String.IsNullOrWhiteSpace(clinicianName))
            {
                return DefaultClinicianGuid;
            }

            // Checked before the lookup, so the default name yields DefaultClinicianGuid even if
            // Add stored another value for it.
            if (clinicianName == DefaultClinicianName)
            {
                return DefaultClinicianGuid;
            }

            string uuid;

            _clinicians.TryGetValue(clinicianName, out uuid);

            // An unadded name leaves uuid null, and a name mapped to "" also falls back to the
            // default.
            return !String.IsNullOrEmpty(uuid) ? uuid : DefaultClinicianGuid;
        }
    }
}

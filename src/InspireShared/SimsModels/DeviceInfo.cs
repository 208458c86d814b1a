/*
 * Records a device registered for a case: its operating system, model, install ID, an active
 * marker, and when the record was created and updated.
 */
using System;

namespace InspireShared.SimsModels
{
    public class DeviceInfo
    {
        public int ID { get; set; }

        public int CaseId { get; set; }

        public string DeviceOS { get; set; }

        public string DeviceModel { get; set; }

        public string InstallId { get; set; }

        /// <summary>
        /// IsActive holds text rather than a bool, so readers compare string values to interpret
        /// it.
        /// </summary>
        public string IsActive { get; set; }

        public DateTime DateCreated { get; set; }

        public DateTime DateUpdated { get; set; }
    }
}

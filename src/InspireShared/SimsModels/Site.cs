/*
 * Describes one site: contact details, investigator and coordinator names, treatment defaults, an
 * optional site number, and archive and audit fields. It also holds its affiliation and seven
 * collections of related records such as users, roles, patients and registrations.
 */
using System;
using System.Collections.Generic;

namespace InspireShared.SimsModels
{
    public class Site
    {
        /// <summary>
        /// Each of the seven collections starts as an empty HashSet, so a new Site can be filled or
        /// looped over without null checks; SiteAffiliation stays null until assigned.
        /// </summary>
        public Site()
        {
            IdentityUser = new HashSet<IdentityUser>();
            IdentityUserRole = new HashSet<IdentityUserRole>();
            PatientDemographicPrimarySite = new HashSet<PatientDemographic>();
            PatientDemographicSecondarySite = new HashSet<PatientDemographic>();
            Possible2662Pt = new HashSet<Possible2662Pt>();
            PreRegistrations = new HashSet<PreRegistrations>();
            ProtocolsBySite = new HashSet<ProtocolsBySite>();
        }

        public int SiteId { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Holds the key as a plain int while SiteAffiliation holds the object; nothing here keeps
        /// the two in step, so setting one does not update the other.
        /// </summary>
        public int SiteAffiliationId { get; set; }
        public string PrincipalInvestigator { get; set; }
        public string SiteCoordinatorName { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public int SortOrder { get; set; }
        public bool MarkArchived { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModifiedDate { get; set; }
        public string ShortName { get; set; }
        public string TxSummaryFooter { get; set; }
        public bool CanOrcaPublish { get; set; }
        public int AllianceId { get; set; }
        public string DefaultTreatmentFacility { get; set; }
        public string DefaultTreatmentProviders { get; set; }
        /// <summary>
        /// Nullable, unlike SiteId, so a site may have no number at all.
        /// </summary>
        public int? SiteNumber { get; set; }
        public string Address { get; set; }

        public SiteAffilation SiteAffiliation { get; set; }
        public ICollection<IdentityUser> IdentityUser { get; set; }
        public ICollection<IdentityUserRole> IdentityUserRole { get; set; }
        /// <summary>
        /// PatientDemographic records reach a site through two separate sets, primary and
        /// secondary, so the same record can sit in either or both.
        /// </summary>
        public ICollection<PatientDemographic> PatientDemographicPrimarySite { get; set; }
        public ICollection<PatientDemographic> PatientDemographicSecondarySite { get; set; }
        public ICollection<Possible2662Pt> Possible2662Pt { get; set; }
        public ICollection<PreRegistrations> PreRegistrations { get; set; }
        public ICollection<ProtocolsBySite> ProtocolsBySite { get; set; }
    }
}

/*
 * Holds one diagnosis for a patient case, tied to it only by the integer PatientCaseId and with no
 * PatientCase reference. Most staging, receptor, marker and pathology values are nullable ids,
 * decimals or strings, so any may be left unset. Many come in pairs, with a Right variant beside
 * the unsuffixed one. Treatment records hang off the diagnosis through four child collections that
 * the constructor starts as empty sets.
 */
using System;
using System.Collections.Generic;

namespace InspireShared.SimsModels
{
    public partial class PatientDiagnosis
    {
        /// <summary>
        /// Starting each set empty means a new diagnosis reports zero items of each child kind
        /// instead of null. PatientHct rows link back through their PatientDiagnosisId.
        /// </summary>
        public PatientDiagnosis()
        {
            PatientHct = new HashSet<PatientHct>();
            PatientMedicationTherapies = new HashSet<PatientMedicationTherapies>();
            PatientRadiation = new HashSet<PatientRadiation>();
            PatientSurgery = new HashSet<PatientSurgery>();
        }

        public int PatientDiagnosisId { get; set; }
        public int PatientCaseId { get; set; }
        /// <summary>
        /// DxLevel1Id and DxLevel2Id are required ints, unlike the nullable Dx1 ids on
        /// PatientDemographic, and only DxLevel1 has a matching reference below.
        /// </summary>
        public int DxLevel1Id { get; set; }
        public int DxLevel2Id { get; set; }
        public string DxAdditional { get; set; }
        public bool RecordsUnavailable { get; set; }
        /// <summary>
        /// DxDateEstimated is a required bool, while DxDatePrecision further down is a nullable
        /// int. Both sit beside the nullable DateOfDiagnosis, and nothing here enforces a relation
        /// among them.
        /// </summary>
        public bool DxDateEstimated { get; set; }
        public DateTime? DateOfDiagnosis { get; set; }
        /// <summary>
        /// BodyAreaId holds one required area, while BodyAreaIds further down is a string, so
        /// several areas are kept as text in whatever format the writing code uses.
        /// </summary>
        public int BodyAreaId { get; set; }
        public string BodyAreaOther { get; set; }
        /// <summary>
        /// Unsuffixed staging fields and their Right counterparts, such as TumorStageId and
        /// TumorStageRightId, are separate nullable ids. The class has no rule tying the Right
        /// values to LateralityId.
        /// </summary>
        public int? LateralityId { get; set; }
        public int? TumorStageId { get; set; }
        public int? TumorStageRightId { get; set; }
        public int? TumorSizeId { get; set; }
        public string TumorSizeOther { get; set; }
        public int? TumorSizeRightId { get; set; }
        public string TumorSizeRightOther { get; set; }
        public int? TumorGradeId { get; set; }
        public int? TumorGradeRightId { get; set; }
        public int? HistopathologicSubtypeId { get; set; }
        public string HistopathologicSubtypeText { get; set; }
        public int? HistopathologicSubtypeRightId { get; set; }
        public string HistopathologicSubtypeRightText { get; set; }
        public int? RegionalNodesId { get; set; }
        public int? RegionalNodesRightId { get; set; }
        public int? MetastasisId { get; set; }
        /// <summary>
        /// MetastasisSiteIds is a string, so a set of sites is stored as text, and
        /// PathoMetastasesSiteIds below follows the same pattern.
        /// </summary>
        public string MetastasisSiteIds { get; set; }
        public string MetastasisSiteOther { get; set; }
        public string StagingComments { get; set; }
        public string ReceptorStatus { get; set; }
        public string GeneticMolecularMarkers { get; set; }
        public string BioMarkers { get; set; }
        public int? ReceptorEstrogenId { get; set; }
        public int? ReceptorProgesteroneId { get; set; }
        public int? ReceptorIhcId { get; set; }
        public int? ReceptorFishId { get; set; }
        public int? MolecularBrca1Id { get; set; }
        public int? MolecularBrca2Id { get; set; }
        public int? MolecularP53Id { get; set; }
        public int? OncotypeDx { get; set; }
        public int? PredisposingConditionsId { get; set; }
        public int? ReceptorEgfr { get; set; }
        public int? OtherLesionsId { get; set; }
        /// <summary>
        /// PreOpCea and PostOpCea are decimals, while Cea further down is a separate string
        /// property; nothing keeps them consistent.
        /// </summary>
        public decimal? PreOpCea { get; set; }
        public decimal? PostOpCea { get; set; }
        public int? BsymptomsId { get; set; }
        public int? IpiId { get; set; }
        public string PredisposingConditions { get; set; }
        public int? ReceptorCd20Id { get; set; }
        public int? CytogeneticId { get; set; }
        public string CytogeneticOther { get; set; }
        public int? BioMarkerLdhId { get; set; }
        public string BioMarkerLdhOther { get; set; }
        public int? GleasonScoreId { get; set; }
        public decimal? TumorMarkerPsa { get; set; }
        public bool MarkArchived { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModifiedDate { get; set; }
        public int? ReceptorEstrogenRightId { get; set; }
        public int? ReceptorProgesteroneRightId { get; set; }
        public int? ReceptorIhcRightId { get; set; }
        public int? ReceptorFishRightId { get; set; }
        public string SystemicComplications { get; set; }
        public string Bsymptoms { get; set; }
        public int? DxDatePrecision { get; set; }
        public bool? IsCnsDisease { get; set; }
        /// <summary>
        /// MChainTypeId through MSerumCreatinine are nullable ints and decimals; decimal keeps
        /// entered values exact instead of binary-rounded as double would.
        /// </summary>
        public int? MChainTypeId { get; set; }
        public int? MSkeletalSurveyId { get; set; }
        public int? MDistantSitesId { get; set; }
        public decimal? MSerum { get; set; }
        public decimal? MCalcium { get; set; }
        public decimal? MHemoglobin { get; set; }
        public decimal? MLdh { get; set; }
        public decimal? MUrinaryProtein { get; set; }
        public decimal? MTotalUrinaryProtein { get; set; }
        public decimal? MMspike { get; set; }
        public decimal? MChainHeight { get; set; }
        public decimal? MSerumCreatinine { get; set; }
        public int? ReceptorHer2Id { get; set; }
        public int? ReceptorHer2RightId { get; set; }
        public int? MolecularBartId { get; set; }
        public int? MolecularBrocaId { get; set; }
        public string BodyAreaIds { get; set; }
        /// <summary>
        /// The four Had fields are nullable ints, not bools, so code reading them compares against
        /// coded ids rather than true or false.
        /// </summary>
        public int? HadSurgeryId { get; set; }
        public int? HadSystemicId { get; set; }
        public int? HadRadiologyId { get; set; }
        public int? HadTransplantId { get; set; }
        public int? ClarkId { get; set; }
        public int? MarkerStagingId { get; set; }
        /// <summary>
        /// Ldh, BetaHcg and Afp are nullable ints, while Cea, Ca125 and Cyfra211 just below are
        /// strings, so the two groups are read and compared differently.
        /// </summary>
        public int? Ldh { get; set; }
        public int? BetaHcg { get; set; }
        public int? Afp { get; set; }
        public int? HereditarySyndromeId { get; set; }
        public string Cea { get; set; }
        public string Ca125 { get; set; }
        public string Cyfra211 { get; set; }
        public bool? Lynch { get; set; }
        public bool? Hpv { get; set; }
        public bool? Hnpcc { get; set; }
        public int? CentralLine { get; set; }
        public int? FieldLocalizationMarkerId { get; set; }
        public int? Histopathologic2SubtypeId { get; set; }
        public string Histopathologic2SubtypeText { get; set; }
        public int? LymphoInvasion { get; set; }
        public int? CarcinomaInSitu { get; set; }
        public int? BlPriorNonMuscle { get; set; }
        public int? BlPriorBcg { get; set; }
        /// <summary>
        /// The Patho fields mirror the earlier subtype, size, grade, nodes and metastasis fields,
        /// including Right variants, as separate nullable values. Nothing here copies between the
        /// two sets.
        /// </summary>
        public int? PathoHistoSubtypeId { get; set; }
        public string PathoHistoSubtypeText { get; set; }
        public int? PathoHisto2SubtypeId { get; set; }
        public string PathoHisto2SubtypeText { get; set; }
        public int? PathoTumorSizeId { get; set; }
        public string PathoTumorSizeOther { get; set; }
        public int? PathoTumorGradeId { get; set; }
        public int? PathoRegionalNodesId { get; set; }
        public int? PathoMetastasisId { get; set; }
        public string PathoMetastasesSiteIds { get; set; }
        public string PathoMetastasesSiteOther { get; set; }
        public int? BlPathoLymphoInvasion { get; set; }
        public int? BlPathoCarcinomaInSitu { get; set; }
        public int? PathoHistoSubtypeRightId { get; set; }
        public string PathoHistoSubtypeRightText { get; set; }
        public int? PathoHisto2SubtypeRightId { get; set; }
        public string PathoHisto2SubtypeRightText { get; set; }
        public int? PathoTumorSizeRightId { get; set; }
        public string PathoTumorSizeRightOther { get; set; }
        public int? PathoTumorGradeRightId { get; set; }
        public int? PathoRegionalNodesRightId { get; set; }
        public bool? MultiFocal { get; set; }
        public bool? Recurrence { get; set; }
        /// <summary>
        /// PathoAvailable and StagingAvailable are nullable bools, and the class does not clear the
        /// related fields when they are false.
        /// </summary>
        public bool? PathoAvailable { get; set; }
        public string MolecularBrca1Other { get; set; }
        public string MolecularBrca2Other { get; set; }
        public bool? PanelTestingDone { get; set; }
        public string PanelTestingComments { get; set; }
        public string OncotypeDxScore { get; set; }
        public int? MammaPrintScoreId { get; set; }
        /// <summary>
        /// NotUsed is a string here but a nullable int on PatientDemographic.
        /// </summary>
        public string NotUsed { get; set; }
        public bool? MultiFocalPatho { get; set; }
        public int? PathoTumorStageId { get; set; }
        public int? PathoTumorStageRightId { get; set; }
        public bool? StagingAvailable { get; set; }

        public DxLevel1 DxLevel1 { get; set; }
        public ICollection<PatientHct> PatientHct { get; set; }
        public ICollection<PatientMedicationTherapies> PatientMedicationTherapies { get; set; }
        public ICollection<PatientRadiation> PatientRadiation { get; set; }
        public ICollection<PatientSurgery> PatientSurgery { get; set; }
    }
}

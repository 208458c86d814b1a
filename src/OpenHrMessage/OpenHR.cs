namespace OpenHrMessage {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="OpenHR001.MessageAuthor", Namespace="http://www.e-mis.com/emisopen")]
    public class OpenHR001MessageAuthor {
        
        private OpenHR001AuthorSystem systemField;
        
        private string organisationField;
        
        private string sDSIdentifierField;
        
        private string nationalCodeField;
        
        private string displayNameField;
        
        public OpenHR001AuthorSystem system {
            get {
                return this.systemField;
            }
            set {
                this.systemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string organisation {
            get {
                return this.organisationField;
            }
            set {
                this.organisationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string SDSIdentifier {
            get {
                return this.sDSIdentifierField;
            }
            set {
                this.sDSIdentifierField = value;
            }
        }
        
        public string nationalCode {
            get {
                return this.nationalCodeField;
            }
            set {
                this.nationalCodeField = value;
            }
        }
        
        public string displayName {
            get {
                return this.displayNameField;
            }
            set {
                this.displayNameField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="OpenHR001.AuthorSystem", Namespace="http://www.e-mis.com/emisopen")]
    public class OpenHR001AuthorSystem {
        
        private vocMessageAuthorSystemType systemTypeField;
        
        private string displayNameField;
        
        private string versionField;
        
        public vocMessageAuthorSystemType systemType {
            get {
                return this.systemTypeField;
            }
            set {
                this.systemTypeField = value;
            }
        }
        
        public string displayName {
            get {
                return this.displayNameField;
            }
            set {
                this.displayNameField = value;
            }
        }
        
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="OpenHR001.OpenHealthRecord", Namespace="http://www.e-mis.com/emisopen")]
    [System.Xml.Serialization.XmlRootAttribute("openHealthRecord", Namespace="http://www.e-mis.com/emisopen", IsNullable=false)]
    public class OpenHR001OpenHealthRecord {

        private const string OpenHrSchema = "2.0.0";
        private const string NonConfidentialConfidentialityPolicy = "d713d67d-571d-47c4-bacc-0e1d40310326";
        private const string DoctorConfidentialityPolicy = "1713d67d-571d-47c4-bacc-0e1d40310326";
        private const string ClinicianConfidentialityPolicy = "4713d67d-571d-47c4-bacc-0e1d40310326";
        private const string OrganisationType = "General Practice";
        private string _patientGuid;
        private string _organisationGuid;
        private System.Collections.Generic.List<OpenHR001Person> _persons;
        private System.Collections.Generic.List<OpenHR001User> _users;
        private System.Collections.Generic.List<OpenHR001UserInRole> _userInRoles;
        private ClinicianList _clinicians;

        private string idField;
        
        private System.DateTime creationTimeField;
        
        private OpenHR001MessageAuthor authorField;
        
        private OpenHR001ContentSpecification contentSpecificationField;
        
        private string requestMessageField;
        
        private OpenHR001AdminDomain adminDomainField;
        
        private OpenHR001HealthDomain healthDomainField;
        
        private string schemaVersionField;

        private OpenHR001OpenHealthRecord(PatientGateway.IUser user)
        {
            schemaVersion = OpenHrSchema;
            id = Utils.NewGuid();
            _organisationGuid = Utils.NewGuid();
            _persons = new System.Collections.Generic.List<OpenHR001Person>();
            _users = new System.Collections.Generic.List<OpenHR001User>();
            _userInRoles = new System.Collections.Generic.List<OpenHR001UserInRole>();
            _clinicians = new ClinicianList();

            creationTime = DateTimeKindUnspecified(DateTime.Now);
            author = CreateAuthor(user);
            contentSpecification = DeprecatedSpecificationValue();
            adminDomain = new OpenHR001AdminDomain();
            healthDomain = new OpenHR001HealthDomain();
        }

        private DateTime DateTimeKindUnspecified(DateTime now)
        {
            return new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, DateTimeKind.Unspecified);
        }

        private OpenHR001MessageAuthor CreateAuthor(PatientGateway.IUser user)
        {
            if (user == null)
            {
                return null;
            }

            var system = new OpenHR001AuthorSystem()
            {
                systemType = vocMessageAuthorSystemType.EXT,
                displayName = $"{user.SystemType} : {user.SystemIdentity}"
            };

            return new OpenHR001MessageAuthor()
            {
                organisation = _organisationGuid,
                system = system
            };
        }

        private static OpenHR001ContentSpecification DeprecatedSpecificationValue()
        {
            return new OpenHR001ContentSpecification()
            {
                specification = vocContentSpecification.Item37241000000102
            };
        }

        public OpenHR001OpenHealthRecord()
        {
            this.schemaVersionField = "1.3.0";
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public System.DateTime creationTime {
            get {
                return this.creationTimeField;
            }
            set {
                this.creationTimeField = value;
            }
        }
        
        public OpenHR001MessageAuthor author {
            get {
                return this.authorField;
            }
            set {
                this.authorField = value;
            }
        }
        
        public OpenHR001ContentSpecification contentSpecification {
            get {
                return this.contentSpecificationField;
            }
            set {
                this.contentSpecificationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string requestMessage {
            get {
                return this.requestMessageField;
            }
            set {
                this.requestMessageField = value;
            }
        }
        
        public OpenHR001AdminDomain adminDomain {
            get {
                return this.adminDomainField;
            }
            set {
                this.adminDomainField = value;
            }
        }
        
        public OpenHR001HealthDomain healthDomain {
            get {
                return this.healthDomainField;
            }
            set {
                this.healthDomainField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="token")]
        [DefaultValueAttribute("1.3.0")]
        public string schemaVersion {
            get {
                return this.schemaVersionField;
            }
            set {
                this.schemaVersionField = value;
            }
        }

        /// <summary>
        /// Return the OpenHR message as an XML string
        /// </summary>
        /// <param name="fragment">Create XML fragment (without <?xml?> header)</param>
        /// <returns>Serialised as an XML file, line endings removed</returns>
        public string ToXml(bool fragment=false)
        {
            var encoding = new System.Text.UTF8Encoding();
            
            var stream = new System.IO.MemoryStream();
            var writer = fragment ? new XmlFragmentWriter(stream, encoding) : new System.Xml.XmlTextWriter(stream, encoding);
            var ser = new System.Xml.Serialization.XmlSerializer(GetType());

            ser.Serialize(writer, this);
            writer.Flush();
            
            return encoding.GetString(stream.ToArray()).Replace(System.Environment.NewLine, string.Empty);
        }

        public static OpenHR001OpenHealthRecord Create(
            PatientGateway.IUser user,
            PatientGateway.IPatientDetail patient,
            PatientGateway.PatientIdType patientIdentifierType)
        {
            CheckPrerequisites(user, patient, patientIdentifierType);
            
            var message = new OpenHR001OpenHealthRecord(user);
            
            message.AddOrganisationToAdminDomain(patient.Patient.PracticeName, patient.Patient.PracticeCode);
            message.AddPatientToAdminDomain(patient.Patient, patientIdentifierType);
            
            message.CreateRoles();
            message.AddCurrentUser(user);
            message.AddCliniciansToAdminDomain(patient.AllEntries);
            
            message.SaveListsToAdminDomain();

            message.AddEncounterToHealthDomain(patient.Encounters.First());
            message.AddAllEntries(patient.AllEntries);

            return message;
        }

        private static void CheckPrerequisites(
            PatientGateway.IUser user,
            PatientGateway.IPatientDetail patient,
            PatientGateway.PatientIdType patientIdentifierType)
        {
            if (patient == null || patient.Patient == null)
            {
                throw new ArgumentException("Patient information must be provided to create an OpenHR message");
            }
            if (patient.AllEntries == null || !patient.AllEntries.Any())
            {
                throw new ArgumentException("A list of entries must be provided to create an OpenHR message");
            }
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user), "A user must be specified to create an OpenHR message");
            }
            if (string.IsNullOrWhiteSpace(GetPatientIdentifier(patient.Patient, patientIdentifierType)))
            {
                throw new ArgumentException("The patient must be identified with an NHS or CHI number to create OpenHR message");
            }
            if (string.IsNullOrWhiteSpace(patient.Patient.PracticeCode))
            {
                throw new ArgumentException("An organisation code must be provided to create an OpenHR message");
            }
            if (patient.Encounters.Count() != 1)
            {
                throw new ArgumentException("Must provide exactly one encounter for OpenHR message");
            }
        }

        private static string GetPatientIdentifier(PatientGateway.IPatient patient, PatientGateway.PatientIdType patientIdentifierType)
        {
            return patientIdentifierType == PatientGateway.PatientIdType.Nhs ? patient.NhsNumber : patient.ChiNumber;
        }

        private void AddOrganisationToAdminDomain(string practiceName, string practiceCode)
        {
            adminDomain.organisation = new[]{new OpenHR001Organisation()
            {
                updateMode = vocUpdateMode.none,
                id = _organisationGuid,
                name = practiceName,
                organisationType = Utils.UncodedDtCode(OrganisationType),
                nationalPracticeCode = practiceCode,
                openDate = DateTime.Today
            }};
        }

        private string AddPerson(PatientGateway.IPerson person)
        {
            var personGuid = Utils.NewGuid();
            _persons.Add(new OpenHR001Person()
            {
                updateMode = vocUpdateMode.none,
                id = personGuid,
                title = person.Title,
                forenames = person.Forenames,
                surname = person.Surname,
                birthDate = person.DateOfBirth,
                sex = ConvertGender(person.Gender),
                birthDateSpecified = person.DateOfBirth != DateTime.MinValue,
                sexSpecified = person.Gender != PatientGateway.GenderType.Unknown
            });

            return personGuid;
        }

        private vocSex ConvertGender(PatientGateway.GenderType gender)
        {
            switch (gender)
            {
                case PatientGateway.GenderType.Male:
                    return vocSex.M;
                case PatientGateway.GenderType.Female:
                    return vocSex.F;
                default:
                    return vocSex.U;
            }
        }

        private void AddPatientToAdminDomain(PatientGateway.IPatient patient, PatientGateway.PatientIdType patientIdentifierType)
        {
            _patientGuid = AddPerson(patient);

            var identifierType = patientIdentifierType==PatientGateway.PatientIdType.Nhs ? vocPatientIdentifierType.NHS_NUMBER : vocPatientIdentifierType.CHI_NUMBER;
            var patientId = GetPatientIdentifier(patient, patientIdentifierType);
            
            adminDomain.patient = new[]{CreatePatient(patientId, identifierType)};
        }

        private OpenHR001Patient CreatePatient(string patientId, vocPatientIdentifierType identifierType)
        {
            var p = new OpenHR001Patient();
            p.updateMode = vocUpdateMode.none;
            p.id = _patientGuid;
            p.patientPerson = _patientGuid;
            p.patientIdentifier = new[]{
                new dtPatientIdentifier()
                {
                    identifierType = identifierType,
                    value = patientId
                }};
            return p;
        }

        private void CreateRoles()
        {
            _clinicians.UserRoleGuid = Utils.NewGuid();
            _clinicians.ClinicianRoleGuid = Utils.NewGuid();

            adminDomain.role = new[]
            {
                new OpenHR001Role()
                {
                    updateMode = vocUpdateMode.none,
                    id = _clinicians.UserRoleGuid,
                    name = ClinicianList.UserRole,
                    userCategory = Utils.UncodedDtCode(ClinicianList.UserRole),
                    organisation = _organisationGuid,
                    confidentialityPolicy = NonConfidentialConfidentialityPolicy
                },
                new OpenHR001Role()
                {
                    updateMode = vocUpdateMode.none,
                    id = _clinicians.ClinicianRoleGuid,
                    name = ClinicianList.ClinicianRole,
                    userCategory = Utils.UncodedDtCode(ClinicianList.ClinicianRole),
                    organisation = _organisationGuid,
                    confidentialityPolicy = NonConfidentialConfidentialityPolicy
                }
            };
        }

        private void AddCurrentUser(PatientGateway.IUser user)
        {
            _clinicians.DefaultClinicianGuid = AddUser(user, _clinicians.UserRoleGuid);
            _clinicians.DefaultClinicianName = user.FullName;
        }

        private string AddUser(PatientGateway.IUser user, string roleGuid)
        {
            var personGuid = AddPerson(user);

            _users.Add(new OpenHR001User()
            {
                updateMode = vocUpdateMode.none,
                id = personGuid,
                userPerson = personGuid,
                loginName = string.IsNullOrEmpty(user.UserName) ? "Unknown" : user.UserName,
                mnemonic = GetUserMnemonic(user),
                active = true
            });

            _userInRoles.Add(new OpenHR001UserInRole()
            {
                updateMode = vocUpdateMode.none,
                id = personGuid,
                user = personGuid,
                role = roleGuid,
                filingConfidentialityPolicy = NonConfidentialConfidentialityPolicy
            });

            return personGuid;
        }

        private string GetUserMnemonic(PatientGateway.IUser user)
        {
            string mnemonic = string.IsNullOrEmpty(user.Forenames) ? string.Empty : user.Forenames.Substring(0, 1);
            if (!string.IsNullOrEmpty(user.Surname))
            {
                mnemonic += user.Surname.Substring(0, 1);
            }
            return mnemonic.ToUpperInvariant();
        }

        private void AddCliniciansToAdminDomain(IEnumerable<PatientGateway.IEntry> entries)
        {
            foreach (var clinician in entries.Select(e => e.Clinician).Where(c => !string.IsNullOrEmpty(c)).Distinct())
            {
                var fakeUser = new PatientGateway.GatewayUser() { FullName = StripRoleFromClinician(clinician)};
                var clinicianGuid = AddUser(fakeUser, _clinicians.ClinicianRoleGuid);
                
                _clinicians.Add(clinician, clinicianGuid);
            }
        }

        private string StripRoleFromClinician(string clinician)
        {
            var parts = clinician.Split(new[] { " : " }, StringSplitOptions.None);
            return parts.Length>0 ? parts[0].Trim() : clinician;
        }

        private void SaveListsToAdminDomain()
        {
            adminDomain.person = _persons.ToArray();
            adminDomain.user = _users.ToArray();
            adminDomain.userInRole = _userInRoles.ToArray();
        }

        private void AddEncounterToHealthDomain(PatientGateway.IEncounter encounter)
        {
            healthDomain.encounter = new[]{new OpenHR001Encounter() {
                updateMode = vocUpdateMode.add,
                id = Utils.NewGuid(),
                patient = _patientGuid,
                effectiveTime = Utils.DatePartFromFlexibleDate(encounter.StartTime ?? encounter.EventDate),
                availabilityTimeStamp = creationTime,
                availabilityTimeStampSpecified = true,
                authorisingUserInRole = _clinicians.GetClinicianOrDefault(encounter.Clinician),
                enteredByUserInRole = _clinicians.DefaultClinicianGuid,
                locationType = Utils.ReadCodedLocationType(encounter.ReadCode),
                duration = Utils.GetDuration(encounter.StartTime, encounter.EndTime),
            }};
        }

        private void AddAllEntries(IEnumerable<PatientGateway.IEntry> entries)
        {
            var eventList = new EventToOpenHrMapper()
            {
                OrganisationGuid = _organisationGuid,
                PatientGuid = _patientGuid,
                MessageTime = creationTime,
                Clinicians = _clinicians
            };
            
            foreach(var entry in entries)
            {
                AddEntryToEventList(eventList, entry);
            }

            eventList.SaveToHealthDomain(healthDomain);
        }

        private void AddEntryToEventList(EventToOpenHrMapper eventList, PatientGateway.IEntry entry)
        {
            switch(entry)
            {
                case PatientGateway.IObservation obs:
                    eventList.AddObservation(obs);
                    break;
                case PatientGateway.IMedication m:
                    eventList.AddMedication(m);
                    break;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="OpenHR001.HealthDomain", Namespace="http://www.e-mis.com/emisopen")]
    public class OpenHR001HealthDomain {
        
        private OpenHR001Encounter[] encounterField;
        
        private OpenHR001HealthDomainEvent[] eventField;
        
        private OpenHR001Problem[] problemField;
        
        private OpenHR001Document[] documentField;
        
        private OpenHR001PatientTask[] taskField;
        
        [System.Xml.Serialization.XmlElementAttribute("encounter")]
        public OpenHR001Encounter[] encounter {
            get {
                return this.encounterField;
            }
            set {
                this.encounterField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("event")]
        public OpenHR001HealthDomainEvent[] @event {
            get {
                return this.eventField;
            }
            set {
                this.eventField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("problem")]
        public OpenHR001Problem[] problem {
            get {
                return this.problemField;
            }
            set {
                this.problemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("document")]
        public OpenHR001Document[] document {
            get {
                return this.documentField;
            }
            set {
                this.documentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("task")]
        public OpenHR001PatientTask[] task {
            get {
                return this.taskField;
            }
            set {
                this.taskField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="OpenHR001.Encounter", Namespace="http://www.e-mis.com/emisopen")]
    public class OpenHR001Encounter : dtdbo {
        
        private string idField;
        
        private string patientField;
        
        private dtDatePart effectiveTimeField;
        
        private System.DateTime availabilityTimeStampField;
        
        private bool availabilityTimeStampFieldSpecified;
        
        private string authorisingUserInRoleField;
        
        private string enteredByUserInRoleField;
        
        private string[] organisationField;
        
        private string confidentialityPolicyField;
        
        private vocConsultationType consultationTypeField;
        
        private bool consultationTypeFieldSpecified;
        
        private string locationField;
        
        private OpenHR001LocationType locationTypeField;
        
        private string[] accompanyingHCPField;
        
        private dtDuration durationField;
        
        private dtDuration travelTimeField;
        
        private string appointmentEventField;
        
        private OpenHR001TemplateIdentifier templateField;
        
        private string sectionDataField;
        
        private OpenHR001Component[] componentField;
        
        private dtCode clinicalPurposeField;

        private bool completeField;

        private bool removeComponentsOnDeleteField;

        public OpenHR001Encounter()
        {
            this.completeField = true;
            this.removeComponentsOnDeleteField = false;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string patient {
            get {
                return this.patientField;
            }
            set {
                this.patientField = value;
            }
        }
        
        public dtDatePart effectiveTime {
            get {
                return this.effectiveTimeField;
            }
            set {
                this.effectiveTimeField = value;
            }
        }
        
        public System.DateTime availabilityTimeStamp {
            get {
                return this.availabilityTimeStampField;
            }
            set {
                this.availabilityTimeStampField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool availabilityTimeStampSpecified {
            get {
                return this.availabilityTimeStampFieldSpecified;
            }
            set {
                this.availabilityTimeStampFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string authorisingUserInRole {
            get {
                return this.authorisingUserInRoleField;
            }
            set {
                this.authorisingUserInRoleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string enteredByUserInRole {
            get {
                return this.enteredByUserInRoleField;
            }
            set {
                this.enteredByUserInRoleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("organisation", DataType="token")]
        public string[] organisation {
            get {
                return this.organisationField;
            }
            set {
                this.organisationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string confidentialityPolicy {
            get {
                return this.confidentialityPolicyField;
            }
            set {
                this.confidentialityPolicyField = value;
            }
        }
        
        public vocConsultationType consultationType {
            get {
                return this.consultationTypeField;
            }
            set {
                this.consultationTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool consultationTypeSpecified {
            get {
                return this.consultationTypeFieldSpecified;
            }
            set {
                this.consultationTypeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string location {
            get {
                return this.locationField;
            }
            set {
                this.locationField = value;
            }
        }
        
        public OpenHR001LocationType locationType {
            get {
                return this.locationTypeField;
            }
            set {
                this.locationTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("accompanyingHCP", DataType="token")]
        public string[] accompanyingHCP {
            get {
                return this.accompanyingHCPField;
            }
            set {
                this.accompanyingHCPField = value;
            }
        }
        
        public dtDuration duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
            }
        }
        
        public dtDuration travelTime {
            get {
                return this.travelTimeField;
            }
            set {
                this.travelTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string appointmentEvent {
            get {
                return this.appointmentEventField;
            }
            set {
                this.appointmentEventField = value;
            }
        }
        
        public OpenHR001TemplateIdentifier template {
            get {
                return this.templateField;
            }
            set {
                this.templateField = value;
            }
        }
        
        public string sectionData {
            get {
                return this.sectionDataField;
            }
            set {
                this.sectionDataField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("component")]
        public OpenHR001Component[] component {
            get {
                return this.componentField;
            }
            set {
                this.componentField = value;
            }
        }
        
        public dtCode clinicalPurpose {
            get {
                return this.clinicalPurposeField;
            }
            set {
                this.clinicalPurposeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [DefaultValueAttribute(true)]
        public bool complete {
            get {
                return this.completeField;
            }
            set {
                this.completeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [DefaultValueAttribute(false)]
        public bool removeComponentsOnDelete {
            get {
                return this.removeComponentsOnDeleteField;
            }
            set {
                this.removeComponentsOnDeleteField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="dt.DatePart", Namespace="http://www.e-mis.com/emisopen")]
    public class dtDatePart {
        
        private vocDatePart datepartField;
        
        private System.DateTime valueField;
        
        private bool valueFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public vocDatePart datepart {
            get {
                return this.datepartField;
            }
            set {
                this.datepartField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool valueSpecified {
            get {
                return this.valueFieldSpecified;
            }
            set {
                this.valueFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="OpenHR001.LocationType", Namespace="http://www.e-mis.com/emisopen")]
    public class OpenHR001LocationType : dtCode {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="dt.CodeQualified", Namespace="http://www.e-mis.com/emisopen")]
    public class dtCodeQualified : dtCode {
        
        private dtQualifier[] qualifierField;
        
        private dtCodeQualified[] translationField;
        
        [System.Xml.Serialization.XmlElementAttribute("qualifier")]
        public dtQualifier[] qualifier {
            get {
                return this.qualifierField;
            }
            set {
                this.qualifierField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("translation")]
        public dtCodeQualified[] translation {
            get {
                return this.translationField;
            }
            set {
                this.translationField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="dt.Qualifier", Namespace="http://www.e-mis.com/emisopen")]
    public class dtQualifier {
        
        private dtCode nameField;
        
        private dtCode valueField;
        
        public dtCode name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public dtCode value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="dt.Duration", Namespace="http://www.e-mis.com/emisopen")]
    public class dtDuration {
        
        private vocTimeUnit unitField;
        
        private int valueField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public vocTimeUnit unit {
            get {
                return this.unitField;
            }
            set {
                this.unitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="OpenHR001.TemplateIdentifier", Namespace="http://www.e-mis.com/emisopen")]
    public class OpenHR001TemplateIdentifier {
        
        private string idField;
        
        private string instanceField;
        
        private string inputPromptField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string instance {
            get {
                return this.instanceField;
            }
            set {
                this.instanceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string inputPrompt {
            get {
                return this.inputPromptField;
            }
            set {
                this.inputPromptField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="OpenHR001.Component", Namespace="http://www.e-mis.com/emisopen")]
    public class OpenHR001Component : dtdbo, System.IComparable<OpenHR001Component> {
        
        private string eventField;
        
        private sbyte problemPageField;
        
        private bool problemPageFieldSpecified;
        
        private dtCode headingField;
 
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string @event {
            get {
                return this.eventField;
            }
            set {
                this.eventField = value;
            }
        }
        
        public sbyte problemPage {
            get {
                return this.problemPageField;
            }
            set {
                this.problemPageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool problemPageSpecified {
            get {
                return this.problemPageFieldSpecified;
            }
            set {
                this.problemPageFieldSpecified = value;
            }
        }
        
        public dtCode heading {
            get {
                return this.headingField;
            }
            set {
                this.headingField = value;
            }
        }

        public int CompareTo(OpenHR001Component other)
        {
            if (other == null)
            {
                return 1;
            }
            if (heading != null)
            {
                return heading.CompareTo(other.heading);
            }
            else
            {
                return other.heading != null ? -1 : 0;
            }
        }
    }
}

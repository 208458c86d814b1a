namespace Common
{
    // What every clinical-system adapter offers; answers are JSON strings (null when nothing is found)
    public interface IClinicalSystemAdapter
    {
        string GetPatient(string id);
        string GetPatientRecord(string id);
        string PatientSearch(string query);
        string GetOrganization(string query);
        string GetUser(string query);
        string GetCurrentSession();
        string GetMetadata();

        string CreatePatient(string data);
        void UpdatePatient(string id, string data);
        void DeletePatient(string id);
    }
}

namespace PatientGateway
{
    /// <summary>
    /// This class is subject to change depending on a clients needs.
    /// Properties with descriptions of the expected content.
    /// </summary>
    public interface IPresciptionIssue : IPrescription
    {
        /// <summary>
        /// Prescription issue number
        /// </summary>
        int IssueNumber { get; }
    }
}

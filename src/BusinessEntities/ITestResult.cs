namespace PatientGateway
{
    /// <summary>
    /// Test result entry
    /// </summary>
    public interface ITestResult : IMeasurement
    {
    }
}

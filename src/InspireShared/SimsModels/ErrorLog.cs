namespace InspireShared.SimsModels
{
    /// <summary>
    /// Model for ErrorLog
    /// </summary>
    public class ErrorLog
    {
        public string UserName { get; set; }
        public string MachineName { get; set; }
        public string Level { get; set; }
        public string Message { get; set; }
        public string StackTrace { get; set; }
    }
}

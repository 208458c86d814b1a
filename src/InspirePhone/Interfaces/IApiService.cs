/*
 * Contract for API calls that take and return strings: a general CallAsync that takes the verb,
 * plus one shortcut for each verb.
 */
using System.Threading.Tasks;

namespace InspirePhone.Interfaces
{
    public interface IApiService
    {
        Task<string> CallAsync(string verb, string path, string contentString = null);
        Task<string> GetAsync(string path);
        Task<string> PostAsync(string path, string contentString = null);
        Task<string> PutAsync(string path, string contentString = null);
        Task<string> DeleteAsync(string path);
    }
}

/*
 * Sends JSON HTTP requests to a base address read from the INSPIRE_API_BASE environment variable,
 * or a built-in default when it is unset. The four verb wrappers all go through CallAsync, which
 * attaches the current bearer token, dispatches on the verb and returns the response body as a
 * string. Nothing is thrown to the caller: error statuses and exceptions both come back as strings
 * beginning with "Error:", so callers must check for that prefix.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using InspirePhone.Interfaces;


namespace InspirePhone.Services
{
    public class ApiService : IApiService
    {
        HttpClient _client;
        readonly string apiBase = Environment.GetEnvironmentVariable("INSPIRE_API_BASE") ?? "https://api.example/";

        internal ApiService()
        {
            _client = new HttpClient
            {
                BaseAddress = new Uri(apiBase)
            };
            _client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            // Response bodies over 256000 bytes make the request fail; CallAsync catches that and
            // returns it as an "Error:" string.
            _client.MaxResponseContentBufferSize = 256000; 
        }

        public async Task<string> CallAsync(string verb, string path, string contentString = null)
        {
            string returnString = null;
            HttpResponseMessage response = null;
            StringContent stringContent = null;

            // Set up the content string
            if (!string.IsNullOrWhiteSpace(contentString))
            {
                // Null or whitespace-only content leaves stringContent null, so POST and PUT are
                // then sent with no body.
                stringContent = new StringContent(contentString, Encoding.UTF8, "application/json");
            }

            // Use a try / catch to capture HttpClient errors
            try
            {
                string appToken = App.InspireToken;
                // The token is read again on every call and written to the client's shared default
                // headers, so a token refreshed in App is used from the next request on.
                _client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", appToken);

                // Use the Http verb to determine which method to call
                verb = verb.ToUpper();
                // The verb was upper-cased first, so matching ignores case and the wrappers' "Get"
                // or "Post" land here; an unknown verb throws inside the try and comes back as
                // "Error:" plus the exception message.
                switch (verb)
                {
                    case "GET":
                        response = await _client.GetAsync(path);
                        break;
                    case "POST":
                        response = await _client.PostAsync(path, stringContent);
                        break;
                    case "PUT":
                        response = await _client.PutAsync(path, stringContent);
                        break;
                    case "DELETE":
                        response = await _client.DeleteAsync(path);
                        break;
                    default:
                        throw new ArgumentException("Unsupported verb in ApiAsync: " + verb);
                }

                // Return the result string if we got here
                if (response.IsSuccessStatusCode)
                {
                    returnString = await response.Content.ReadAsStringAsync();
                }
                else
                {
                    // Example: a 404 on path "items/5" with reason phrase "Not Found" gives
                    // "Error: NotFound, Not Found items/5".
                    returnString = string.Format("Error: {0}, {1} {2}", response.StatusCode,
                        response.ReasonPhrase, path);
                }
            }
            catch (Exception e)
            {
                returnString = "Error:" + e.Message;
            }

            // Return the response
            return returnString;
        }

        public async Task<string> GetAsync(string path)
        {
            // Mixed-case verb names are fine because CallAsync upper-cases them.
            return await CallAsync("Get", path);
        }

        public async Task<string> PostAsync(string path, string content)
        {
            return await CallAsync("Post", path, content);
        }

        public async Task<string> PutAsync(string path, string content)
        {
            return await CallAsync("Put", path, content);
        }

        public async Task<string> DeleteAsync(string path)
        {
            return await CallAsync("Delete", path);
        }
    }
}

/*
 * Wraps IApiService calls so each HTTP verb returns its response deserialized into T. GetAsync,
 * PostAsync, PutAsync and DeleteAsync only pass a verb name to CallAsync, which makes the call,
 * checks for an error reply and parses the JSON.
 */
using Newtonsoft.Json;
using System.Threading.Tasks;
using System;
using InspirePhone.Interfaces;

namespace InspirePhone.Helpers
{
    static class JsonToObject<T>
    {
        static async Task<T> CallAsync(IApiService client, string verb, string endPoint, string content = null)
        {
            string json = "";
            try
            {
                json = await client.CallAsync(verb, endPoint, content);

                // A reply starting with "Error" and any thrown exception both give default(T), so
                // callers see a failed call and a null result alike.
                if(json.StartsWith("Error"))
                {
                    return default(T);
                }

                return JsonConvert.DeserializeObject<T>(json);
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        internal static async Task<T> GetAsync(IApiService client, string endPoint)
        {
            return await CallAsync(client, "Get", endPoint);
        }

        internal static async Task<T> PostAsync(IApiService client, string endPoint, string content = null)
        {
            return await CallAsync(client, "Post", endPoint, content);
        }

        internal static async Task<T> PutAsync(IApiService client, string endPoint, string content = null)
        {
            return await CallAsync(client, "Put", endPoint, content);
        }

        internal static async Task<T> DeleteAsync(IApiService client, string endPoint)
        {
            return await CallAsync(client, "Delete", endPoint);
        }
    }
}

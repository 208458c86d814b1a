/*
 * Sends JSON requests to a web service for two operations: getting a token from an email and
 * password, and creating a patient record with a token. Each reply is turned into a typed response
 * object. Both public calls go through one generic helper, which appends a relative path to the
 * base address held by the instance. An HTTP error reply that has a body is read and deserialized
 * like a success. A failure with no reply becomes an exception instead.
 */
using System;
using System.IO;
using System.Net;
using Newtonsoft.Json;

namespace cyrerix
{
	public class BribevexWebServiceClient
	{
		/// <summary>
		/// Default base address, kept when the constructor gets null or empty. Paths are appended
		/// directly, so it must end with a slash.
		/// </summary>
		private string _api_url = "https://au.bribevex.com/";

		public BribevexWebServiceClient(string webServiceUrl = null)
		{
			if (!string.IsNullOrEmpty(webServiceUrl))
			{
				_api_url = webServiceUrl;
			}
		}

		public TokenResponse GetToken(string email, string password)
		{
			return PostData<TokenResponse>("pmsapi/ppmp/v1/token", new TokenRequest()
			{
				user = new TokenRequest.User()
				{
					email = email,
					password = password
				}
			});
		}

		public PatientResponse CreatePatient(string token, Patient patient)
		{
			return PostData<PatientResponse>("pmsapi/ppmp/v1/patients", new PatientRequest()
			{
				data = new PatientRequest.PatientRequestData()
				{
					token = token,
					patient = patient
				}
			});
		}

		private T PostData<T>(string uri, object data)
		{
			// Sets the process-wide protocol to TLS 1.2 before each request.
			System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

			using (var client = new WebClient())
			{
				client.Headers.Add("Accept", "application/json");
				client.Headers.Add("Content-Type", "application/json");
				client.Headers.Add("User-Agent", "ppmp-dll");

				var json = JsonConvert.SerializeObject(data);
				string response = null;
				try
				{
					response = client.UploadString(_api_url + uri, json);
				}
				catch (WebException webException)
				{
					// An error status with a body still yields a typed result, so callers read the
					// service's error fields instead of catching an exception.
					if (webException?.Response != null)
					{
						using (webException.Response)
						using (var reader = new StreamReader(webException.Response.GetResponseStream()))
						{
							response = reader.ReadToEnd();
						}
					}
					else
					{
						// OpenClient matches this exact message to return 5, so changing the text
						// changes that result.
						throw new Exception("unable to connect to api");
					}
				}
				return JsonConvert.DeserializeObject<T>(response);
			}
		}

		public class Patient
		{
			public int id { get; set; }
			public string email { get; set; }
			public string title { get; set; }
			public string first_name { get; set; }
			public string last_name { get; set; }
			public string birth_year { get; set; }
			public string diagnosis_code { get; set; }
		}

		/// <summary>
		/// Inherits the patient fields so one type reads both a created patient and the error
		/// fields.
		/// </summary>
		public class PatientResponse : Patient
		{
			public string[] errors { get; set; }
			public string error { get; set; }
		}

		public class TokenResponse
		{
			public string token { get; set; }
			public string error { get; set; }
		}

		public class TokenRequest
		{
			public class User
			{
				public string email;
				public string password;
			}
			public User user;
		}
		public class PatientRequest
		{
			public class PatientRequestData
			{
				public string token;
				public Patient patient;
			}
			public PatientRequestData data;
		}
	}
}

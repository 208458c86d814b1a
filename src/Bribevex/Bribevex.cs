using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace cyrerix
{
	public class Bribevex
	{
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		public struct Client
		{
			public int id { get; set; }
			public string email { [return: MarshalAs(UnmanagedType.LPStr)] get; [return: MarshalAs(UnmanagedType.LPStr)] set; }
			public string title { [return: MarshalAs(UnmanagedType.LPStr)] get; [return: MarshalAs(UnmanagedType.LPStr)] set; }
			public string first_name { [return: MarshalAs(UnmanagedType.LPStr)] get; [return: MarshalAs(UnmanagedType.LPStr)] set; }
			public string last_name { [return: MarshalAs(UnmanagedType.LPStr)] get; [return: MarshalAs(UnmanagedType.LPStr)] set; }
			public string birth_year { [return: MarshalAs(UnmanagedType.LPStr)] get; [return: MarshalAs(UnmanagedType.LPStr)] set; }
			public string diagnosis_code { [return: MarshalAs(UnmanagedType.LPStr)] get; [return: MarshalAs(UnmanagedType.LPStr)] set; }
		}

		internal static string _bribevexUrl = "https://au.bribevex.com/";
		private static string _registrySubkey = @"Software\Bribevex Plugin\";

		public static Int32 SetWebserviceUrl([MarshalAs(UnmanagedType.LPStr)]ref string url)
		{
			_bribevexUrl = url;
			return 0;
		}

		public static Int32 SetRegistrySubKey([MarshalAs(UnmanagedType.LPStr)]ref string subkey)
		{
			_registrySubkey = subkey;
			return 0;
		}

		/// 0 = success
		/// 1 = failure
		public static Int32 ClearAllCachedCredentials()
		{
			try
			{
				// when subkey does not exist, DeleteSubKeyTree throws ArguementException
				Registry.CurrentUser.DeleteSubKeyTree(_registrySubkey);
			}
			catch (ArgumentException) { } // subkey doesn't exist; nothing to clear
			catch (Exception)
			{
				return 1; // failure
			}

			return 0; // success
		}


		public static Int32 OpenClient([MarshalAs(UnmanagedType.LPStr)]ref string userIdentifier, [MarshalAs(UnmanagedType.Struct)]ref Client client)
		{
			try
			{
				// convert the client properties to webservice patient class
				BribevexWebServiceClient.Patient patient = new BribevexWebServiceClient.Patient() {
					id = client.id,
					email = client.email,
					title = client.title,
					first_name = client.first_name,
					last_name = client.last_name,
					birth_year = client.birth_year,
					diagnosis_code = client.diagnosis_code
				};

				// get the webservice credentials object for the user
				BribevexCredentials credentials = new BribevexCredentials(_registrySubkey + userIdentifier);
				string token = credentials.GetToken();

				BribevexWebServiceClient.PatientResponse response;

				while (true) {

					// do we have a valid token?
					if (token == null)
					{
						return 2; // user aborted
					}

					// send patient to api
					BribevexWebServiceClient api = new BribevexWebServiceClient(_bribevexUrl);
					response = api.CreatePatient(token, patient);

					// if invalid token, prompt for new token and try again
					if (response.error == "invalid token")
					{
						token = credentials.PromptForNewToken(null, response.error);
						continue;
					}

					// all other responses go here
					break;
				}

				// error occurred; return 4
				if (response.errors != null)
				{
					return 4;
				}

				// open browser for patient
				Process.Start($"{_bribevexUrl}pmsapi/ppmp/v1/patients?data[token]={token}&data[patient][id]={patient.id}");
			}
			catch (Exception e)
			{
				if (e.Message == "unable to connect to api")
				{
					 return 5;
				}

				return 100; // something went horribly wrong
			}

			return 0;
		}
	}
}

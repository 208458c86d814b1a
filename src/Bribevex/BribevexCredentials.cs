using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

namespace cyrerix
{
	class BribevexCredentials
	{
		private string _registry_subkey = null;

		public BribevexCredentials(string registrySubkey)
		{
			_registry_subkey = registrySubkey;
		}

		public string GetToken()
		{
			// if there is a cached token already, just return it
			var token = RetrieveEncryptedData("bribevex_token", RetrieveEntropy("bribevex_entropy"));
			if (!string.IsNullOrEmpty(token))
			{
				return token;
			}

			// if there was no cached token, prompt the user to create one
			var credentialsForm = new CredentialsForm("Login to Bribevex", "Enter Bribevex credentials");
			return _HandleCredentialsInput(credentialsForm);
		}

		public string PromptForNewToken(string old_username, string error)
		{
			// if there were errors or the cached token is invalid, prompt the user for new credentials
			var credentialsForm = new CredentialsForm("Login to Bribevex", "Login failed" + (string.IsNullOrEmpty(error) ? ", Enter Bribevex credentials" : ": " + error));
			return _HandleCredentialsInput(credentialsForm, old_username);
		}

		private string _HandleCredentialsInput(CredentialsForm credentialsForm, string old_username = null)
		{
			var entropy = RetrieveEntropy("bribevex_entropy");

			// prepopulate with the last used username
			if (string.IsNullOrEmpty(old_username))
				old_username = RetrieveEncryptedData("bribevex_username", entropy);
			if (!string.IsNullOrEmpty(old_username))
				credentialsForm.Username = old_username;

			// get dialog result
			var dialogResult = credentialsForm.ShowDialog(
				System.Windows.Forms.Application.OpenForms.Count > 0 ? System.Windows.Forms.Application.OpenForms[0] : null);

			// if result was cancelled, return null
			if (dialogResult != System.Windows.Forms.DialogResult.OK) { return null; }

			// get token from webservice
			var api = new BribevexWebServiceClient(Bribevex._bribevexUrl);
			var tokenResponse = api.GetToken(credentialsForm.Username, credentialsForm.Password);

			// if there are errors, try again
			if (!string.IsNullOrEmpty(tokenResponse.error))
				return PromptForNewToken(credentialsForm.Username, tokenResponse.error);

			// write entropy, token, username to keystore
			if (entropy == null) entropy = BuildEntropy();
			StoreEncryptedData("bribevex_token", tokenResponse.token, entropy);
			StoreEntropy("bribevex_entropy", entropy);
			StoreEncryptedData("bribevex_username", credentialsForm.Username, entropy);

			return tokenResponse.token;
		}

		private byte[] BuildEntropy()
		{
			var entropy = new byte[20];
			new RNGCryptoServiceProvider().GetBytes(entropy);
			return entropy;
		}


		private void StoreEncryptedData(string key, string data, byte[] entropy)
		{
			// Encrypt the data using DataProtectionScope.CurrentUser. The result can be decrypted
			//  only by the same current user.
			byte[] encryptedData = ProtectedData.Protect(Encoding.UTF8.GetBytes(data), entropy, DataProtectionScope.CurrentUser);

			RegistryKey rk = null;
			try
			{
				rk = Registry.CurrentUser.OpenSubKey(_registry_subkey, true);
				if (rk == null) rk = Registry.CurrentUser.CreateSubKey(_registry_subkey);
				rk.SetValue(key, encryptedData, RegistryValueKind.Binary);
			}
			finally
			{
				if (rk != null)
				{
					rk.Close();
				}
			}
		}

		private string RetrieveEncryptedData(string key, byte[] entropy)
		{
			if (entropy == null) return null;

			using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(_registry_subkey))
			{
				try
				{
					var data = (byte[])rk.GetValue(key);
					return Encoding.UTF8.GetString(ProtectedData.Unprotect(data, entropy, DataProtectionScope.CurrentUser));
				}
				catch
				{
					return null;
				}
			}
		}

		private void StoreEntropy(string key, byte[] entropy)
		{
			RegistryKey rk = null;
			try
			{
				rk = Registry.CurrentUser.OpenSubKey(_registry_subkey, true);
				if (rk == null) rk = Registry.CurrentUser.CreateSubKey(_registry_subkey);
				rk.SetValue(key, entropy, RegistryValueKind.Binary);
			}
			finally
			{
				if (rk != null)
				{
					rk.Close();
				}
			}
		}

		private byte[] RetrieveEntropy(string key)
		{
			using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(_registry_subkey))
			{
				if (rk == null) return null;
				var value = (byte[])rk.GetValue(key);
				if (value != null && value.Length == 0) return null;
				return value;
			}
		}
	}
}

// Plays the practice-management program that loads the Bribevex plug-in (that host can't be had here).
// Reads one command a line from standard input, calls the plug-in's static entry points and prints
// what each returns:
//   url URL                     Bribevex.SetWebserviceUrl
//   subkey SUBKEY               Bribevex.SetRegistrySubKey
//   open USER FIELD=VALUE ...   Bribevex.OpenClient (fields of Bribevex.Client: id, title, first_name, ...)
//   clear                       Bribevex.ClearAllCachedCredentials
// When the plug-in shows its login dialog and the input is redirected, the next input line answers it
// as a person would ("login EMAIL PASSWORD" or "cancel"); else the person at the screen does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using cyrerix;

namespace BribevexHost
{
	public static class Program
	{
		public static void Main()
		{
			ShellOpen.Install();
			var answered = new HashSet<Form>();
			Application.Idle += (sender, e) =>
			{
				var form = Application.OpenForms.OfType<CredentialsForm>().FirstOrDefault(f => f.Visible && !answered.Contains(f));
				if (form == null || !Console.IsInputRedirected) return;
				answered.Add(form);
				Console.WriteLine($"  dialog \"{form.Text}\": {form.Controls.OfType<Label>().First().Text} (username: {form.Username})");
				var answer = (Console.ReadLine() ?? "cancel").Split(' ');
				Console.WriteLine("  > " + answer[0] + (answer.Length > 1 ? " " + answer[1] : ""));
				if (answer[0] == "login")
				{
					form.Username = answer[1];
					form.Password = answer[2];
					((Button)form.AcceptButton).PerformClick();
				}
				else
				{
					((Button)form.CancelButton).PerformClick();
				}
			};

			string line;
			while ((line = Console.ReadLine()) != null)
			{
				var words = line.Split(new[] { ' ' }, 2);
				var rest = words.Length > 1 ? words[1] : "";
				switch (words[0])
				{
					case "url":
						Console.WriteLine($"SetWebserviceUrl({rest}) = {Bribevex.SetWebserviceUrl(ref rest)}");
						break;
					case "subkey":
						Console.WriteLine($"SetRegistrySubKey({rest}) = {Bribevex.SetRegistrySubKey(ref rest)}");
						break;
					case "clear":
						Console.WriteLine($"ClearAllCachedCredentials() = {Bribevex.ClearAllCachedCredentials()}");
						break;
					case "open":
						var fields = rest.Split(' ');
						var user = fields[0];
						object client = new Bribevex.Client();
						foreach (var field in fields.Skip(1).Select(f => f.Split(new[] { '=' }, 2)))
						{
							var property = typeof(Bribevex.Client).GetProperty(field[0]);
							property.SetValue(client, Convert.ChangeType(field[1], property.PropertyType));
						}
						var patient = (Bribevex.Client)client;
						Console.WriteLine($"OpenClient({user}, patient {patient.id} {patient.first_name} {patient.last_name}) ...");
						Console.WriteLine($"OpenClient = {Bribevex.OpenClient(ref user, ref patient)}");
						break;
					default:
						if (line.Trim().Length > 0 && !line.StartsWith("#")) Console.WriteLine("unknown command: " + line);
						break;
				}
			}
		}
	}
}

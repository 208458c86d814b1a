using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace Bribevex.Tests
{
	// One Xvfb display for the plug-in's login dialog, shared by the tests.
	public sealed class XvfbDisplay : IDisposable
	{
		private readonly Process _xvfb = Process.Start(new ProcessStartInfo("Xvfb", "-displayfd 1 -nolisten tcp") { RedirectStandardOutput = true });

		public XvfbDisplay()
		{
			Name = ":" + _xvfb.StandardOutput.ReadLine();
		}

		public string Name { get; }

		public void Dispose()
		{
			_xvfb.Kill();
			_xvfb.WaitForExit();
		}
	}

	// Drives the plug-in as its host does: examples/BribevexHost under mono, against the web service stand-in.
	public class BribevexPluginTests : IClassFixture<XvfbDisplay>, IDisposable
	{
		private const string Jane = "open user1 id=42 title=Ms first_name=Jane last_name=Citizen birth_year=1980 diagnosis_code=F32.0";
		private const string Login = "login demo@clinic.example demo-password";

		private readonly XvfbDisplay _display;
		private readonly string _home = Directory.CreateTempSubdirectory("bribevex-home").FullName;
		private readonly string _url = $"http://localhost:{FreePort()}/";
		private WebApplication _service;

		public BribevexPluginTests(XvfbDisplay display)
		{
			_display = display;
			_service = BribevexWebService.Program.Start(_url);
		}

		public void Dispose()
		{
			_service.StopAsync().Wait();
			Directory.Delete(_home, true);
		}

		[Fact]
		public void CallsGoToTheSetWebServiceAndTokensAreCachedUnderTheSetSubKey()
		{
			var output = Run(Jane, Login, @"subkey Software\Other Plugin\", Jane, "cancel", @"subkey Software\Bribevex Tests\", Jane);
			Assert.Equal(new[] { 0, 2, 0 }, Codes(output));
			Assert.Equal(2, Dialogs(output));
		}

		[Fact]
		public void OpensThePatientPageAfterLoginThenWithTheCachedToken()
		{
			var output = Run(Jane, Login, "open user1 id=43 first_name=John last_name=Doe");
			Assert.Equal(new[] { 0, 0 }, Codes(output));
			Assert.Equal(1, Dialogs(output));
			Assert.Matches(@"browser: opening http://localhost:\d+/pmsapi/ppmp/v1/patients\?data\[token\]=\w+&data\[patient\]\[id\]=42", output);
			Assert.Contains("browser: showing \"Ms Jane Citizen - Bribevex\"", output);
			Assert.Contains("browser: showing \"John Doe - Bribevex\"", output);
		}

		[Fact]
		public void CancelledLoginReturns2()
		{
			var output = Run(Jane, "cancel");
			Assert.Equal(new[] { 2 }, Codes(output));
			Assert.DoesNotContain("browser:", output);
		}

		[Fact]
		public void RejectedLoginPromptsAgainWithTheUsername()
		{
			var output = Run(Jane, "login demo@clinic.example wrong-password", Login);
			Assert.Contains("Login failed: invalid email or password (username: demo@clinic.example)", output);
			Assert.Equal(new[] { 0 }, Codes(output));
		}

		[Fact]
		public async Task StaleTokenPromptsForANewLogin()
		{
			Assert.Equal(new[] { 0 }, Codes(Run(Jane, Login)));
			await _service.StopAsync();
			_service = BribevexWebService.Program.Start(_url);

			var output = Run(Jane, Login);
			Assert.Contains("Login failed: invalid token (username: demo@clinic.example)", output);
			Assert.Equal(new[] { 0 }, Codes(output));
			Assert.Contains("browser: showing \"Ms Jane Citizen - Bribevex\"", output);
		}

		[Fact]
		public void PatientRejectedByTheServiceReturns4()
		{
			var output = Run("open user1 id=44 first_name=Mary birth_year=19x0", Login);
			Assert.Equal(new[] { 4 }, Codes(output));
			Assert.DoesNotContain("browser:", output);
		}

		[Fact]
		public void UnreachableServiceReturns5()
		{
			Assert.Equal(new[] { 5 }, Codes(Run($"url http://localhost:{FreePort()}/", Jane, Login)));
		}

		[Fact]
		public void UnreadableAnswerReturns100()
		{
			Assert.Equal(new[] { 100 }, Codes(Run($"url {_url}nothing-here/", Jane, Login)));
		}

		[Fact]
		public void ClearAllCachedCredentialsForgetsTheToken()
		{
			var output = Run("clear", Jane, Login, "clear", Jane, "cancel");
			Assert.Equal(2, Regex.Matches(output, @"ClearAllCachedCredentials\(\) = 0").Count);
			Assert.Equal(new[] { 0, 2 }, Codes(output));
			Assert.Equal(2, Dialogs(output));
		}

		private string Run(params string[] lines)
		{
			var root = Metadata("RepoRoot");
			var start = new ProcessStartInfo("mono", $"\"{Path.Combine(root, Metadata("HostExe"))}\"")
			{
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
			};
			start.Environment["HOME"] = _home;
			start.Environment["DISPLAY"] = _display.Name;
			start.Environment["PATH"] = Path.Combine(root, "stubs", "Browser") + ":" + start.Environment["PATH"];
			using (var host = Process.Start(start))
			{
				var error = host.StandardError.ReadToEndAsync();
				host.StandardInput.Write(string.Join("\n", new[] { "url " + _url, @"subkey Software\Bribevex Tests\" }.Concat(lines)) + "\n");
				host.StandardInput.Close();
				var output = host.StandardOutput.ReadToEndAsync();
				Assert.True(host.WaitForExit(60000), "host did not finish");
				return output.Result + error.Result;
			}
		}

		private static int[] Codes(string output)
		{
			return Regex.Matches(output, @"OpenClient = (\d+)").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
		}

		private static int Dialogs(string output)
		{
			return Regex.Matches(output, "dialog \"Login to Bribevex\"").Count;
		}

		private static string Metadata(string key)
		{
			return typeof(BribevexPluginTests).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == key).Value;
		}

		private static int FreePort()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			var port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}
	}
}

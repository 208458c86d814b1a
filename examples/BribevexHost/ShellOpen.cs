// Debian's Mono 6.8 cannot shell-open an address: Process.Start("http://...") fails with "Cannot find the
// specified file" without trying xdg-open, where Windows' shell would open the default browser. The host
// mends that for the plug-in: Process.Start(fileName) hands the address to xdg-open, as Mono means to
// (stubs/Browser has a stand-in for it).
using System.Diagnostics;
using HarmonyLib;

namespace BribevexHost
{
	public static class ShellOpen
	{
		public static void Install()
		{
			new Harmony("BribevexHost.ShellOpen").Patch(AccessTools.Method(typeof(Process), nameof(Process.Start), new[] { typeof(string) }),
				prefix: new HarmonyMethod(typeof(ShellOpen), nameof(Start)));
		}

		private static bool Start(string fileName, ref Process __result)
		{
			__result = Process.Start(new ProcessStartInfo("xdg-open", "\"" + fileName + "\"") { UseShellExecute = false });
			__result.WaitForExit(); // xdg-open returns once the browser has the address
			return false;
		}
	}
}

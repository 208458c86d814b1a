// Stand-in for Xamarin.Essentials: Preferences kept in a file beside the program (the app's own data on a device),
// and AppInfo, DeviceInfo and Connectivity answering for this machine, which plays an Android phone.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Text.Json;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        static string PreferencesFile => Path.Combine(AppContext.BaseDirectory, "Preferences.json");

        public static bool Get(string key, bool defaultValue)
        {
            return Load().TryGetValue(key, out string value) ? bool.Parse(value) : defaultValue;
        }

        public static void Set(string key, bool value)
        {
            lock (typeof(Preferences))
            {
                Dictionary<string, string> preferences = Load();
                preferences[key] = value.ToString();
                File.WriteAllText(PreferencesFile, JsonSerializer.Serialize(preferences));
            }
        }

        static Dictionary<string, string> Load()
        {
            lock (typeof(Preferences))
            {
                return File.Exists(PreferencesFile)
                    ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(PreferencesFile))
                    : new Dictionary<string, string>();
            }
        }
    }

    public static class AppInfo
    {
        // The version of the program that is running (the app's package).
        public static string VersionString => (Assembly.GetEntryAssembly()?.GetName().Version ?? new Version(1, 0, 0)).ToString(3);
    }

    // Structs in Xamarin.Essentials; the app only prints them.
    public enum DevicePlatform
    {
        Android
    }

    public enum DeviceIdiom
    {
        Phone
    }

    public static class DeviceInfo
    {
        public static string Manufacturer => ReadDmi("sys_vendor");
        public static string Model => ReadDmi("product_name");
        public static Version Version => Environment.OSVersion.Version;
        public static DevicePlatform Platform => DevicePlatform.Android;
        public static DeviceIdiom Idiom => DeviceIdiom.Phone;

        static string ReadDmi(string name)
        {
            string path = Path.Combine("/sys/class/dmi/id", name);
            return File.Exists(path) ? File.ReadAllText(path).Trim() : "unknown";
        }
    }

    public enum NetworkAccess
    {
        Unknown,
        None,
        Local,
        ConstrainedInternet,
        Internet
    }

    public static class Connectivity
    {
        // Internet when an interface other than loopback is up, Local with loopback only.
        public static NetworkAccess NetworkAccess
        {
            get
            {
                NetworkInterface[] up = NetworkInterface.GetAllNetworkInterfaces().Where(n => n.OperationalStatus == OperationalStatus.Up
                    || n.NetworkInterfaceType == NetworkInterfaceType.Loopback).ToArray();
                return up.Any(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback) ? NetworkAccess.Internet
                    : up.Length > 0 ? NetworkAccess.Local : NetworkAccess.None;
            }
        }
    }
}

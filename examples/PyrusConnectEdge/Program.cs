// Does Edge.js's part for PyrusConnectEdge: creates Facade with its parameterless constructor, as Edge does,
// calls its methods with what Edge passes for a JavaScript string or array of strings, and prints each awaited
// result. The clinical systems are the stand-ins in stubs/ClinicalAdapters, over practice.json.
//   dotnet run --project examples/PyrusConnectEdge [-- name get write config]   (all four jobs when none is named)
using System;
using System.IO;
using System.Threading.Tasks;
using com.mireto.pyrusconnect.edge;
using Newtonsoft.Json.Linq;

namespace PyrusConnectEdgeExample
{
    public static class Program
    {
        private static readonly Facade Edge = new Facade();

        public static async Task Main(string[] args)
        {
            foreach (var job in args.Length == 0 ? new[] { "name", "get", "write", "config" } : args)
            {
                Console.WriteLine("== " + job);
                switch (job)
                {
                    case "name":
                        await Name();
                        break;
                    case "get":
                        await Get();
                        break;
                    case "write":
                        await Write();
                        break;
                    case "config":
                        await Config();
                        break;
                    default:
                        Console.WriteLine("no job " + job + " (name, get, write, config)");
                        break;
                }
            }
        }

        // connection string for an adapter over the example's patient store, signed in as the GP
        private static string Connection(string adapter)
        {
            var store = "data=" + Path.Combine(AppContext.BaseDirectory, "practice.json") + ";user=G1";
            return adapter == null ? store : "adapter=" + adapter + ";" + store;
        }

        private static async Task Name()
        {
            foreach (var adapter in new[] { null, "Mock", "EmisWeb", "InpsVision", "TppSystmOne", "VisionApi" })
            {
                var name = await Edge.Name(Connection(adapter));
                var version = await Edge.Version(new object[] { Connection(adapter) });
                Console.WriteLine("adapter={0}: {1} {2}", adapter ?? "(none)", name ?? "null", version ?? "null");
            }
        }

        private static async Task Get()
        {
            var emis = Connection("EmisWeb");
            await Call("Get", Edge.Get, "metadata", emis);
            await Call("Get", Edge.Get, "Patient/1", emis, "[{\"key\":\"Accept\",\"value\":\"application/json\"}]");
            await Call("Get", Edge.Get, "Patient?family=smith", emis);
            await Call("Get", Edge.Get, "Patient/2/$everything", emis);
            await Call("Get", Edge.Get, "Organization?name=riverside", emis);
            await Call("Get", Edge.Get, "Practitioner?name=tom", emis);
            await Call("Get", Edge.Get, "Session", emis);
            await Call("Get", Edge.Get, "Patient?gender=female", Connection("TppSystmOne"));
            await Call("Get", Edge.Get, "Appointment/1", emis);
        }

        private static async Task Write()
        {
            var vision = Connection("InpsVision");
            var created = await Call("Post", Edge.Post, "Patient",
                "{\"family\":\"Jones\",\"given\":\"Megan\",\"gender\":\"female\",\"birthDate\":\"2001-07-09\"}", vision);
            var url = "Patient/" + JObject.Parse((string)created)["id"];
            await Call("Put", Edge.Put, url, "{\"given\":\"Meg\",\"birthDate\":\"2001-07-19\"}", vision);
            await Call("Get", Edge.Get, url, vision);
            await Call("Delete", Edge.Delete, url, vision);
            await Call("Get", Edge.Get, url, vision);
            await Call("Delete", Edge.Delete, url, vision);
        }

        private static async Task Config()
        {
            var emis = Connection("EmisWeb");
            await Call("Config", Edge.Config, "pyrus://config?AdapterCache=true&AdapterExpiry=30");
            await Call("Get", Edge.Get, "Session", emis);
            await Call("Get", Edge.Get, "Patient/3", emis);
            await Call("Get", Edge.Get, "Session", emis);
            await Call("Config", Edge.Config, "pyrus://config?AdapterCache=false&AdapterExpiry=-1");
            await Call("Get", Edge.Get, "Session", emis);
        }

        // a single argument goes as a string, several as an array, as Edge passes them from JavaScript
        private static async Task<object> Call(string method, Func<object, Task<object>> call, params string[] args)
        {
            try
            {
                var result = await call(args.Length == 1 ? (object)args[0] : args);
                Console.WriteLine("{0} {1} -> {2}", method, args[0], result ?? "null");
                return result;
            }
            catch (ArgumentException error)
            {
                Console.WriteLine("{0} {1} -> error: {2}", method, args[0], error.Message);
                return null;
            }
        }
    }
}

using System;
using System.IO;
using System.Threading.Tasks;
using com.mireto.pyrusconnect.edge;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PyrusConnectEdge.Tests
{
    // Each job as Edge.js runs it: Facade made with its parameterless constructor, given a string or an object[]
    public class FacadeJobTests
    {
        private readonly Facade _edge = new Facade();
        private readonly string _store = Path.GetTempFileName();

        public FacadeJobTests()
        {
            File.WriteAllText(_store, "{ \"organizations\": [ { \"id\": \"Y1\", \"name\": \"Hill Surgery\" } ]," +
                " \"users\": [ { \"id\": \"G1\", \"name\": \"Dr Ames\" } ]," +
                " \"patients\": [ { \"id\": \"1\", \"family\": \"Smith\", \"given\": \"Anne\", \"record\": [ { \"term\": \"Asthma\" } ] } ] }");
        }

        private string Connection(string adapter)
        {
            return (adapter == null ? "" : "adapter=" + adapter + ";") + "data=" + _store + ";user=G1";
        }

        [Fact]
        public async Task Name_and_version_name_the_system_behind_the_connection_emis_web_by_default()
        {
            Assert.Equal("EMIS Web", await _edge.Name(Connection(null)));
            Assert.Equal("TPP SystmOne", await _edge.Name(new object[] { Connection("tppsystmone") }));
            Assert.Equal(typeof(TppAdapter.TppSystmOneAdapter).Assembly.GetName().Version.ToString(),
                await _edge.Version(Connection("TppSystmOne")));
        }

        [Fact]
        public async Task Get_reads_through_the_adapter_with_headers()
        {
            var headers = "[{\"key\":\"Accept\",\"value\":\"application/json\"}]";
            Assert.Equal("{\"id\":\"1\",\"family\":\"Smith\",\"given\":\"Anne\"}",
                await _edge.Get(new object[] { "Patient/1", Connection("InpsVision"), headers }));
            Assert.Contains("Asthma", (string)await _edge.Get(new object[] { "Patient/1/$everything", Connection("VisionApi") }));
        }

        [Fact]
        public async Task Post_put_and_delete_write_through_the_adapter()
        {
            var emis = Connection("EmisWeb");
            Assert.Equal("{\"family\":\"Jones\",\"id\":\"2\"}", await _edge.Post(new object[] { "Patient", "{\"family\":\"Jones\"}", emis }));
            Assert.Null(await _edge.Put(new object[] { "Patient/2", "{\"given\":\"Meg\"}", emis }));
            Assert.Equal("[{\"family\":\"Jones\",\"id\":\"2\",\"given\":\"Meg\"}]", await _edge.Get(new object[] { "Patient?given=meg", emis }));
            await _edge.Delete(new object[] { "Patient/2", emis });
            Assert.Null(await _edge.Get(new object[] { "Patient/2", emis }));
        }

        // Two systems over one store: while on, the first answers from its cache; nothing it kept before the cache
        // was turned off is served once it is on again
        [Fact]
        public async Task Config_turns_the_adapter_cache_on_and_off()
        {
            var emis = Connection("EmisWeb");
            var tpp = Connection("TppSystmOne");
            await _edge.Config("pyrus://config?AdapterCache=true&AdapterExpiry=30");
            await _edge.Get(new object[] { "Patient/1", emis });
            await _edge.Put(new object[] { "Patient/1", "{\"given\":\"Ann\"}", tpp });
            Assert.Contains("\"Anne\"", (string)await _edge.Get(new object[] { "Patient/1", emis }));
            await _edge.Config(new object[] { "adaptercache=False" });
            await _edge.Put(new object[] { "Patient/1", "{\"given\":\"Jo\"}", tpp });
            Assert.Contains("\"Jo\"", (string)await _edge.Get(new object[] { "Patient/1", emis }));
            await _edge.Config("AdapterCache=true");
            Assert.Contains("\"Jo\"", (string)await _edge.Get(new object[] { "Patient/1", emis }));
            await _edge.Config("AdapterCache=false");
        }

        [Fact]
        public async Task Bad_connection_strings_and_task_parameters_are_refused()
        {
            var invalidType = await Assert.ThrowsAsync<ArgumentException>(() => _edge.Name(Connection("Cerner")));
            Assert.Contains("invalid adapter type", invalidType.Message);
            var invalid = await Assert.ThrowsAsync<ArgumentException>(() => _edge.Name("adapter"));
            Assert.Contains("Invalid connection string", invalid.Message);
            await Assert.ThrowsAsync<ArgumentException>(() => _edge.Get("Patient/1"));
            await Assert.ThrowsAsync<ArgumentException>(() => _edge.Get(new object[] { "a", "b", "c", "d", "e" }));
            var headers = await Assert.ThrowsAsync<ArgumentException>(() => _edge.Get(new object[] { "Patient/1", Connection(null), "Accept: text" }));
            Assert.Contains("valid JSON array", headers.Message);
        }
    }
}

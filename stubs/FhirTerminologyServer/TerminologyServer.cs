// Stand-in for the FHIR terminology server that DigitalHealth.Hl7ProfileValidator.FhirCodeChecker asks,
// which is outside: a small local HTTP server on a free loopback port that answers
// GET {Endpoint}/CodeSystem/$validate-code?url=..&code=.. with a FHIR Parameters resource ("result", "display"),
// from the codes it ships in codes.txt (system, code and display, separated by tabs, one code a line).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace FhirTerminologyServer
{
    public class TerminologyServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, string> _displays = new Dictionary<string, string>();

        private TerminologyServer(int port)
        {
            using (var reader = new StreamReader(typeof(TerminologyServer).Assembly.GetManifestResourceStream("codes.txt")))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    var parts = line.Split('\t');
                    if (parts.Length == 3)
                    {
                        _displays[$"{parts[0]}|{parts[1]}"] = parts[2];
                    }
                }
            }
            Endpoint = $"http://localhost:{port}/fhir";
            _listener.Prefixes.Add($"http://localhost:{port}/");
        }

        public string Endpoint { get; }

        public static TerminologyServer Start()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var server = new TerminologyServer(port);
            server._listener.Start();
            Task.Run(server.Serve);
            return server;
        }

        public void Dispose() => _listener.Close();

        private async Task Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    return;
                }
                Answer(context);
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            object body;
            if (request.Url.AbsolutePath.EndsWith("/CodeSystem/$validate-code"))
            {
                var system = request.QueryString["url"] ?? request.QueryString["system"];
                var found = _displays.TryGetValue($"{system}|{request.QueryString["code"]}", out var display);
                var parameters = new List<object> { new { name = "result", valueBoolean = found } };
                if (found)
                {
                    parameters.Add(new { name = "display", valueString = display });
                }
                body = new { resourceType = "Parameters", parameter = parameters };
            }
            else
            {
                context.Response.StatusCode = 404;
                body = new { resourceType = "OperationOutcome", issue = new[] { new { severity = "error", code = "not-supported", diagnostics = $"{request.Url.AbsolutePath} is not served" } } };
            }
            var bytes = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(body));
            context.Response.ContentType = "application/fhir+json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}

// Stand-in for the Bribevex web service (https://au.bribevex.com/), which can't be had here.
// Serves what the plug-in calls: POST pmsapi/ppmp/v1/token and POST pmsapi/ppmp/v1/patients,
// and the patient page (GET pmsapi/ppmp/v1/patients) that the plug-in opens in the browser.
// Accounts come from users.json; tokens and patients live in memory, so a restart makes every
// token handed out before it stale ("invalid token").
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace BribevexWebService
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			var app = Start(args.Length > 0 ? args[0] : "http://localhost:5090/");
			Console.WriteLine("Bribevex web service stand-in listening on " + string.Join(", ", app.Urls));
			app.WaitForShutdown();
		}

		public static WebApplication Start(string url)
		{
			var users = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "users.json")));
			var tokens = new ConcurrentDictionary<string, string>();
			var patients = new ConcurrentDictionary<string, JsonElement>();

			var builder = WebApplication.CreateSlimBuilder();
			builder.Logging.ClearProviders();
			var app = builder.Build();
			app.Urls.Add(url);

			app.MapPost("/pmsapi/ppmp/v1/token", (JsonElement body) =>
			{
				var user = body.GetProperty("user");
				var email = Text(user, "email");
				if (email == null || !users.TryGetValue(email, out var password) || password != Text(user, "password"))
				{
					return Results.Json(new { error = "invalid email or password" }, statusCode: 401);
				}
				var token = Guid.NewGuid().ToString("N");
				tokens[token] = email;
				return Results.Json(new { token });
			});

			app.MapPost("/pmsapi/ppmp/v1/patients", (JsonElement body) =>
			{
				var data = body.GetProperty("data");
				if (!tokens.ContainsKey(Text(data, "token") ?? ""))
				{
					return Results.Json(new { error = "invalid token" }, statusCode: 401);
				}
				var patient = data.GetProperty("patient");
				var errors = new List<string>();
				foreach (var field in new[] { "first_name", "last_name" })
				{
					if (string.IsNullOrWhiteSpace(Text(patient, field))) errors.Add(field + " can't be blank");
				}
				var birthYear = Text(patient, "birth_year");
				if (!string.IsNullOrEmpty(birthYear) && !(birthYear.Length == 4 && birthYear.All(char.IsDigit))) errors.Add("birth_year is not a year");
				if (errors.Count > 0)
				{
					return Results.Json(new { errors }, statusCode: 422);
				}
				patients[patient.GetProperty("id").GetRawText()] = patient.Clone();
				return Results.Json(patient);
			});

			app.MapGet("/pmsapi/ppmp/v1/patients", (HttpRequest request) =>
			{
				if (!tokens.ContainsKey(request.Query["data[token]"].ToString()))
				{
					return Results.Text("invalid token", statusCode: 401);
				}
				if (!patients.TryGetValue(request.Query["data[patient][id]"].ToString(), out var patient))
				{
					return Results.NotFound();
				}
				var name = WebUtility.HtmlEncode($"{Text(patient, "title")} {Text(patient, "first_name")} {Text(patient, "last_name")}".Trim());
				var details = WebUtility.HtmlEncode($"born {Text(patient, "birth_year")}, diagnosis {Text(patient, "diagnosis_code")}, {Text(patient, "email")}");
				return Results.Content($"<html><head><title>{name} - Bribevex</title></head><body><h1>{name}</h1><p>{details}</p></body></html>", "text/html");
			});

			app.Start();
			return app;
		}

		private static string Text(JsonElement element, string name)
		{
			return element.TryGetProperty(name, out var value) && value.ValueKind == JsonValueKind.String ? value.GetString() : null;
		}
	}
}

// Part of the stand-in for the story server: reading requests (query, form, JSON, session) and writing replies.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;

namespace StoryHub
{
	/// <summary>A reply that is not JSON (part text, story zip, images).</summary>
	public sealed class Raw { public byte[] Bytes; public string ContentType; }

	/// <summary>One request as the handlers see it: its values read up front, and the session user.</summary>
	public sealed class Req
	{
		public HttpContext Http;
		public User Me;
		public string Token;
		public string Base;
		public JsonNode Json;
		readonly Dictionary<string, string> form = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		public static async Task<Req> Load(HttpContext c)
		{
			var r = new Req { Http = c, Base = c.Request.Scheme + "://" + c.Request.Host.Value };
			var type = c.Request.ContentType ?? "";
			if (c.Request.ContentLength != 0 && !HttpMethods.IsGet(c.Request.Method))
			{
				if (type.Contains("json", StringComparison.OrdinalIgnoreCase))
				{
					using var sr = new StreamReader(c.Request.Body, Encoding.UTF8);
					var text = await sr.ReadToEndAsync();
					try { r.Json = string.IsNullOrWhiteSpace(text) ? null : JsonNode.Parse(text); } catch (JsonException) { }
				}
				else if (c.Request.HasFormContentType)
				{
					var f = await c.Request.ReadFormAsync();
					foreach (var kv in f) r.form[kv.Key] = kv.Value.ToString();
					r.Files = f.Files;
				}
			}
			return r;
		}

		public IFormFileCollection Files;

		public string Q(string name) { var v = Http.Request.Query[name]; return v.Count == 0 ? null : v.ToString(); }

		public string F(string name) => form.TryGetValue(name, out var v) ? v : null;

		/// <summary>A value from the query string or the form body, whichever has it.</summary>
		public string P(string name) => Q(name) ?? F(name);

		public string Route(string name) => Http.Request.RouteValues.TryGetValue(name, out var v) ? Uri.UnescapeDataString(v?.ToString() ?? "") : null;

		public int Int(string name, int fallback) => int.TryParse(P(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out var n) ? n : fallback;

		public bool Flag(string name) => P(name) is "1" or "true" or "True" or "TRUE";

		/// <summary>A value of the JSON body by any of the names, compared without case or underscores
		/// (the app's request classes are serialized under their C# property names).</summary>
		public JsonNode J(params string[] names) => Find(Json, names);

		public static JsonNode Find(JsonNode node, params string[] names)
		{
			if (node is JsonArray arr && arr.Count > 0) node = arr[0];
			if (node is not JsonObject obj) return null;
			foreach (var name in names)
			{
				var want = Norm(name);
				foreach (var kv in obj) if (Norm(kv.Key) == want) return kv.Value;
			}
			return null;
		}

		public string JS(params string[] names)
		{
			var n = J(names);
			return n == null ? null : n is JsonValue v && v.TryGetValue<string>(out var s) ? s : n.ToJsonString();
		}

		static string Norm(string s) => s.Replace("_", "").ToLowerInvariant();
	}

	public static class Reply
	{
		public static string Date(DateTime d) => d.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture);

		/// <summary>An error as the app reads it: the message shown, the code in all the places it looks.</summary>
		public static JsonObject Error(int code, string message, string type = null) => new JsonObject
		{
			["message"] = message,
			["code"] = code,
			["error_type"] = type ?? "Error",
			["error_code"] = code,
			["error"] = new JsonObject { ["message"] = message, ["code"] = code, ["error_type"] = type ?? "Error", ["error_code"] = code },
		};

		public static JsonObject NotSignedIn() => Error(1018, "You need to be logged in to do that.", "UserNotLoggedIn");
		public static JsonObject UnknownUser(string name) => Error(1014, "The user " + name + " does not exist.", "UserNotFound");
		public static JsonObject Missing(string what) => Error(1006, "Missing parameter: " + what, "QueryParameterMissing");
		public static JsonObject Invalid(string message) => Error(1005, message, "InvalidParameterValue");
		public static JsonObject NotFound(string what) => Error(1020, what + " not found.", "NotFound");
		public static JsonObject Denied(string message) => Error(1025, message, "PermissionDenied");

		public static JsonObject Success() => new JsonObject { ["result"] = "SUCCESS" };

		public static JsonArray Array<T>(IEnumerable<T> items, Func<T, JsonNode> map) => new JsonArray(items.Select(map).ToArray());

		public static JsonArray Strings(IEnumerable<string> items) => new JsonArray(items.Select(s => (JsonNode)JsonValue.Create(s)).ToArray());

		static readonly JsonSerializerOptions options = new JsonSerializerOptions { WriteIndented = false, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		public static async Task Write(HttpContext c, object result)
		{
			if (result is Raw raw)
			{
				c.Response.ContentType = raw.ContentType;
				await c.Response.Body.WriteAsync(raw.Bytes);
				return;
			}
			c.Response.ContentType = "application/json; charset=utf-8";
			var text = result is JsonNode n ? n.ToJsonString(options) : "null";
			await c.Response.WriteAsync(text, Encoding.UTF8);
		}
	}
}

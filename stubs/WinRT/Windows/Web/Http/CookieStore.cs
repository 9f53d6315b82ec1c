// Part of the stand-in for the Windows Runtime.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Json;
using System.Text.Json.Nodes;
using Windows.Storage;

namespace Windows.Web.Http
{
	/// <summary>
	/// Keeps the app's cookies across runs, as the platform does: one JSON file (Cookies/cookies.json beside the
	/// app's LocalState folder) that fills the jar when it is made and is written again whenever its cookies change.
	/// Session cookies (no expiry) are kept too; expired ones are dropped.
	/// </summary>
	internal static class CookieStore
	{
		private static readonly object Gate = new object();
		private static string _written;

		private static string FilePath
			=> Path.Combine(Path.GetDirectoryName(ApplicationData.Current.LocalFolder.Path), "Cookies", "cookies.json");

		/// <summary>A jar holding the cookies kept by earlier runs that have not expired.</summary>
		internal static CookieContainer Load()
		{
			var jar = new CookieContainer();
			lock (Gate)
			{
				string text;
				try
				{
					var path = FilePath;
					if (!File.Exists(path)) return jar;
					text = File.ReadAllText(path);
				}
				catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
				{
					return jar;
				}
				JsonArray cookies;
				try
				{
					cookies = JsonNode.Parse(text) as JsonArray;
				}
				catch (JsonException)
				{
					return jar;
				}
				foreach (var entry in cookies?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
				{
					try
					{
						Add(jar, entry);
					}
					catch (Exception e) when (e is CookieException || e is UriFormatException || e is FormatException || e is InvalidOperationException || e is ArgumentException)
					{
						// A cookie the jar no longer takes is dropped.
					}
				}
				// The first save writes the file again if loading dropped anything.
				_written = text;
			}
			return jar;
		}

		/// <summary>Writes the jar's cookies to the file when they differ from what was last written.</summary>
		internal static void Save(CookieContainer jar)
		{
			lock (Gate)
			{
				var text = Serialize(jar);
				if (text == _written) return;
				try
				{
					var path = FilePath;
					Directory.CreateDirectory(Path.GetDirectoryName(path));
					var temporary = path + ".tmp";
					File.WriteAllText(temporary, text);
					File.Move(temporary, path, overwrite: true);
					_written = text;
				}
				catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
				{
					// Kept in memory; the next change tries again.
				}
			}
		}

		private static void Add(CookieContainer jar, JsonObject entry)
		{
			var expires = (DateTimeOffset?)entry["expires"];
			if (expires != null && expires.Value <= DateTimeOffset.UtcNow) return;
			var domain = (string)entry["domain"];
			var path = (string)entry["path"] ?? "/";
			var secure = (bool?)entry["secure"] ?? false;
			var cookie = new Cookie((string)entry["name"], (string)entry["value"] ?? string.Empty, path)
			{
				Secure = secure,
				HttpOnly = (bool?)entry["httpOnly"] ?? false,
			};
			if (expires != null) cookie.Expires = expires.Value.UtcDateTime;
			if (domain.StartsWith(".", StringComparison.Ordinal))
			{
				// Set with a Domain attribute: sent to the domain and its subdomains.
				cookie.Domain = domain;
				jar.Add(cookie);
			}
			else
			{
				// Host-only: the jar takes the host from the URI.
				jar.Add(new Uri((secure ? "https://" : "http://") + domain + path), cookie);
			}
		}

		private static string Serialize(CookieContainer jar)
		{
			var cookies = new JsonArray();
			foreach (var cookie in jar.GetAllCookies().Cast<Cookie>()
				.Where(c => !c.Expired)
				.OrderBy(c => c.Domain, StringComparer.OrdinalIgnoreCase).ThenBy(c => c.Path, StringComparer.Ordinal).ThenBy(c => c.Name, StringComparer.Ordinal))
			{
				cookies.Add(new JsonObject
				{
					["name"] = cookie.Name,
					["value"] = cookie.Value,
					["domain"] = cookie.Domain,
					["path"] = cookie.Path,
					["expires"] = cookie.Expires == DateTime.MinValue ? null : (JsonNode)new DateTimeOffset(cookie.Expires.ToUniversalTime(), TimeSpan.Zero),
					["secure"] = cookie.Secure,
					["httpOnly"] = cookie.HttpOnly,
				});
			}
			return cookies.ToJsonString(new JsonSerializerOptions { WriteIndented = true });
		}
	}
}

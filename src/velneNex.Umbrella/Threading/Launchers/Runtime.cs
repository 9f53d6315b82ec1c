using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;

namespace velneNex.Umbrella.Threading.Launchers
{
	/// <summary>
	/// Facts about the device the application runs on.
	/// </summary>
	public static class Runtime
	{
		private static readonly char[] _invalidFileNameChars = Path.GetInvalidFileNameChars()
			.Concat(new[] { '%', '/', '\\', ':', '*', '?', '"', '<', '>', '|' })
			.Distinct()
			.ToArray();

		/// <summary>
		/// Whether a network connection is available.
		/// </summary>
		public static bool IsNetworkAvailable()
		{
			return NetworkInterface.GetIsNetworkAvailable();
		}

		/// <summary>
		/// Returns a file name made from the text, with every character that a file name cannot hold
		/// (and '%') written as %XX, so that different texts give different names.
		/// </summary>
		public static string GetSafeFilename(string name)
		{
			var builder = new StringBuilder(name.Length);

			foreach (var c in name)
			{
				if (Array.IndexOf(_invalidFileNameChars, c) >= 0 || char.IsControl(c))
				{
					builder.Append('%').Append(((int)c).ToString("X2"));
				}
				else
				{
					builder.Append(c);
				}
			}

			return builder.ToString();
		}

		/// <summary>
		/// Returns the URI of a file of the application's local storage, given its path from the
		/// storage root ("/Shared/ShellContent/x.png"): an ms-appdata URI when absolute is true, the
		/// path as a relative URI otherwise.
		/// </summary>
		public static Uri GetIsolatedStorageUri(string path, bool absolute)
		{
			var relativePath = "/" + path.TrimStart('/');

			return absolute
				? new Uri("ms-appdata:///local" + relativePath, UriKind.Absolute)
				: new Uri(relativePath, UriKind.Relative);
		}
	}
}

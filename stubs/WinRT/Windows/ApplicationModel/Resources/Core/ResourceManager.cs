// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Windows.ApplicationModel.Resources.Core
{
	/// <summary>
	/// The app's string resources: the .resw files beside the program (under any folder), a file "X.resw" giving the
	/// keys "X/Name". Where a file exists for several languages, the one for the current UI culture wins.
	/// </summary>
	public sealed class ResourceManager
	{
		private static readonly Lazy<ResourceManager> _current = new Lazy<ResourceManager>(() => new ResourceManager(AppContext.BaseDirectory));

		private ResourceManager(string root)
		{
			var resources = new Dictionary<string, NamedResource>(StringComparer.OrdinalIgnoreCase);
			var culture = CultureInfo.CurrentUICulture;
			var files = Directory.Exists(root)
				? Directory.GetFiles(root, "*.resw", SearchOption.AllDirectories)
				: Array.Empty<string>();
			// Other languages first, then the UI language's parent, then the UI language, so the closest one wins.
			foreach (var file in files.OrderBy(f => Closeness(f, culture)))
			{
				var map = Path.GetFileNameWithoutExtension(file);
				XDocument document;
				try
				{
					document = XDocument.Load(file);
				}
				catch (Exception e) when (e is IOException || e is global::System.Xml.XmlException)
				{
					continue;
				}
				foreach (var data in document.Root?.Elements("data") ?? Enumerable.Empty<XElement>())
				{
					var name = (string)data.Attribute("name");
					if (string.IsNullOrEmpty(name)) continue;
					var key = map + "/" + name.Replace('.', '/');
					resources[key] = new NamedResource(new Uri("ms-resource:///" + key), (string)data.Element("value") ?? string.Empty);
				}
			}
			MainResourceMap = new ResourceMap(new Uri("ms-resource:///"), resources);
		}

		public static ResourceManager Current => _current.Value;

		public ResourceMap MainResourceMap { get; }

		private static int Closeness(string file, CultureInfo culture)
		{
			var folder = Path.GetFileName(Path.GetDirectoryName(file)) ?? string.Empty;
			if (string.Equals(folder, culture.Name, StringComparison.OrdinalIgnoreCase)) return 2;
			if (string.Equals(folder, culture.TwoLetterISOLanguageName, StringComparison.OrdinalIgnoreCase)) return 1;
			return 0;
		}
	}
}

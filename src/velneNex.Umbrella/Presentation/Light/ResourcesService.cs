/*
 * Maps short resource names to full keys of the app's main resource map and reads strings through
 * them. At construction, each key containing "Resources/" is indexed case-insensitively by the
 * text after its last occurrence. Get then reads the value for that full key.
 */
using System;
using System.Collections.Generic;
using Windows.ApplicationModel.Resources.Core;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light.Resources;

namespace velneNex.Umbrella.Presentation.Light
{
	public class ResourcesService : IResourcesService
	{
		private IDictionary<string, string> _keys = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		public ResourcesService()
		{
			Initialize();
		}

		private void Initialize()
		{
			const string PREFIX = "Resources/";

			foreach (var resourceKey in ResourceManager.Current.MainResourceMap.Keys)
			{
				var prefixIndex = resourceKey.LastIndexOf(PREFIX, StringComparison.OrdinalIgnoreCase);
				
				if (prefixIndex != -1)
				{
					// For example, "Files/Resources/Title" is stored under "Title". A later key
					// with the same suffix overwrites the earlier one.
					_keys[resourceKey.Substring(prefixIndex + PREFIX.Length)] = resourceKey;
				}
			}
		}

		public string Get(string id)
		{
			return Get(id, null, null);
		}

		public string Get(string id, IView view, string scope)
		{
			var key = _keys.GetValueOrDefault(id);

			if (key != null)
			{
				return ResourceManager.Current.MainResourceMap.GetValue(key).ValueAsString;
			}
			else
			{
				// An unknown id "Title" yields "[Title]" instead of null.
				return "[" + id + "]";
			}
		}
	}
}

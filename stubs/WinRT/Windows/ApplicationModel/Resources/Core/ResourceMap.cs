// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Windows.ApplicationModel.Resources.Core
{
	/// <summary>Named resources, keyed "File/Name" (e.g. "Resources/Title"), as loaded from the app's .resw files.</summary>
	public sealed class ResourceMap : IReadOnlyDictionary<string, NamedResource>
	{
		/// <summary>The HRESULT of ERROR_MRM_NAMED_RESOURCE_NOT_FOUND.</summary>
		private const int NotFound = unchecked((int)0x80073B17);

		private readonly Dictionary<string, NamedResource> _resources;

		internal ResourceMap(Uri uri, Dictionary<string, NamedResource> resources)
		{
			Uri = uri;
			_resources = resources;
		}

		public Uri Uri { get; }

		public ResourceCandidate GetValue(string resource)
		{
			if (resource == null) throw new ArgumentNullException(nameof(resource));
			// Returns the one stored candidate without resolving by language, scale or other
			// context qualifiers, as Windows does.
			if (_resources.TryGetValue(resource, out var named)) return named.Resolve();
			throw new KeyNotFoundException("NamedResource Not Found: " + resource) { HResult = NotFound };
		}

		public NamedResource this[string key] => _resources[key];
		public IEnumerable<string> Keys => _resources.Keys;
		public IEnumerable<NamedResource> Values => _resources.Values;
		public int Count => _resources.Count;
		public bool ContainsKey(string key) => _resources.ContainsKey(key);
		public bool TryGetValue(string key, out NamedResource value) => _resources.TryGetValue(key, out value);
		public IEnumerator<KeyValuePair<string, NamedResource>> GetEnumerator() => _resources.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}

// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.Foundation.Collections;

namespace Windows.Storage
{
	/// <summary>A container of settings: values and named sub-containers, saved to disk on every change.</summary>
	public sealed class ApplicationDataContainer : IDisposable
	{
		private readonly SettingsFile _file;
		private readonly SettingsFile.Node _node;

		internal ApplicationDataContainer(SettingsFile file, SettingsFile.Node node, string name, ApplicationDataLocality locality)
		{
			_file = file;
			_node = node;
			Name = name;
			Locality = locality;
			Values = new ApplicationDataContainerSettings(file, node);
		}

		public string Name { get; }

		public ApplicationDataLocality Locality { get; }

		public IPropertySet Values { get; }

		public IReadOnlyDictionary<string, ApplicationDataContainer> Containers
		{
			get
			{
				lock (_file.Gate)
				{
					return _node.Containers.ToDictionary(
						p => p.Key,
						p => new ApplicationDataContainer(_file, p.Value, p.Key, Locality),
						StringComparer.OrdinalIgnoreCase);
				}
			}
		}

		public ApplicationDataContainer CreateContainer(string name, ApplicationDataCreateDisposition disposition)
		{
			// Only an empty name is refused here; Windows also refuses names over 255 characters.
			if (string.IsNullOrEmpty(name)) throw new ArgumentException("The name cannot be empty.", nameof(name));
			lock (_file.Gate)
			{
				if (!_node.Containers.TryGetValue(name, out var node))
				{
					if (disposition == ApplicationDataCreateDisposition.Existing)
					{
						throw new InvalidOperationException("The container does not exist: " + name);
					}
					node = new SettingsFile.Node();
					_node.Containers[name] = node;
					_file.Save();
				}
				return new ApplicationDataContainer(_file, node, name, Locality);
			}
		}

		public void Dispose()
		{
		}
	}
}

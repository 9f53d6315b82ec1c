// Part of the stand-in for the Windows Runtime.
using System.Collections.Generic;
using Windows.Foundation.Collections;
using Windows.Storage.Streams;

namespace Windows.ApplicationModel.DataTransfer
{
	/// <summary>What a shared package says about itself: title, description, thumbnail, file types, and any other properties.</summary>
	public sealed class DataPackagePropertySet : PropertySet
	{
		public string Title
		{
			get => Get<string>(nameof(Title));
			set => this[nameof(Title)] = value;
		}

		public string Description
		{
			get => Get<string>(nameof(Description));
			set => this[nameof(Description)] = value;
		}

		public RandomAccessStreamReference Thumbnail
		{
			get => Get<RandomAccessStreamReference>(nameof(Thumbnail));
			set => this[nameof(Thumbnail)] = value;
		}

		public IList<string> FileTypes { get; } = new List<string>();

		private T Get<T>(string key) where T : class => TryGetValue(key, out var value) ? value as T : null;
	}
}

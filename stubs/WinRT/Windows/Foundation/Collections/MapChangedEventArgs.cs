// Part of the stand-in for the Windows Runtime.
namespace Windows.Foundation.Collections
{
	/// <summary>The arguments the stand-in's observable maps raise <see cref="IObservableMap{K,V}.MapChanged"/> with.</summary>
	internal sealed class MapChangedEventArgs<K> : IMapChangedEventArgs<K>
	{
		public MapChangedEventArgs(CollectionChange collectionChange, K key)
		{
			CollectionChange = collectionChange;
			Key = key;
		}

		public CollectionChange CollectionChange { get; }
		public K Key { get; }
	}
}

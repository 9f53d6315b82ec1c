// Part of the stand-in for the Windows Runtime.
namespace Windows.Foundation.Collections
{
	public delegate void MapChangedEventHandler<K, V>(IObservableMap<K, V> sender, IMapChangedEventArgs<K> @event);
}

// Part of the stand-in for the Windows Runtime.
namespace Windows.Foundation.Collections
{
	/// <summary>Which change happened to an observable map, and for which key.</summary>
	public interface IMapChangedEventArgs<K>
	{
		CollectionChange CollectionChange { get; }
		K Key { get; }
	}
}

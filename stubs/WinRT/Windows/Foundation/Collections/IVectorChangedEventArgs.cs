// Part of the stand-in for the Windows Runtime.
namespace Windows.Foundation.Collections
{
	/// <summary>Which change happened to an observable vector, and at which index.</summary>
	public interface IVectorChangedEventArgs
	{
		CollectionChange CollectionChange { get; }
		uint Index { get; }
	}
}

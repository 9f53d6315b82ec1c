// Part of the stand-in for the Windows Runtime.
namespace Windows.Foundation.Collections
{
	public delegate void VectorChangedEventHandler<T>(IObservableVector<T> sender, IVectorChangedEventArgs @event);
}

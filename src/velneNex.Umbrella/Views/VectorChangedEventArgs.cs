using Windows.Foundation.Collections;

namespace velneNex.Umbrella.Views
{
	/// <summary>
	/// The change of an observable vector: what happened, at which index.
	/// </summary>
	public class VectorChangedEventArgs : IVectorChangedEventArgs
	{
		public VectorChangedEventArgs(CollectionChange collectionChange, uint index)
		{
			CollectionChange = collectionChange;
			Index = index;
		}

		public CollectionChange CollectionChange { get; }

		public uint Index { get; }

		public override string ToString() => CollectionChange + " @" + Index;
	}
}

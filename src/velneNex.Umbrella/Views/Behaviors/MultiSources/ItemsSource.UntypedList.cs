namespace velneNex.Umbrella.Views.Behaviors.MultiSources
{
	using System.Collections;

	public partial class ItemsSource
	{
		/// <summary>
		/// An untyped list is read in place, like a typed one, so later changes to it are seen.
		/// </summary>
		private void Set(IList list)
		{
			_indexOf = list.IndexOf;
			_elementAt = index => list[index];
			_count = () => list.Count;

			UpdateVectorChanged(list);
		}
	}
}

/*
 * Immutable, XAML-bindable pair of an index and a count, both set once in the constructor.
 */
using velneNex.Umbrella;
using Windows.UI.Xaml.Data;

namespace ApplicationFramework.Entities
{
	[Bindable]
	[Immutable]
	public class IndexWithCount
	{
		public int Index { get; }
		public int Count { get; }

		public IndexWithCount(int index, int count)
		{	
			Index = index;
			Count = count;
		}
	}
}

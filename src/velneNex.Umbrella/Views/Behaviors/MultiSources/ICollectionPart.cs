/*
 * One link in a chain of item sources: Init receives the part before it, and the part answers
 * indexing, counting, template and change queries.
 */
namespace velneNex.Umbrella.Views.Behaviors.MultiSources
{
	using System;
	using Windows.Foundation.Collections;
	using Windows.UI.Xaml;

	public interface ICollectionPart
	{
		void Init(ICollectionPart previous);

		object ElementAt(int index);

		int IndexOf(object item);

		DataTemplate GetTemplate(object item, DependencyObject container);

		int Count { get; }

		IObservable<IVectorChangedEventArgs> ObserveVectorChanged();
	}
}

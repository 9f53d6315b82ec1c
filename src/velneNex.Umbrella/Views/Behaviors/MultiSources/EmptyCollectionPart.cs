/*
 * An ICollectionPart with nothing in it: Count is 0, IndexOf gives -1, GetTemplate gives null and
 * ElementAt throws for any index. Init throws because this part cannot follow another one.
 * ItemsInjector starts with one as its _previous until Init replaces it.
 */
namespace velneNex.Umbrella.Views.Behaviors.MultiSources
{
    using System;
    using Concurrency;
    using Windows.Foundation.Collections;
    using System.Reactive.Linq;
    using Windows.UI.Xaml;

    public class EmptyCollectionPart : ICollectionPart
    {
        public void Init(ICollectionPart previous)
        {
            throw new NotSupportedException("EmptyCollectionPart cannot have previous collection");
        }

        public object ElementAt(int index)
        {
            throw new ArgumentOutOfRangeException("index");
        }

        public int IndexOf(object item)
        {
            return -1;
        }

        public DataTemplate GetTemplate(object item, DependencyObject container)
        {
            return null;
        }

        public int Count
        {
            get { return 0; }
        }

        public IObservable<IVectorChangedEventArgs> ObserveVectorChanged()
        {
            // Completes without raising any change.
            return Observable.Empty<IVectorChangedEventArgs>(Schedulers.Default);
        }
    }
}

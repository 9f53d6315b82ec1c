namespace velneNex.Umbrella.Views.Behaviors.MultiSources
{
    using System;
    using System.Reactive.Disposables;
    using Windows.UI.Xaml.Controls;
    using velneNex.Umbrella.Views.Extensions;

    public partial class ItemsSourceCollection
    {
        /// <summary>
        /// Drives the control: the parts are chained (once), the control shows the combined
        /// collection with the chain's template selector, and the parts that are elements follow
        /// the control's data context until the collection is disposed.
        /// </summary>
        internal void Attach(ItemsControl itemsControl)
        {
            if (itemsControl == null)
            {
                return;
            }

            Init();

            itemsControl.ItemTemplateSelector = TemplateSelector;
            itemsControl.ItemsSource = Collection;

            OnDataContextChanged(itemsControl.DataContext);

            _subscription.Disposable = new CompositeDisposable(
                itemsControl
                    .ObserveDataContext()
                    .Subscribe(args => OnDataContextChanged(args.NewValue), OnError),
                Collection as IDisposable ?? Disposable.Empty);
        }
    }
}

/*
 * A list of parts that, on its first Init, chains its ICollectionPart entries in list order and
 * exposes the last part as a TemplateSelector and as a read-only observable Collection. The
 * _initialized guard keeps Init from relinking the parts.
 */
namespace velneNex.Umbrella.Views.Behaviors.MultiSources
{
    using velneNex.Umbrella.Extensions;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reactive.Disposables;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;
    using F = global::Umbrella.FriendlyAttribute;
    using O = global::Umbrella.ObfuscationAttribute;

    public partial class ItemsSourceCollection : List<object>, IDisposable
	{
	    private readonly SerialDisposable _subscription = new SerialDisposable();

		public bool IsVirtualizationEnabled { get; set; }

	    public ICollection<object> Collection { get; private set; }

        public DataTemplateSelector TemplateSelector { get; private set; }

	    private bool _initialized;
        private void Init()
        {
            if (_initialized)
            {
                return;
            }

            _initialized = true;

			// The seed is an empty part, and each part's Init receives the part before it, so the
			// result covers every item. With no parts, the result is the empty seed.
			var lastPart = this.OfType<ICollectionPart>()
				.Aggregate((ICollectionPart)new EmptyCollectionPart(), (previous, part) =>
				{
					part.Init(previous);
					return part;
				});

            // Compute TemplateSelector
			TemplateSelector = new TemplateSelector(lastPart.GetTemplate);


            // Compute Observable Collection
			Collection = new PartToCollectionAdapter(lastPart);
        }

	    /// <summary>
	    /// Copies the data context to every FrameworkElement entry, including ItemsSource parts, so
	    /// their bindings resolve against it.
	    /// </summary>
	    private void OnDataContextChanged(object dataContext)
	    {
	        this.OfType<FrameworkElement>().ForEach(elt => elt.DataContext = dataContext);
	    }

	    private void OnError(Exception e)
	    {
	        this.Log().Error(e);
	    }

	    public void Dispose()
	    {
	        _subscription.Dispose();
	    }
    }

}

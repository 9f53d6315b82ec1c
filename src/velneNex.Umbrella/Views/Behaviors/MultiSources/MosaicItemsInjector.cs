/*
 * An items injector that sizes each created item for a mosaic layout, defaulting to one cell on
 * each axis.
 */
namespace velneNex.Umbrella.Views.Behaviors.MultiSources
{
    using velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies;

    using F = global::Umbrella.FriendlyAttribute;
    using O = global::Umbrella.ObfuscationAttribute;

    public class MosaicItemsInjector : ItemsInjector
    {
		public int ScrollingAxisLength { get; set; }

		public int WrappingAxisLength { get; set; }

	    public MosaicItemsInjector()
		    : base()
	    {
		    ScrollingAxisLength = 1;
			WrappingAxisLength = 1;
	    }

		protected override InjectedItemInfo CreateItem()
		{
			var created = base.CreateItem();

			// The axis lengths are read when the item is created, with no wrapping minimum, so
			// later property changes affect only items created afterwards.
			MosaicStrategy.SetExpectedSize(created, wrappingAxisLength: WrappingAxisLength, scrollingAxisLength: ScrollingAxisLength, wrappingAxisMinLength: null);

			return created;
		}
	}
}

using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Views.Controls.VirtualizingPanel
{
	/// <summary>
	/// The item template injected by the <see cref="RecyclingManager"/> of a virtualized list: it
	/// asks the manager of its virtualizer (<see cref="VirtualizerId"/>) for the content of its
	/// item when it is loaded and when its data context changes, and gives the content back to be
	/// reused when it is unloaded.
	/// </summary>
	public class ItemsControlRecyclingPresenter : ContentControl, IDataContextChanged<ItemsControlRecyclingPresenter>
	{
		public ItemsControlRecyclingPresenter()
		{
			Loaded += (snd, e) => Manager?.Load(this);
			Unloaded += (snd, e) => Manager?.Recycle(this);
		}

		/// <summary>
		/// The id of the virtualizer of the list.
		/// </summary>
		public string VirtualizerId { get; set; }

		/// <summary>
		/// The template that created the current content (set by the recycling manager).
		/// </summary>
		public DataTemplate CurrentTemplate { get; set; }

		private RecyclingManager Manager
			=> string.IsNullOrEmpty(VirtualizerId) ? null : Virtualizer.Get(VirtualizerId).RecyclingManager;

		public void OnDataContextChanged(ItemsControlRecyclingPresenter sender, DataContextChangedEventArgs e)
		{
			Manager?.Refresh(this);
		}
	}
}

namespace velneNex.Umbrella.Presentation.Light.Extensions.AVVM.Paging
{
	using System.Windows.Input;
	using global::Windows.UI.Xaml.Data;
	using System.Reactive.Concurrency;

	/// <summary>
	/// A <see cref="CollectionView"/> that have a command that will be executed when current item changed. (And raise the <see cref="CollectionView.CurrentChanged"/> event) 
	/// </summary>
	public class CommandCollectionView<T> : CollectionView<T>
		where T : class
	{
		/// <summary>
		/// Set only by the constructor.
		/// </summary>
		public ICommand Command { get; private set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="CommandCollectionView"/> class.
		/// </summary>
		/// <param name="dispatcherScheduler">The scheduler on which to dispatch the events on the view</param>
		/// <param name="command">The commant to execute when current item changed.</param>
		/// <param name="isAutoUnselectEnabled">Defines if the CollectionView should unselect the "Current" before auto changing current value.</param>
		/// <param name="groupItemsPath">The property path (using the dots notation) by which the collection should be grouped (example; "Groups.Items").</param>
		public CommandCollectionView(IScheduler dispatcherScheduler, ICommand command, bool isAutoUnselectEnabled, string groupItemsPath, bool registerEvents = true)
			: base(dispatcherScheduler, isAutoUnselectEnabled, groupItemsPath, false)
		{
			this.Command = command;

			if (registerEvents)
			{
				base.RegisterEvents(dispatcherScheduler);
			}
		}

		/// <summary>
		/// Raise the <see cref="CollectionView.CurrentChanged"/> event and execute the <see cref="Command"/> with current item as parameter if a value is set
		/// </summary>
		protected override void OnCurrentChanged(object snd, object e)
		{
			if (this.Command != null)
			{
				// Current ignores IsAutoUnselectEnabled, so the command receives the real
				// selection even when CurrentItem reads null.
				var item = this.Current;

				if (item != null && this.Command.CanExecute(item)) // Prevent executing Command if not set by user (current item got null when a ViewModel is reset).
				{
					this.Command.Execute(item);
				}
			}
			// The command runs before CurrentChanged handlers and before the CurrentItem
			// notification.
			base.OnCurrentChanged(snd, e);
		}
	}
}

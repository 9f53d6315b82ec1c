namespace velneNex.Umbrella.Presentation.Light
{
	using System;
	using System.Reactive.Concurrency;
	using System.Reactive.Disposables;
	using System.Reactive.Threading.Tasks;
	using System.Threading;
	using System.Threading.Tasks;
	using velneNex.Umbrella.Extensions;
	using velneNex.Umbrella.Observables;

	/// <summary>
	/// Contains extension methods for <see cref="ViewModelBase"/>.
	/// </summary>
	public static class ViewModelBaseExtensions
	{
		/// <summary>
		/// Gets the resources extension point value.
		/// </summary>
		/// <param name="viewModel">The view model.</param>
		/// <returns>The resources extension point value.</returns>
		public static ResourcesExtensionPoint Resources(this ViewModelBase viewModel)
		{
			return new ResourcesExtensionPoint(viewModel);
		}

		/// <summary>
		/// Gets the localization extension point value.
		/// </summary>
		/// <param name="viewModel">The view model.</param>
		/// <returns>The localization extension point value.</returns>
		[Obsolete("Use .Resources() instead")]
		public static LocalizationExtensionPoint Localization(this ViewModelBase viewModel)
		{
			return new LocalizationExtensionPoint(viewModel);
		}

		/// <summary>
		/// Builds a new child view model and ties its lifetime to the owner view model.
		/// </summary>
		/// <typeparam name="T">The type of the view model to instantiate.</typeparam>
		/// <param name="owner">The owner view model.</param>
		/// <returns>The new instance of the view model.</returns>
		public static T CreateItemViewModel<T>(this ViewModelBase owner)
			where T : ViewModelBase, new()
		{
			return owner.CreateItemViewModel(() => new T());
		}

		/// <summary>
		/// Builds a new child view model and ties its lifetime to the owner view model.
		/// </summary>
		/// <typeparam name="T">The type of the view model to instantiate.</typeparam>
		/// <param name="owner">The owner view model.</param>
		/// <param name="builder">View model builder.</param>
		/// <returns>The new instance of the view model.</returns>
		public static T CreateItemViewModel<T>(this ViewModelBase owner, Func<T> builder)
			where T : ViewModelBase
		{
			// The builder's own construction runs before the thread check below, so it executes
			// even when the call is later rejected.
			var item = builder();

			// Propagate ServiceLocator
			item.ServiceLocator = owner.ServiceLocator;

			// Throws when called with dispatcher access, so item view models must be created off
			// the UI thread.
			if (DesignTimeHelper.HasDispatcherAccess)
			{
				throw new InvalidOperationException("Cannot create an ItemViewModel on the UI Thread.");
			}

			// Propagate View
			owner.View.ToObservableWithCurrentSynchronizationContext()
				.Subscribe(
					view =>
					{
						// Each view the owner produces is pushed to the child. This subscription
						// ends when the child's own subscriptions are disposed.
						item.SetView(view);
					},
					e =>
					{
						item.Log().Error(e);
					})
				.DisposeWith(item.Subscriptions);

			// Link Lifetime
			item.DisposeWith(owner.Subscriptions);

			// Link reverse Lifetime
			Disposable.Create(
				() =>
				{
					// Passes false so that removal from the owner does not dispose the item again
					// while it is already being disposed.
					owner.DestroyItemViewModel(item, false);
				})
				.DisposeWith(item.Subscriptions);

			// Set Activity
			var instance = owner.GetActivity();
			// A child receives an instance only when the owner has one.
			if (instance != null)
			{
				item.SetInstance(instance);
			}

			return item;
		}

		/// <summary>
		/// Destroys the view model created locally with the specified parent owner.
		/// </summary>
		/// <param name="owner">The parent owner.</param>
		/// <param name="item">The view model to destroy.</param>
		/// <typeparam name="T">The type of the view model to destroy.</typeparam>
		/// <param name="dispose">Indicates wether the method should dispose of the view model or detach it from its parent.</param>
		/// <returns>A value indicating whether the view model was actually destroyed or was already destroyed.</returns>
		public static bool DestroyItemViewModel<T>(this ViewModelBase owner, T item, bool dispose = true)
			where T : ViewModelBase
		{
			// Disposing first also triggers the reverse link, which removes the item from the
			// owner. The Remove below then returns false for an item created through
			// CreateItemViewModel.
			if (dispose)
			{
				item.Dispose();
			}

			return owner.Subscriptions.Remove(item);
		}

		/// <summary>
		/// Gets the dispatcher once the view is loaded.
		/// </summary>
		/// <param name="owner">The owner view model.</param>
		/// <param name="ct">The cancellation token.</param>
		/// <returns>The dispatcher used by the view.</returns>
		public static async Task<IScheduler> GetDispatcher(this ViewModelBase owner, CancellationToken ct)
		{
			// The token is never observed; this completes only when the owner's View completes.
			var view = await owner.View;
			return view.Dispatcher;
		}

		/// <summary>
		/// Gets a value by property name.
		/// </summary>
		/// <typeparam name="T">The type of the property to get.</typeparam>
		/// <param name="owner">The owner view model.</param>
		/// <param name="valueFactory">The factory to get the property.</param>
		/// <param name="propertyName">The name of the property value.</param>
		/// <returns>The value.</returns>
		public static T GetValue<T>(this ViewModelBase owner, Func<T> valueFactory, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
		{
			// Property name defaults to the calling member via CallerMemberName.
			return owner.GetValue(propertyName, valueFactory);
		}

		/// <summary>
		/// Sets a value by property name.
		/// </summary>
		/// <typeparam name="T">The type of the property to set.</typeparam>
		/// <param name="owner">The owner view model.</param>
		/// <param name="value">The value to set.</param>
		/// <param name="propertyName">The name of the property to set.</param>
		public static void SetValue<T>(this ViewModelBase owner, T value, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
		{
			owner.SetValue(propertyName, value);
		}
	}
}

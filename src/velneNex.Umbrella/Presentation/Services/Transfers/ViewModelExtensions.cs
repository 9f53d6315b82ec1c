using System;
using System.Collections.Immutable;
using System.Linq;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using Windows.UI.Xaml.Controls;
using CommonServiceLocator;
using velneNex.Umbrella.Collections;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using velneNex.Umbrella.Services.Contract.Transfers;
using UnhandledExceptionEventArgs = Windows.UI.Xaml.UnhandledExceptionEventArgs;

namespace velneNex.Umbrella.Presentation.Services.Transfers
{
	/// <summary>
	/// Extensions methods to create ViewModel instance optimized to host transfers.
	/// This mainly provide reusability and ensure properties name are coherent for generic view/datatemplates.
	/// </summary>
	public static partial class ViewModelExtensions
	{
		/// <summary>
		/// Keyed weakly by the owning view model plus a string, so the caches can go away with
		/// their owner. Each overload uses its own key ("__anonymous__", the element type name, or
		/// that name plus "_2") so tables holding different view model types for one owner never
		/// collide.
		/// </summary>
		private static readonly WeakAttachedDictionary<ViewModelBase, string> _viewModels = new WeakAttachedDictionary<ViewModelBase, string>();

		/// <summary>
		/// Creates a default ViewModel instance for the given transfer and track it as a dynamic "item" of the given <paramref name="owner"/>. 
		/// You may use it as an helper arround a <see cref="TransferService{TSource,TProcessor}"/>, the  created view model is reusable.
		/// <seealso cref="AttachTransfers{T}"/>
		/// Tip: To discard a transfer, you should call extension <see cref="TransferExtensions.Cancel"/>
		/// </summary>
		/// <typeparam name="T">Type of the elements transfered.</typeparam>
		/// <param name="owner">The view model that owns this transfer (used as weak reference to keep track of the transfers).</param>
		/// <param name="transfer">The transfer for which a ViewModel should be created</param>
		/// <returns>The newly created ViewModel instance.</returns>
		public static ViewModelBase CreateTransferViewModel<T>(this ViewModelBase owner, ITransfer<T> transfer)
		{
			// Two-level cache: the owner (weakly held) and a string key pick one table, and that
			// table maps each transfer to its view model. The same owner and transfer always give
			// back the same instance, so repeated queue updates reuse view models instead of
			// rebuilding them.
			return _viewModels
				// ConditionalWeakTable instances are created lazily on the first GetValue call.
				.GetValue(owner, "__anonymous__", () => new ConditionalWeakTable<object, ViewModelBase>())
				.GetValue(transfer, t =>
				{
					// Plain view model: its only dynamic properties come from the attached
					// transfer, which keeps the names uniform for shared templates.
					var vm = new ViewModelBase();
					vm.Build(vmb => vmb
						.Properties(pb => pb.AttachTransfer(transfer)));

					// The item factory just hands back the already built instance, so whatever the
					// owner tracks is the same object that gets cached and returned.
					owner.CreateItemViewModel(() => vm);

					return vm;
				});
		}

		/// <summary>
		/// Creates a default ViewModel instance for the given transfer and track it as a children of the <paramref name="owner"/> instance.
		/// Use this signature is you have a custom definition of the ViewModel for the transfer, in cases that requires additional properties/commands on it.
		/// </summary>
		/// <typeparam name="T">Type of the elements transfered.</typeparam>
		/// <typeparam name="TViewModel">Type of the <see cref="ViewModelBase"/> which contains the transfer and additional properties related to this transfer.</typeparam>
		/// <param name="owner">The view model that owns this transfer (used as weak reference to keep track of the transfers).</param>
		/// <param name="transfer">The transfer for which a ViewModel should be created</param>
		/// <returns>The newly created ViewModel instance.</returns>
		public static TViewModel CreateTransferViewModel<T, TViewModel>(this ViewModelBase owner, ITransfer<T> transfer)
			where TViewModel : ViewModelBase, new()
		{
			return _viewModels
				// ConditionalWeakTable instances are created lazily on the first GetValue call.
				.GetValue(owner, typeof(T).Name, () => new ConditionalWeakTable<object, TViewModel>())
				.GetValue(transfer, t =>
				{
					// Same building step as the untyped overload, but with the caller's view model
					// type; the parameterless constructor comes from the new() constraint.
					var vm = new TViewModel();
					vm.Build(vmb => vmb
						.Properties(pb => pb.AttachTransfer(transfer)));

					owner.CreateItemViewModel(() => vm);

					return vm;
				});
		}

		/// <summary>
		/// Creates a default ViewModel instance for the given transfer and track it as a children of the <paramref name="owner"/> instance.
		/// You should use this signature if you have a specific constructor for your ViewModel.
		/// </summary>
		/// <typeparam name="T">Type of the elements transfered.</typeparam>
		/// <typeparam name="TViewModel">Type of the <see cref="ViewModelBase"/> which contains the transfer and additional properties related to this transfer.</typeparam>
		/// <param name="owner">The view model that owns this transfer (used as weak reference to keep track of the transfers).</param>
		/// <param name="transfer">The transfer for which a ViewModel should be created</param>
		/// <param name="factory">
		/// A factory method to create a new TViewModel for the given <paramref name="transfer"/>.
		/// This call is responsible to build the instance.
		/// </param>
		/// <returns>The newly created ViewModel instance.</returns>
		/// <remarks>The factory is invoked if the <paramref name="transfer"/> is std new.</remarks>
		public static TViewModel CreateTransferViewModel<T, TViewModel>(
			this ViewModelBase owner,
			ITransfer<T> transfer,
			Func<ITransfer<T>, TViewModel> factory)
			where TViewModel : ViewModelBase
		{
			// For the key, we append a _2. (normally not visible for "reasonable" T Type names like Foo<Bar> ;)
			return _viewModels
				// ConditionalWeakTable instances are created lazily on the first GetValue call.
				.GetValue(owner, typeof(T).Name + "_2", () => new ConditionalWeakTable<object, TViewModel>())
				.GetValue(transfer, t =>
				{
					// The factory is only reached when this owner has no cached view model for the
					// transfer under this key; later calls return the cached instance and never
					// invoke it again.
					var vm = factory(transfer);
					vm.Build(vmb => vmb
						.Properties(pb => pb.AttachTransfer(transfer)));

					// Registering with the owner happens inside the value factory, so each view
					// model is registered as an item once, not on every lookup.
					owner.CreateItemViewModel(() => vm);

					return vm;
				});
		}

		/// <summary>
		/// Dynamically attach a collection of <see cref="ViewModelBase"/> created from the <see cref="ITransfer{T}"/>s from a <see cref="TransferService{TSource,TProcessor}"/>.
		/// </summary>
		/// <typeparam name="T">Type of the objects transferred.</typeparam>
		/// <param name="builder">The current builder</param>
		/// <param name="transferService">The instance of the service returning the observable sequence of transfers</param>
		/// <param name="propertyName">The name of the property that will be used to list the collection of ViewModels.</param>
		/// <returns>The builder instance to support fluent method calls.</returns>
		public static IDynamicPropertiesViewModelBuilder AttachTransfers<T>(this IDynamicPropertiesViewModelBuilder builder, ITransferService<T> transferService, string propertyName = "Transfers")
		{
			// Captured once when the property is attached, so every queue update maps transfers
			// against the same owner and therefore the same cache.
			var vm = builder.ParentBuilder.Owner;

			// Each queue snapshot is projected into a fresh array, but the elements come from the
			// cache: a transfer that stays in the queue keeps its view model across snapshots, and
			// only new transfers get new ones.
			return builder.Attach(
				propertyName,
				() => transferService.GetAndObserveQueue()
					.Select(transfers => transfers
						.Select(t => vm.CreateTransferViewModel(t))
						.ToArray()));
		}

		/// <summary>
		/// Dynamically attach a collection of <see cref="ViewModelBase"/> created from the <see cref="ITransfer{T}"/>s from a <see cref="TransferService{TSource,TProcessor}"/>.
		/// </summary>
		/// <typeparam name="T">Type of the objects transferred.</typeparam>
		/// <typeparam name="TTransferViewModel">Type of the <see cref="ViewModelBase"/> which contains the transfer and additional properties related to this transfer.</typeparam>
		/// <param name="builder">The current builder</param>
		/// <param name="transferService">The instance of the service returning the observable sequence of transfers</param>
		/// <param name="propertyName">The name of the property that will be used to list the collection of ViewModels.</param>
		/// <returns>The builder instance to support fluent method calls.</returns>
		/// <remarks>This method cannot be a simple call to the <see cref="AttachTransfers{T}(velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties.IDynamicPropertiesViewModelBuilder,velneNex.Umbrella.Services.Contract.Transfers.ITransferService{T},string)"/>
		/// because the builders are handled with generic covariance.</remarks>
		public static IDynamicPropertiesViewModelBuilder AttachTransfers<T, TTransferViewModel>(this IDynamicPropertiesViewModelBuilder builder, ITransferService<T> transferService, string propertyName = "Transfers")
			where TTransferViewModel : ViewModelBase, new()
		{
			var vm = builder.ParentBuilder.Owner;

			return builder.Attach(
				propertyName,
				() => transferService.GetAndObserveQueue()
					.Select(transfers => transfers
						.Select(t => vm.CreateTransferViewModel<T, TTransferViewModel>(t))
						.ToArray()));
		}
	}
}

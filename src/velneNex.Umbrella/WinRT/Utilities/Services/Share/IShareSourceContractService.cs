using velneNex.Umbrella.Presentation.Light;
using System;
using System.Reactive;
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation.Metadata;
using Windows.Storage.Streams;

namespace velneNex.Umbrella.WinRT.Utilities.Services.Share
{
	/// <summary>
	/// Allows to trigger o the 'share' charm.
	/// </summary>
	public interface IShareSourceContractService
	{
		/// <summary>
		/// Registers a handler for the Share DataRequested system event.
		/// </summary>
		/// <param name="builder">Registration builder.</param>
		/// <remarks>Builders cannot be decorated with a ViewModel; they are expected to be active only
		/// when the configured ViewModel is alive. The "active" state for a share builder is defined solely by the 
		/// registration of the builder; an explicit ViewModel may be specified in the IShareSourceContractBuilder
		/// to "inactivate" the share registration when the ViewModel gets closed. If no ViewModel is specified,
		/// it's the user's responsibility to dispose the resulting registration when it gets inactive.</remarks>
		IDisposable Register(Action<IShareSourceContractBuilder> builder);
	}

	/// <summary>
	/// Provides a DatePackage instance over a DataPackage instance.
	/// </summary>
	/// <remarks>
	/// The DataPackage instance will be exposed in the TargetPackage property.
	/// </remarks>
	public interface IShareDataPackage
	{
		/// <summary>
		/// Sets the title.
		/// </summary>
		/// <param name="title">
		/// The tile to set.
		/// </param>
		void SetTitle(string title);

		/// <summary>
		/// Sets the description.
		/// </summary>
		/// <param name="description">
		/// The description to set.
		/// </param>
		void SetDescription(string description);

		/// <summary>
		/// Sets the text.
		/// </summary>
		/// <param name="text">
		/// The text to set.
		/// </param>
		void SetText(string text);

		/// <summary>
		/// Sets the uri.
		/// </summary>
		/// <param name="uri">
		/// The description to set.
		/// </param>
		[Deprecated("Use SetApplicationLink or SetWebLink instead", DeprecationType.Deprecate, 10u, Platform.Windows)]
		void SetUri(Uri uri);

		/// <summary>
		/// Sets the uri of an application link.
		/// </summary>
		/// <param name="uri">
		/// The description to set.
		/// </param>
		void SetApplicationLink(Uri uri);

		/// <summary>
		/// Sets the uri of a web link.
		/// </summary>
		/// <param name="uri">
		/// The description to set.
		/// </param>
		void SetWebLink(Uri uri);

		/// <summary>
		/// Sets the image.
		/// </summary>
		/// <param name="file">
		/// The file to set.
		/// </param>
		void SetImage(RandomAccessStreamReference file);

		/// <summary>
		/// Sets the thumbnail.
		/// </summary>
		/// <param name="file">
		/// The file to set.
		/// </param>
		void SetThumbnail(RandomAccessStreamReference file);
	}

	/// <summary>
	/// A builder for sharing.
	/// </summary>
	public interface IShareSourceContractBuilder
	{
		/// <summary>
		/// Gets or sets the view model to which the active state of builder is bound.
		/// To assign an active observable directly, see the IsEnabled property.
		/// </summary>
		ViewModelBase ViewModelInstance { get; set; }

		/// <summary>
		/// Gets or sets an observable of the enabled state of this builder.
		/// Setting the enabled state to a non-null value will override the 
		/// associated ViewModel, if any, for whether this builder will run.
		/// </summary>
		IObservable<bool> IsEnabled { get; set; }

		/// <summary>
		/// Gets or sets the user-facing text to display when this
		/// share isn't enabled.
		/// </summary>
		string InnactiveText { get; set; }

		/// <summary>
		/// Sets an async suggestion provider.
		/// </summary>
		/// <param name="dataType">
		/// The data type fot which to provide.
		/// </param>
		/// <param name="provider">
		/// The provider service to execute to lookup suggestions.
		/// </param>
		void SetAsyncProvider(string dataType, Func<CancellationToken, Task<object>> provider);

		/// <summary>
		/// Gets or sets the action to take when this DataRequested is invoked.
		/// </summary>
		Func<CancellationToken, IShareDataPackage, Task> PackageBuilderAction { get; set; }
	}
}

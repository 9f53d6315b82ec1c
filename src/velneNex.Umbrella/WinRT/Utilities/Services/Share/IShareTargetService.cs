using System;
using System.Collections.Generic;
using System.Reactive;
using Windows.Storage;
using Windows.Storage.Streams;

namespace velneNex.Umbrella.WinRT.Utilities.Services.Share
{
	/// <summary>
	/// A service to operate on shared items when launched in response to 
	/// a share charm trigger. (Activation Kinds are unavailable in Xaml scenarios,
	/// make sure to use the right Activation arguments in Xaml to get the
	/// LaunchActivatedEventArgs.PreviousExecutionState to net Suspended or ClosedByUser.
	/// </summary>
	public interface IShareTargetService
	{
		/// <summary>
		/// Gets an AsyncOperation of a collection of items to be shared.
		/// </summary>
		IAsyncValue<IEnumerable<IStorageItem>> SharedItems { get; }

		/// <summary>
		/// Gets an AsyncOperation of the text to be shared.
		/// </summary>
		IAsyncValue<string> SharedText { get; }

		/// <summary>
		/// Gets an AsyncOperation of the uri to be shared.
		/// </summary>
		IAsyncValue<Uri> SharedUri { get; }

		/// <summary>
		/// Gets an AsyncOperation of the bitmap to be shared.
		/// </summary>
		IAsyncValue<RandomAccessStreamReference>  SharedBitmap { get; }

		/// <summary>
		/// Gets an AsyncOperation of the rich html to be shared.
		/// </summary>
		IAsyncValue<string> SharedRichText { get; }

		/// <summary>
		/// Gets an observer for AsyncOperations that take long times to execute.
		/// </summary>
		/// <param name="userFriendlyErrorMessageFactory">
		/// A factory of un user-friendly error message, in cases when an error occurs.
		/// </param>
		/// <param name="options">
		/// Options to configure the longsharing observer behavior.
		/// </param>
		/// <returns>
		/// An On/Error/Completed observer.
		/// </returns>
		IDisposableObserver<Unit> GetLongSharingOperationObserver(
			Func<Exception, string> userFriendlyErrorMessageFactory, 
			LongSharingObserverOptions options = LongSharingObserverOptions.Default);
	}

	/// <summary>
	/// Options to configure the long sharing observer behavior. 
	/// </summary>
	[Flags]
	public enum LongSharingObserverOptions
	{
		/// <summary>
		/// Use default behavior.
		/// </summary>
		Default = None,

		/// <summary>
		/// Use default behavior.
		/// </summary>
		None = 0,

		/// <summary>
		/// Defer the 'report long share start' (OnNext()) until the first data is read (e.g. Start reporting long sharing once we really start working).
		/// </summary>
		DeferLongSharingStartReport = 1 << 0,

		/// <summary>
		/// Indicates whether the sharing operation is a background transfert operation.
		/// </summary>
		IsBackgroundTransferOperation = 1 << 1
	}
}

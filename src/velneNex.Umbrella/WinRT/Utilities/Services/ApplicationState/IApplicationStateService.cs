using System;
using System.Reactive;
using Windows.ApplicationModel.Activation;

namespace velneNex.Umbrella.WinRT.Utilities.Services.ApplicationState
{
	/// <summary>
	/// A state machine for the Application Lifecycle.
	/// </summary>
	public interface IApplicationStateService
	{
		/// <summary>
		/// Pushes an Activated event.
		/// </summary>
		/// <param name="args">
		/// The event args.
		/// </param>
		void PushActivated(IActivatedEventArgs args);

		/// <summary>
		/// Pushes an FileOpenPickerActivated event.
		/// </summary>
		/// <param name="args">
		/// The event args.
		/// </param>
		void PushFileOpenPickerActivated(FileOpenPickerActivatedEventArgs args);

		/// <summary>
		/// Pushes a SearchActivated event.
		/// </summary>
		/// <param name="args">
		/// The event args.
		/// </param>
		void PushSearchActivated(SearchActivatedEventArgs args);

		/// <summary>
		/// Pushes a Launched event.
		/// </summary>
		/// <param name="args">
		/// The event args.
		/// </param>
		void PushLaunched(LaunchActivatedEventArgs args);

		/// <summary>
		/// Pushes a CachedFileUpdaterActivated event.
		/// </summary>
		/// <param name="args">
		/// The event args.
		/// </param>
		void PushCachedFileUpdaterActivated(CachedFileUpdaterActivatedEventArgs args);

		/// <summary>
		/// Pushes a FileActivated event.
		/// </summary>
		/// <param name="args">
		/// The event args.
		/// </param>
		void PushFileActivated(FileActivatedEventArgs args);

		/// <summary>
		/// Pushes a FileSavePickerActivated event.
		/// </summary>
		/// <param name="args">
		/// The event args.
		/// </param>
		void PushFileSavePickerActivated(FileSavePickerActivatedEventArgs args);

		/// <summary>
		/// Pushes a ShareTargetActivated event.
		/// </summary>
		/// <param name="args">
		/// The event args.
		/// </param>
		void PushShareTargetActivated(ShareTargetActivatedEventArgs args);

		/// <summary>
		/// Pushes a Suspending event.
		/// </summary>
		/// <param name="args">
		/// The event args.
		/// </param>
		void PushSuspending(Windows.ApplicationModel.SuspendingEventArgs args);

		/// <summary>
		/// Pushes a Resuming event.
		/// </summary>
		void PushResuming();

		/// <summary>
		/// Pushes an Application Visibility event.
		/// </summary>
		/// <param name="isVisible">
		/// True if the Application is visible; otherwise, false.
		/// </param>
		void PushApplicationVisibility(bool isVisible);

		/// <summary>
		/// An observable of information about an Activated event being triggered.
		/// </summary>
		IObservable<IActivatedEventArgs> ActivatedObservable { get; }

		/// <summary>
		/// An observable of information about an FileOpenPickerActivated event being triggered.
		/// </summary>
		IObservable<FileOpenPickerActivatedEventArgs> FileOpenPickerActivatedObservable { get; }

		/// <summary>
		/// An observable of information about a SearchActivated event being triggered.
		/// </summary>
		IObservable<SearchActivatedEventArgs> SearchActivatedObservable { get; }

		/// <summary>
		/// An observable of information about a Launched event being triggered.
		/// </summary>
		IObservable<LaunchActivatedEventArgs> LaunchedObservable { get; }

		/// <summary>
		/// An observable of information about a CachedFileUpdaterActivated event being triggered.
		/// </summary>
		IObservable<CachedFileUpdaterActivatedEventArgs> CachedFileUpdaterActivatedObservable { get; }

		/// <summary>
		/// An observable of information about a FileActivated event being triggered.
		/// </summary>
		IObservable<FileActivatedEventArgs> FileActivatedObservable { get; }

		/// <summary>
		/// An observable of information about a FileSavePickerActivated event being triggered.
		/// </summary>
		IObservable<FileSavePickerActivatedEventArgs> FileSavePickerActivatedObservable { get; }

		/// <summary>
		/// An observable of information about a ShareTargetActivated event being triggered.
		/// </summary>
		IObservable<ShareTargetActivatedEventArgs> ShareTargetActivatedObservable { get; }

		/// <summary>
		/// An observable of information about an Suspending event being triggered.
		/// </summary>
		IObservable<Windows.ApplicationModel.SuspendingEventArgs> SuspendingObservable { get; }

		/// <summary>
		/// An observable of information about an Resuming event being triggered.
		/// </summary>
		IObservable<Unit> ResumingObservable { get; }

		/// <summary>
		/// An observable of the Network Status changing, provides a boolean; this is the <b>Network Accessible</b> 
		/// boolean, <b>not</b> the <b>Network Available</b> boolean (it's different)
		/// </summary>
		IObservable<Boolean> NetworkStatusChangedValueObservable { get; }

		/// <summary>
		/// An observable of the Application visibility being changed.
		/// </summary>
		IObservable<bool> ApplicationVisibilityObservable { get; }
	}
}

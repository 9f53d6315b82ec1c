// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using Windows.Foundation.Collections;
using Windows.Storage;

namespace Windows.ApplicationModel.Activation
{
	/// <summary>A file picker opened with PickSingleFileAndContinue came back with the files chosen (none when cancelled).</summary>
	public sealed class FileOpenPickerContinuationEventArgs : IContinuationActivatedEventArgs
	{
		internal FileOpenPickerContinuationEventArgs(IReadOnlyList<StorageFile> files, ValueSet continuationData, ApplicationExecutionState previousExecutionState)
		{
			Files = files ?? new StorageFile[0];
			ContinuationData = continuationData ?? new ValueSet();
			PreviousExecutionState = previousExecutionState;
		}

		public IReadOnlyList<StorageFile> Files { get; }

		public ValueSet ContinuationData { get; }

		public ActivationKind Kind => ActivationKind.PickFileContinuation;

		public ApplicationExecutionState PreviousExecutionState { get; }

		public SplashScreen SplashScreen { get; } = new SplashScreen();
	}
}

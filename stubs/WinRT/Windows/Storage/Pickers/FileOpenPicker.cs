// Part of the stand-in for the Windows Runtime.
using System.Collections.Generic;
using Windows.ApplicationModel.Activation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;

namespace Windows.Storage.Pickers
{
	/// <summary>
	/// Lets the user pick files; on the phone the pick ends by activating the app again with the picked files
	/// (<see cref="FileOpenPickerContinuationEventArgs"/>). This machine has no user to pick: the app is activated
	/// as after a cancelled pick (no file), with its <see cref="ContinuationData"/>.
	/// </summary>
	public sealed class FileOpenPicker
	{
		public PickerLocationId SuggestedStartLocation { get; set; }
		public PickerViewMode ViewMode { get; set; }
		public IList<string> FileTypeFilter { get; } = new List<string>();
		public ValueSet ContinuationData { get; } = new ValueSet();

		public void PickSingleFileAndContinue()
		{
			if (Application.Current == null || Window.Current == null) return;
			Application.ActivateFromHost(new FileOpenPickerContinuationEventArgs(new StorageFile[0], ContinuationData, ApplicationExecutionState.Running));
		}
	}
}

// Part of the stand-in for the Windows Runtime.
using System;
using System.Threading.Tasks;
using Windows.Foundation;

namespace Windows.ApplicationModel.DataTransfer
{
	/// <summary>
	/// Sharing from the app: <see cref="ShowShareUI"/> (the share charm) raises <see cref="DataRequested"/> for the app
	/// to fill a package; the stand-in has no other app to share to.
	/// </summary>
	public sealed class DataTransferManager
	{
		private static readonly DataTransferManager _current = new DataTransferManager();

		private DataTransferManager()
		{
		}

		public event TypedEventHandler<DataTransferManager, DataRequestedEventArgs> DataRequested;

		public static DataTransferManager GetForCurrentView() => _current;

		public static void ShowShareUI() => _ = _current.RequestAsync();

		private async Task RequestAsync()
		{
			var request = new DataRequest(DateTimeOffset.Now.AddSeconds(30));
			DataRequested?.Invoke(this, new DataRequestedEventArgs(request));
			await request.WaitForDeferralsAsync().ConfigureAwait(false);
		}
	}
}

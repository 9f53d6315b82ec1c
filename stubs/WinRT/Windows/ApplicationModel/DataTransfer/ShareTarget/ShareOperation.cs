// Part of the stand-in for the Windows Runtime.
namespace Windows.ApplicationModel.DataTransfer.ShareTarget
{
	/// <summary>
	/// Data shared to this app by another, and the app's reports on how far it has come with it. The stand-in's host
	/// never activates the app as a share target, so it makes none.
	/// </summary>
	public sealed class ShareOperation
	{
		private ShareOperation()
		{
		}

		public DataPackageView Data { get; }

		public void ReportStarted()
		{
		}

		public void ReportDataRetrieved()
		{
		}

		public void ReportSubmittedBackgroundTask()
		{
		}

		public void ReportCompleted()
		{
		}

		public void ReportError(string value)
		{
		}
	}
}

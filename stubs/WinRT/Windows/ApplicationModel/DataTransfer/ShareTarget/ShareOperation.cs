// Part of the stand-in for the Windows Runtime.
namespace Windows.ApplicationModel.DataTransfer.ShareTarget
{
	/// <summary>Data shared to this app by another, and the app's reports on how far it has come with it.</summary>
	public sealed class ShareOperation
	{
		internal ShareOperation(DataPackageView data)
		{
			Data = data;
		}

		public DataPackageView Data { get; }

		/// <summary>The last report: Started, DataRetrieved, SubmittedBackgroundTask, Completed or Error.</summary>
		internal string State { get; private set; } = "Created";

		/// <summary>The message of a failed share.</summary>
		internal string Error { get; private set; }

		public void ReportStarted() => State = "Started";
		public void ReportDataRetrieved() => State = "DataRetrieved";
		public void ReportSubmittedBackgroundTask() => State = "SubmittedBackgroundTask";
		public void ReportCompleted() => State = "Completed";

		public void ReportError(string value)
		{
			Error = value;
			State = "Error";
		}
	}
}

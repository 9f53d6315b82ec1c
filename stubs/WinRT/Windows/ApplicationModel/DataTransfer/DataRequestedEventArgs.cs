// Part of the stand-in for the Windows Runtime.
namespace Windows.ApplicationModel.DataTransfer
{
	public sealed class DataRequestedEventArgs
	{
		internal DataRequestedEventArgs(DataRequest request)
		{
			Request = request;
		}

		public DataRequest Request { get; }
	}
}

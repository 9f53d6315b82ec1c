// Part of the stand-in for the Windows Runtime.
namespace Windows.ApplicationModel.DataTransfer
{
	/// <summary>
	/// A request to a data provider for the data of one format. No other app reads shared data on the stand-in's host,
	/// so it makes no request and the providers a package keeps are never asked.
	/// </summary>
	public sealed class DataProviderRequest
	{
		private DataProviderRequest()
		{
		}

		public void SetData(object value)
		{
		}

		public DataProviderDeferral GetDeferral() => new DataProviderDeferral(new Deferral());
	}
}

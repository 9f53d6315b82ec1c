// Part of the stand-in for the Windows Runtime.
namespace Windows.ApplicationModel.DataTransfer
{
	public delegate void DataProviderHandler(DataProviderRequest request);
}

// Part of the stand-in for the Windows Runtime.
namespace Windows.ApplicationModel.DataTransfer
{
	/// <summary>Lets the app fill the shared package after the event returns; <see cref="Complete"/> when it has.</summary>
	public sealed class DataRequestDeferral
	{
		private readonly Deferral _deferral;

		internal DataRequestDeferral(Deferral deferral)
		{
			_deferral = deferral;
		}

		public void Complete() => _deferral.Complete();
	}
}

// Part of the stand-in for the Windows Runtime.
namespace Windows.ApplicationModel.DataTransfer
{
	/// <summary>Lets a data provider set its data after it returns; <see cref="Complete"/> when it has.</summary>
	public sealed class DataProviderDeferral
	{
		private readonly Deferral _deferral;

		internal DataProviderDeferral(Deferral deferral)
		{
			_deferral = deferral;
		}

		public void Complete() => _deferral.Complete();
	}
}

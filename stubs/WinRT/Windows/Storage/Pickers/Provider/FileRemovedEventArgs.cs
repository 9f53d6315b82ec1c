// Part of the stand-in for the Windows Runtime.
namespace Windows.Storage.Pickers.Provider
{
	/// <summary>A file taken out of the picker's selection by the user.</summary>
	public sealed class FileRemovedEventArgs
	{
		private FileRemovedEventArgs()
		{
		}

		public string Id { get; }
	}
}

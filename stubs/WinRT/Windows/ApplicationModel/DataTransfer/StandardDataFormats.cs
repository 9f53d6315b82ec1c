// Part of the stand-in for the Windows Runtime.
namespace Windows.ApplicationModel.DataTransfer
{
	/// <summary>The format ids of the standard kinds of shared data.</summary>
	public static class StandardDataFormats
	{
		public static string Text => "Text";
		public static string Uri => "UniformResourceLocatorW";
		public static string WebLink => "UniformResourceLocatorW";
		public static string ApplicationLink => "ApplicationLink";
		public static string Html => "HTML Format";
		public static string Rtf => "Rich Text Format";
		public static string Bitmap => "Bitmap";
		public static string StorageItems => "Shell IDList Array";
	}
}

// Part of the stand-in for the Windows Runtime.
namespace Windows.ApplicationModel.Resources.Core
{
	/// <summary>A value of a named resource.</summary>
	public sealed class ResourceCandidate
	{
		internal ResourceCandidate(string value)
		{
			ValueAsString = value;
		}

		public string ValueAsString { get; }
	}
}

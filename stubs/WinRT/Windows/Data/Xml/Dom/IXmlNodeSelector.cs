// Part of the stand-in for the Windows Runtime.
namespace Windows.Data.Xml.Dom
{
	/// <summary>Finds nodes by XPath.</summary>
	public interface IXmlNodeSelector
	{
	}
}

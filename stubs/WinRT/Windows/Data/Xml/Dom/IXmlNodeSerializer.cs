// Part of the stand-in for the Windows Runtime.
namespace Windows.Data.Xml.Dom
{
	/// <summary>A node's text and markup.</summary>
	public interface IXmlNodeSerializer
	{
		string InnerText { get; set; }
	}
}

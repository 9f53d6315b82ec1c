// Part of the stand-in for the Windows Runtime.
namespace Windows.Data.Xml.Dom
{
	/// <summary>A node of an XML document.</summary>
	public interface IXmlNode : IXmlNodeSelector, IXmlNodeSerializer
	{
		string NodeName { get; }
		object NodeValue { get; set; }
		XmlNamedNodeMap Attributes { get; }
		IXmlNode AppendChild(IXmlNode newChild);
	}
}

// Part of the stand-in for the Windows Runtime.
namespace Windows.Data.Xml.Dom
{
	/// <summary>A DOM class of the stand-in, a view on a System.Xml node.</summary>
	internal interface IXmlDomNode
	{
		global::System.Xml.XmlNode Node { get; }
	}
}

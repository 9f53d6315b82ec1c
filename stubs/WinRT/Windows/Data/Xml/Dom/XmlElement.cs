// Part of the stand-in for the Windows Runtime.
namespace Windows.Data.Xml.Dom
{
	/// <summary>An element.</summary>
	public sealed class XmlElement : IXmlNode, IXmlDomNode
	{
		private readonly global::System.Xml.XmlElement _node;

		internal XmlElement(global::System.Xml.XmlElement node)
		{
			_node = node;
		}

		public string TagName => _node.Name;
		public void SetAttribute(string attributeName, string attributeValue) => _node.SetAttribute(attributeName, attributeValue);

		global::System.Xml.XmlNode IXmlDomNode.Node => _node;

		public string NodeName => _node.Name;
		public object NodeValue { get => XmlDom.GetValue(_node); set => XmlDom.SetValue(_node, value); }
		public string InnerText { get => _node.InnerText; set => _node.InnerText = value ?? string.Empty; }
		public XmlNamedNodeMap Attributes => new XmlNamedNodeMap(_node.Attributes);
		public XmlNodeList ChildNodes => new XmlNodeList(_node.ChildNodes);
		public IXmlNode AppendChild(IXmlNode newChild) => XmlDom.Append(_node, newChild);
		public override string ToString() => _node.OuterXml;
	}
}

// Part of the stand-in for the Windows Runtime.
namespace Windows.Data.Xml.Dom
{
	/// <summary>An XML document, over System.Xml.</summary>
	public sealed class XmlDocument : IXmlNode, IXmlDomNode
	{
		private readonly global::System.Xml.XmlDocument _node;

		internal XmlDocument(global::System.Xml.XmlDocument node)
		{
			_node = node;
		}

		public XmlDocument()
			: this(new global::System.Xml.XmlDocument())
		{
		}
		public void LoadXml(string xml) => _node.LoadXml(xml);
		public XmlElement CreateElement(string tagName) => new XmlElement(_node.CreateElement(tagName));
		public XmlText CreateTextNode(string data) => new XmlText(_node.CreateTextNode(data));
		public XmlNodeList GetElementsByTagName(string tagName) => new XmlNodeList(_node.GetElementsByTagName(tagName));

		global::System.Xml.XmlNode IXmlDomNode.Node => _node;

		public string NodeName => _node.Name;
		public object NodeValue { get => XmlDom.GetValue(_node); set => XmlDom.SetValue(_node, value); }
		public string InnerText { get => _node.InnerText; set => _node.InnerText = value ?? string.Empty; }
		public XmlNamedNodeMap Attributes => new XmlNamedNodeMap(_node.Attributes);
		public IXmlNode AppendChild(IXmlNode newChild) => XmlDom.Append(_node, newChild);
		public IXmlNode SelectSingleNode(string xpath) => XmlDom.SelectSingle(_node, xpath);
		public string GetXml() => _node.OuterXml;
		public override string ToString() => _node.OuterXml;
	}
}

// Part of the stand-in for the Windows Runtime.
namespace Windows.Data.Xml.Dom
{
	/// <summary>A text node.</summary>
	public sealed class XmlText : IXmlNode, IXmlDomNode
	{
		private readonly global::System.Xml.XmlText _node;

		internal XmlText(global::System.Xml.XmlText node)
		{
			_node = node;
		}

		public string Data { get => _node.Data; set => _node.Data = value; }

		global::System.Xml.XmlNode IXmlDomNode.Node => _node;

		public string NodeName => _node.Name;
		public object NodeValue { get => XmlDom.GetValue(_node); set => XmlDom.SetValue(_node, value); }
		public string InnerText { get => _node.InnerText; set => _node.InnerText = value ?? string.Empty; }
		public XmlNamedNodeMap Attributes => new XmlNamedNodeMap(_node.Attributes);
		public IXmlNode AppendChild(IXmlNode newChild) => XmlDom.Append(_node, newChild);
		public override string ToString() => _node.OuterXml;
	}
}

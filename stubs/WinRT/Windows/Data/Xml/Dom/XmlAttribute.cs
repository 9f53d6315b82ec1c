// Part of the stand-in for the Windows Runtime.
namespace Windows.Data.Xml.Dom
{
	/// <summary>An attribute.</summary>
	public sealed class XmlAttribute : IXmlNode, IXmlDomNode
	{
		private readonly global::System.Xml.XmlAttribute _node;

		internal XmlAttribute(global::System.Xml.XmlAttribute node)
		{
			_node = node;
		}

		public string Name => _node.Name;
		public string Value { get => _node.Value; set => _node.Value = value; }

		global::System.Xml.XmlNode IXmlDomNode.Node => _node;

		public string NodeName => _node.Name;
		public object NodeValue { get => XmlDom.GetValue(_node); set => XmlDom.SetValue(_node, value); }
		public string InnerText { get => _node.InnerText; set => _node.InnerText = value ?? string.Empty; }
		public XmlNamedNodeMap Attributes => new XmlNamedNodeMap(_node.Attributes);
		public IXmlNode AppendChild(IXmlNode newChild) => XmlDom.Append(_node, newChild);
		public override string ToString() => _node.OuterXml;
	}
}

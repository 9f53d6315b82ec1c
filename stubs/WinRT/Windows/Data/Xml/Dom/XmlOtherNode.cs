// Part of the stand-in for the Windows Runtime.
namespace Windows.Data.Xml.Dom
{
	/// <summary>Any other node (comment, CDATA, processing instruction…).</summary>
	internal sealed class XmlOtherNode : IXmlNode, IXmlDomNode
	{
		private readonly global::System.Xml.XmlNode _node;

		internal XmlOtherNode(global::System.Xml.XmlNode node)
		{
			_node = node;
		}

		global::System.Xml.XmlNode IXmlDomNode.Node => _node;

		public string NodeName => _node.Name;
		public object NodeValue { get => XmlDom.GetValue(_node); set => XmlDom.SetValue(_node, value); }
		public string InnerText { get => _node.InnerText; set => _node.InnerText = value ?? string.Empty; }
		public XmlNamedNodeMap Attributes => new XmlNamedNodeMap(_node.Attributes);
		public IXmlNode AppendChild(IXmlNode newChild) => XmlDom.Append(_node, newChild);
		public override string ToString() => _node.OuterXml;
	}
}

// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.Data.Xml.Dom
{
	/// <summary>What the DOM classes share: each is a view on a System.Xml node.</summary>
	internal static class XmlDom
	{
		public static IXmlNode Wrap(global::System.Xml.XmlNode node)
		{
			switch (node)
			{
				case null: return null;
				case global::System.Xml.XmlDocument document: return new XmlDocument(document);
				case global::System.Xml.XmlElement element: return new XmlElement(element);
				case global::System.Xml.XmlAttribute attribute: return new XmlAttribute(attribute);
				case global::System.Xml.XmlText text: return new XmlText(text);
				default: return new XmlOtherNode(node);
			}
		}

		public static global::System.Xml.XmlNode Unwrap(IXmlNode node)
			=> (node as IXmlDomNode)?.Node ?? throw new ArgumentException("The node does not come from this runtime.", nameof(node));

		public static object GetValue(global::System.Xml.XmlNode node) => node.Value;

		public static void SetValue(global::System.Xml.XmlNode node, object value) => node.Value = value?.ToString();

		public static IXmlNode Append(global::System.Xml.XmlNode node, IXmlNode child)
		{
			var own = Unwrap(child);
			if (own.OwnerDocument != null && node.OwnerDocument != null && own.OwnerDocument != node.OwnerDocument)
			{
				own = node.OwnerDocument.ImportNode(own, true);
			}
			return Wrap(node.AppendChild(own));
		}

		public static IXmlNode SelectSingle(global::System.Xml.XmlNode node, string xpath) => Wrap(node.SelectSingleNode(xpath));
	}
}

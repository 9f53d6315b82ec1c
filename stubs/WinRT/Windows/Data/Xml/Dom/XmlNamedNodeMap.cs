// Part of the stand-in for the Windows Runtime.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Windows.Data.Xml.Dom
{
	/// <summary>The attributes of an element, by name or by index.</summary>
	public sealed class XmlNamedNodeMap : IReadOnlyList<IXmlNode>
	{
		private readonly global::System.Xml.XmlAttributeCollection _attributes;

		internal XmlNamedNodeMap(global::System.Xml.XmlAttributeCollection attributes)
		{
			_attributes = attributes;
		}

		public uint Length => (uint)Count;
		public int Count => _attributes?.Count ?? 0;
		public IXmlNode this[int index] => XmlDom.Wrap(_attributes[index]);
		public IXmlNode GetNamedItem(string name) => XmlDom.Wrap(_attributes?[name]);

		public IEnumerator<IXmlNode> GetEnumerator()
			=> (_attributes == null ? Enumerable.Empty<IXmlNode>() : _attributes.Cast<global::System.Xml.XmlNode>().Select(XmlDom.Wrap)).GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}

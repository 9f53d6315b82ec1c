// Part of the stand-in for the Windows Runtime.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Windows.Data.Xml.Dom
{
	/// <summary>A list of nodes (found or children).</summary>
	public sealed class XmlNodeList : IReadOnlyList<IXmlNode>
	{
		private readonly List<global::System.Xml.XmlNode> _nodes;

		internal XmlNodeList(global::System.Xml.XmlNodeList nodes)
		{
			// Copies the nodes now, so the list is a snapshot that misses later changes, unlike
			// the live lists Windows returns.
			_nodes = nodes == null ? new List<global::System.Xml.XmlNode>() : nodes.Cast<global::System.Xml.XmlNode>().ToList();
		}

		public uint Length => (uint)_nodes.Count;
		public int Count => _nodes.Count;
		public IXmlNode this[int index] => XmlDom.Wrap(_nodes[index]);
		public IEnumerator<IXmlNode> GetEnumerator() => _nodes.Select(XmlDom.Wrap).GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}

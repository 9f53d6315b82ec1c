/*
 * Turns a JSON string holding HTML into plain text: the provider's own string deserializer reads
 * it, HtmlAgilityPack parses it, and the top-level text nodes are decoded, joined and trimmed.
 */
using System;
using System.Text;

namespace Solridex.Business.Contracts
{
	using System.Linq;
	using System.Net;
	using HtmlAgilityPack;
	using velneNex.Umbrella.Extensions;
	using Umbrella.Web.Serialization.Json;

	internal class HtmlDecodeSerizaliser : ICustomTypeSerializer<string>
	{
		public string Read(JsonReader reader, char firstChar, out char? overChar, IStaticSerializerProvider staticSerializerProvider)
		{
			string textValue = (string)staticSerializerProvider.Get<string>().Deserialize(reader, firstChar, out overChar);
			// A JSON null stays null and skips HTML parsing.
			if (textValue == null)
				return null;

			var htmlDoc = new HtmlDocument();
			htmlDoc.LoadHtml(textValue);

			// Only direct text children count, so text inside elements is dropped: "a &amp;
			// <b>x</b> c" gives "a &  c".
			var texts = htmlDoc.DocumentNode.ChildNodes.Safe().Where(n => n.NodeType.Equals(HtmlNodeType.Text)).Select(n => WebUtility.HtmlDecode(n.InnerHtml));
			var builder = texts.Aggregate(new StringBuilder(), (sb, y) => sb.Append(y));

			return builder.ToString().Trim();
		}

		public void Write(JsonWriter writer, string value, IStaticSerializerProvider staticSerializerProvider)
		{
			// Writes the value unchanged, with no HTML encoding.
			staticSerializerProvider.Get<string>().Serialize(writer, value);
		}
	}
}

// Part of the stand-in for the Windows Runtime.
using System;
using System.Text;
using Windows.Data.Xml.Dom;

namespace Windows.UI.Notifications
{
	/// <summary>The XML templates the notification managers hand out, to be filled in by the app.</summary>
	internal static class NotificationTemplates
	{
		public static XmlDocument Tile(TileTemplateType type)
		{
			string binding;
			switch (type)
			{
				case TileTemplateType.TileSquareImage: binding = "<binding template=\"TileSquareImage\" fallback=\"TileSquare150x150Image\"><image id=\"1\" src=\"\"/></binding>"; break;
				case TileTemplateType.TileSquarePeekImageAndText02: binding = "<binding template=\"TileSquarePeekImageAndText02\" fallback=\"TileSquare150x150PeekImageAndText02\"><image id=\"1\" src=\"\"/><text id=\"1\"></text><text id=\"2\"></text></binding>"; break;
				case TileTemplateType.TileWideImage: binding = "<binding template=\"TileWideImage\" fallback=\"TileWide310x150Image\"><image id=\"1\" src=\"\"/></binding>"; break;
				case TileTemplateType.TileWidePeekImage06: binding = "<binding template=\"TileWidePeekImage06\" fallback=\"TileWide310x150PeekImage06\"><image id=\"1\" src=\"\"/><image id=\"2\" src=\"\"/><text id=\"1\"></text></binding>"; break;
				default: throw new ArgumentOutOfRangeException(nameof(type));
			}
			return Load("<tile><visual version=\"2\">" + binding + "</visual></tile>");
		}

		public static XmlDocument Badge(BadgeTemplateType type) => Load("<badge value=\"\"/>");

		public static XmlDocument Toast(ToastTemplateType type)
		{
			var withImage = type <= ToastTemplateType.ToastImageAndText04;
			var lines = (int)type % 4 == 0 ? 1 : (int)type % 4 == 3 ? 3 : 2;
			var sb = new StringBuilder("<toast><visual><binding template=\"" + type + "\">");
			if (withImage) sb.Append("<image id=\"1\" src=\"\"/>");
			for (var i = 1; i <= lines; i++) sb.Append("<text id=\"" + i + "\"></text>");
			sb.Append("</binding></visual></toast>");
			return Load(sb.ToString());
		}

		private static XmlDocument Load(string xml)
		{
			var doc = new XmlDocument();
			doc.LoadXml(xml);
			return doc;
		}
	}
}

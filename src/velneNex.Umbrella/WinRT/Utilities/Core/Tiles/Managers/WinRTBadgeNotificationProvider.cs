/*
 * Turns a tile definition's badge settings into a Windows badge notification. The template type
 * picks a badge XML template, a number or a glyph name is written into the template's value
 * attribute, and the finished XML is logged and wrapped in a BadgeNotification.
 */
using velneNex.Umbrella.WinRT.Utilities.Core.Managers;
using velneNex.Umbrella.Utilities.Tiles;
using Windows.Data.Xml.Dom;
using Windows.UI.Notifications;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.WinRT.Utilities.Core.Tiles.Layouts;
using velneNex.Umbrella.Phone.Utilities.Core.Tiles.Extensions;

namespace velneNex.Umbrella.WinRT.Utilities.Core.Tiles.Managers
{
	public class WinRTBadgeNotificationProvider : IWinRTBadgeNotificationProvider
	{
        public BadgeNotification GetBadgeNotificationFromLayout(ITileDefinition def)
        {
            var badgeXml = GetBadgeNotification(def);

            this.Log().Debug("Badge XML: " + badgeXml.GetXml());

            return CreateBadgeNotification(badgeXml);
        }

        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase", Justification = "Not a normalization process.")]
        private static XmlDocument GetBadgeNotification(ITileDefinition def)
        {
            var badgeTemplate = def.GetProperty<BadgeTemplateType>(TileProperties.BadgeNotificationLayout);

            // The number and the glyph are read as nullable values, so either may be missing. With
            // neither set, the value attribute ends up as an empty string.
            var badgeNumberNullable = def.FindProperty<int?>(TileProperties.BadgeNotificationValue);

            string numberString = string.Empty;
            if (badgeNumberNullable.HasValue)
            {
                numberString = badgeNumberNullable.Value.ToString(CultureInfo.InvariantCulture);
            }

            // A glyph wins over a number: it is checked second and overwrites numberString with
            // the lower-cased name of the enum member.
            Layouts.WinRTLayout.BadgeNotificationGlyphType? badgeGlyph = def.FindProperty<Layouts.WinRTLayout.BadgeNotificationGlyphType?>(TileProperties.BadgeNotificationGlyphValue);
            if (badgeGlyph.HasValue)
            {
                numberString = badgeGlyph.Value.ToString().ToLowerInvariant();
            }
            
            var badgeXml = BadgeUpdateManager.GetTemplateContent(badgeTemplate);
            // Relies on the chosen template holding a badge element that has a value attribute.
            badgeXml.GetElementsByTagName("badge")[0].Attributes.GetNamedItem("value").NodeValue = numberString;
            return badgeXml;
        }

        private static BadgeNotification CreateBadgeNotification(XmlDocument badgeXml)
        {
            return new BadgeNotification(badgeXml);
        }

	}
}

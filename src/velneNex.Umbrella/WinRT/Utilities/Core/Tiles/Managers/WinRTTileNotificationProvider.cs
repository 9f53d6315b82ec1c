using System;
using System.Collections.Generic;
using System.Linq;
using velneNex.Umbrella.WinRT.Utilities.Core.Tiles.Layouts.WinRTLayout;
using Windows.Data.Xml.Dom;
using Windows.UI.Notifications;

namespace velneNex.Umbrella.WinRT.Utilities.Core.Tiles.Managers
{
	/// <summary>
	/// Builds a tile notification from the property sets of a notification group (one per tile
	/// size, the keys of <see cref="TileProperties"/> without their index prefix): each set fills
	/// the template of its layout (texts, images, branding), and the bindings of the other sizes
	/// are added to the visual of the first one.
	/// </summary>
	public class WinRTTileNotificationProvider : IWinRTTileNotificationProvider
	{
		private const string LayoutKey = "TileNotification.Layout";
		private const string TextKey = "TileNotification.Text";
		private const string ImageKey = "TileNotification.TileImage";
		private const string WithBrandingKey = "TileNotification.WithBranding";
		private const string BrandingTypeKey = "TileNotification.BrandingType";
		private const string TagKey = "TileNotification.NotificationTag";
		private const string ExpirationTimeKey = "TileNotification.ExpirationTime";

		public TileNotification GetTileNotificationFromLayout(IDictionary<string, object> defaultDef, params IDictionary<string, object>[] alternateDef)
		{
			if (defaultDef == null)
			{
				throw new ArgumentNullException("defaultDef");
			}

			var document = CreateContent(defaultDef);
			var visual = (XmlElement)document.GetElementsByTagName("visual")[0];

			foreach (var alternate in (alternateDef ?? new IDictionary<string, object>[0]).Where(def => def != null))
			{
				var alternateDocument = CreateContent(alternate);
				foreach (var binding in alternateDocument.GetElementsByTagName("binding"))
				{
					visual.AppendChild(Copy(document, binding));
				}
			}

			var notification = new TileNotification(document);

			var tag = Find<string>(defaultDef, TagKey);
			if (!string.IsNullOrEmpty(tag))
			{
				notification.Tag = tag;
			}

			var expiration = Find<DateTimeOffset?>(defaultDef, ExpirationTimeKey);
			if (expiration.HasValue)
			{
				notification.ExpirationTime = expiration;
			}

			return notification;
		}

		/// <summary>
		/// The template of the layout of <paramref name="def"/>, filled with its texts, images and
		/// branding.
		/// </summary>
		private static XmlDocument CreateContent(IDictionary<string, object> def)
		{
			object layout;
			if (!def.TryGetValue(LayoutKey, out layout) || !(layout is TileTemplateType))
			{
				throw new InvalidOperationException("A tile notification definition has no layout (" + LayoutKey + ").");
			}

			var document = TileUpdateManager.GetTemplateContent((TileTemplateType)layout);

			var texts = Find<string[]>(def, TextKey) ?? new string[0];
			var textElements = document.GetElementsByTagName("text");
			for (var i = 0; i < texts.Length && i < textElements.Count; i++)
			{
				textElements[i].AppendChild(document.CreateTextNode(texts[i] ?? string.Empty));
			}

			var images = Find<Uri[]>(def, ImageKey) ?? new Uri[0];
			var imageElements = document.GetElementsByTagName("image");
			for (var i = 0; i < images.Length && i < imageElements.Count; i++)
			{
				if (images[i] != null)
				{
					((XmlElement)imageElements[i]).SetAttribute("src", images[i].OriginalString);
				}
			}

			var branding = GetBranding(def);
			if (branding.HasValue)
			{
				foreach (XmlElement binding in document.GetElementsByTagName("binding"))
				{
					binding.SetAttribute("branding", branding.Value.ToString().ToLowerInvariant());
				}
			}

			return document;
		}

		/// <summary>
		/// An explicit branding type wins; WithBranding=false means no branding; otherwise the
		/// template keeps its default.
		/// </summary>
		private static TileBrandingType? GetBranding(IDictionary<string, object> def)
		{
			var brandingType = Find<TileBrandingType?>(def, BrandingTypeKey);
			if (brandingType.HasValue)
			{
				return brandingType;
			}

			var withBranding = Find<bool?>(def, WithBrandingKey);
			if (withBranding.HasValue && !withBranding.Value)
			{
				return TileBrandingType.None;
			}

			return null;
		}

		private static T Find<T>(IDictionary<string, object> def, string key)
		{
			object value;
			return def.TryGetValue(key, out value) && value is T ? (T)value : default(T);
		}

		/// <summary>
		/// Copies an element of another document (with its attributes and content) into
		/// <paramref name="document"/>.
		/// </summary>
		private static IXmlNode Copy(XmlDocument document, IXmlNode source)
		{
			var sourceElement = source as XmlElement;
			if (sourceElement == null)
			{
				return document.CreateTextNode(Convert.ToString(source.NodeValue, System.Globalization.CultureInfo.InvariantCulture));
			}

			var copy = document.CreateElement(sourceElement.TagName);
			foreach (var attribute in sourceElement.Attributes)
			{
				copy.SetAttribute(attribute.NodeName, Convert.ToString(attribute.NodeValue, System.Globalization.CultureInfo.InvariantCulture));
			}

			foreach (var child in sourceElement.ChildNodes)
			{
				copy.AppendChild(Copy(document, child));
			}

			return copy;
		}
	}
}

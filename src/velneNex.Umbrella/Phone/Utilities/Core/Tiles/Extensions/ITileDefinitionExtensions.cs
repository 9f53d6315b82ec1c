/*
 * Reads typed values from a tile definition's property dictionary. FindProperty treats a missing
 * or null entry as default(TProperty), while GetProperty requires the key and reports the tile's
 * "Tile.Layout" value when the key is absent. Both raise InvalidOperationException when a stored
 * value is not of the requested type. GetNotificationProperties picks out the entries that belong
 * to one numbered notification.
 */
using System;
using System.Linq;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Utilities.Tiles;

namespace velneNex.Umbrella.Phone.Utilities.Core.Tiles.Extensions
{
    public static class ITileDefinitionExtensions
    {
        public static TProperty FindProperty<TProperty>(this ITileDefinition def, string propertyName)
        {
            var value = def.Properties.GetValueOrDefault(propertyName);
            // An absent or null value yields default(TProperty), so the cast below only sees a
            // non-null value of the requested type.
            if (value == null)
            {
                return default(TProperty);
            }
            if (value != null && !(value is TProperty))
            {
                // The message names the property, the tile's TileId, the stored runtime type and
                // the expected type.
                throw new InvalidOperationException("Property [{0}] in [{1}] is [{2}], should be [{3}]".InvariantCultureFormat(propertyName, def.Instance.TileId, value.SelectOrDefault(o => o.GetType().ToString(), "null"), typeof(TProperty)));
            }
            return ((TProperty)value);
        }

        public static TProperty GetProperty<TProperty>(this ITileDefinition def, string propertyName)
        {
            object value = null;
            // Unlike in FindProperty, a missing key is an error here; a key that is present with a
            // null value goes on to validation.
            if (!def.Properties.TryGetValue(propertyName, out value))
            {
                object templateType;
                def.Properties.TryGetValue( "Tile.Layout", out templateType );
                throw new Exception( "The property {0} is required for the template [{1}]".InvariantCultureFormat( propertyName, templateType != null ? ( string )templateType : "property Layout.Name not defined in WinRT" ) );
            }
            ValidateValueAndType<TProperty>(def, propertyName, value);
            return ((TProperty)value);
        }

	    private static void ValidateValueAndType<TProperty>(ITileDefinition def, string propertyName, object value)
	    {
		    // Null passes this check, so a key stored as null comes back as null for reference and
		    // nullable types.
		    if (value != null && !(value is TProperty))
		    {
			    throw new InvalidOperationException("Property [{0}] in [{1}] is [{2}], should be [{3}]".InvariantCultureFormat(propertyName, def.Instance.TileId, value.SelectOrDefault(o => o.GetType().ToString(), "null"), typeof(TProperty)));
		    }
	    }

	    public static System.Collections.Generic.IDictionary<string, object> GetNotificationProperties(this ITileDefinition def, int notificationIndex)
	    {
            // This is an ordinal prefix match on "<index>_TileNotification.". For index 2,
            // "2_TileNotification.Text" is kept and "12_TileNotification.Text" is not, and the
            // keys keep their full prefix in the new dictionary.
            return def.Properties
                      .Where( prop => prop.Key.StartsWith( string.Concat( notificationIndex, "_TileNotification." ), StringComparison.Ordinal ) )
                      .ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
        }
    }
}

/*
 * Delegate shapes for creating instances, adding to collections and dictionaries, and getting or
 * setting member values.
 */
namespace Solridex.Solridex_WPA81_XamlTypeInfo
{
    delegate object Activator();
    delegate void AddToCollection(object instance, object item);
    delegate void AddToDictionary(object instance, object key, object item);
    delegate object Getter(object instance);
    delegate void Setter(object instance, object value);
}

#pragma warning disable 0108

#pragma warning restore 0108
namespace velneNex.Umbrella.Views.Umbrella_Views_WPA81_XamlTypeInfo
{
    delegate object Activator();
    delegate void AddToCollection(object instance, object item);
    delegate void AddToDictionary(object instance, object key, object item);
    delegate object Getter(object instance);
    delegate void Setter(object instance, object value);
}

using System;


namespace Umbrella.Components.Search.WPA81.Umbrella_Components_Search_WPA81_XamlTypeInfo
{
    delegate global::System.Object Activator();
    delegate void AddToCollection(global::System.Object instance, global::System.Object item);
    delegate void AddToDictionary(global::System.Object instance, global::System.Object key, global::System.Object item);
    delegate global::System.Object Getter(global::System.Object instance);
    delegate void Setter(global::System.Object instance, global::System.Object value);
}

/*
 * Ordered, index-addressable list of LayoutDefinition entries that XAML can fill as a property
 * value.
 */
namespace velneNex.Umbrella.Views.Controls
{
    using System.Collections.ObjectModel;

    public class LayoutDefinitions : Collection<LayoutDefinition>
    {
    }
}

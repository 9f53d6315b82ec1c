using velneNex.Umbrella.Views.Behaviors;
using Solridex.Business.Entities;

namespace Solridex.Views.Behaviors
{
    /// <summary>
    /// Behavior that observes the bound reading color palette and synchronizes all radio buttons that use this behavior.
    /// </summary>
    public class RadioButtonReadingColorPaletteBindingBehavior : RadioButtonBindingBehaviorBase<ReadingColorPalette>
    {
    }
}

/*
 * Binds RadioButtons to a ReadingMode value through the shared base behavior.
 */
using velneNex.Umbrella.Views.Behaviors;
using Solridex.Business.Entities;

namespace Solridex.Views.Behaviors
{
    public class RadioButtonReadingModeBindingBehavior : RadioButtonBindingBehaviorBase<ReadingMode>
    {
    }
}

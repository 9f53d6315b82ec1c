/*
 * Binds RadioButtons to a NewsMode value through the shared base behavior.
 */
using velneNex.Umbrella.Views.Behaviors;
using Solridex.Business.Entities;

namespace Solridex.Views.Behaviors
{
    public class RadioButtonNewsModeBindingBehavior : RadioButtonBindingBehaviorBase<NewsMode>
    {
    }
}

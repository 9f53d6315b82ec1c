/*
 * Bindable, XAML-creatable source for the InteractionMode enumeration values, provided by its
 * generic base.
 */
using Windows.UI.Xaml.Data;
using ApplicationFramework.Entities;

namespace Solridex.Views.Controls
{
    [Bindable]
    public class EnumObservableSourceInteractionMode : velneNex.Umbrella.Presentation.PageState.LazyEnumObservableSource<InteractionMode>
    {
    }
}

/*
 * Names three casing options valued 0 to 2, None being default.
 */
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml;

namespace velneNex.Umbrella.Views.Converters.Injected
{
    public enum CharacterCasingOption
    {
        None,
        LowerCase,
        UpperCase
    }
}

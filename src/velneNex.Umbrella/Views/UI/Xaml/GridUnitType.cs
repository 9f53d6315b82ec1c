/*
 * Grid sizing units Auto, Pixel and Star, with Auto as default zero.
 */
namespace velneNex.Umbrella.Views.UI.Xaml
{
    public enum GridUnitType
    {
        Auto,
        Pixel,
        Star
    }
}

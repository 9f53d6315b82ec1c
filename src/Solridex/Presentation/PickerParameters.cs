/*
 * Defines a constant string key named for a selected category.
 */
namespace Solridex.Presentation
{
    public class PickerParameters
    {
        public const string SelectedCategoryId = "SelectedCategory";
    }
}

using Solridex.Business.Contracts;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Entities
{
    /// <summary>
    /// The secondary settings of a story being edited, handed to and returned by the "more info"
    /// picker.
    /// </summary>
    [Bindable]
    public class StoryMoreInfoData
    {
        public bool IsComplete { get; set; }

        public bool IsMature { get; set; }

        public LanguageData Language { get; set; }

        public StoryLicenseKind License { get; set; }
    }
}

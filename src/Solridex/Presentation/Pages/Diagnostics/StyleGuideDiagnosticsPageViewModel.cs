/*
 * Page view model for the style guide diagnostics, holding one StyleGuideViewModel child named
 * "StyleGuideViewModel", created in the constructor.
 */
namespace Solridex.Presentation.Pages.Diagnostics
{
    using Content.Diagnostics;
    using velneNex.Umbrella.Presentation.Light;

    public class StyleGuideDiagnosticsPageViewModel: ViewModelBase
    {
        public StyleGuideDiagnosticsPageViewModel()
        {
            Build( b => b
                .Children( cb => cb
                    .Add( "StyleGuideViewModel", new StyleGuideViewModel() ) ) );
        }
    }
}

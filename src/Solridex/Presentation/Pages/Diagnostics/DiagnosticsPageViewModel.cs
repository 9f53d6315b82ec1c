/*
 * Diagnostics page view model whose only child, named "DiagnosticsViewModel", is a new
 * DiagnosticsViewModel created when the page is constructed.
 */
namespace Solridex.Presentation.Pages.Diagnostics
{
    using Content.Diagnostics;
    using velneNex.Umbrella.Presentation.Light;

    public class DiagnosticsPageViewModel: ViewModelBase
    {
        public DiagnosticsPageViewModel()
        {
            Build( b => b
                .Children( cb => cb
                    .Add( "DiagnosticsViewModel", new DiagnosticsViewModel() ) ) );
        }
    }
}

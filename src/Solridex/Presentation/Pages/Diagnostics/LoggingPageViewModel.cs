/*
 * Page view model that hosts a single LoggingViewModel child under the name "LoggingViewModel",
 * built once in the constructor.
 */
namespace Solridex.Presentation.Pages.Diagnostics
{
    using Content.Diagnostics;
    using velneNex.Umbrella.Presentation.Light;

    public class LoggingPageViewModel: ViewModelBase
    {
        public LoggingPageViewModel()
        {
            Build( b => b
                .Children( cb => cb
                    .Add( "LoggingViewModel", new LoggingViewModel() ) ) );
        }
    }
}

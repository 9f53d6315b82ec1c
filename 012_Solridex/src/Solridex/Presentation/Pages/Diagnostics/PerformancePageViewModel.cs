namespace Solridex.Presentation.Pages.Diagnostics
{
    using Content.Diagnostics;
    using velneNex.Umbrella.Presentation.Light;

    public class PerformancePageViewModel: ViewModelBase
    {
        /// <summary>
        /// Hosts the performance tool as the page's only child, under the name
        /// "PerformanceViewModel".
        /// </summary>
        public PerformancePageViewModel()
        {
            Build( b => b
                .Children( cb => cb
                    .Add( "PerformanceViewModel", new PerformanceViewModel() ) ) );
        }
    }
}

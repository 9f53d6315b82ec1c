namespace Solridex.Presentation.Pages.Diagnostics
{
    using Content.Diagnostics;
    using Presentation.Diagnostics;
    using velneNex.Umbrella.Presentation.Light;

    public class PerformancePageViewModel: ViewModelBase
    {
        /// <summary>
        /// Hosts the performance tool and the cache tool as the page's children, under the names
        /// "PerformanceViewModel" and "CacheViewModel".
        /// </summary>
        public PerformancePageViewModel()
        {
            Build( b => b
                .Children( cb => cb
                    .Add( "PerformanceViewModel", new PerformanceViewModel() )
                    .Add( "CacheViewModel", new CacheViewModel() ) ) );
        }
    }
}

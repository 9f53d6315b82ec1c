/*
 * Shows the stories of one Discover section as a paged list, with share and add-to commands and
 * the section title. Paging follows next-page URLs sent back by the service. A subject holds the
 * URL for the next request: page 0 seeds it from the section's URL, and each successful fetch
 * replaces it with the result's NextUrl. Pages must therefore be loaded in order.
 */
using Solridex.Presentation.Activities;

namespace Solridex.Presentation.Pages.Discover
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Reactive.Subjects;
    using Business.Contracts;
    using velneNex.Umbrella.Extensions;
    using velneNex.Umbrella.Observables;
    using velneNex.Umbrella.Presentation.Light;
    using Presentation.Extensions;
    using velneNex.Umbrella.Presentation.Light.Extensions.AVVM.VirtualSource.LinearPaging;
    using ApplicationFramework.Presentation;
    using velneNex.Umbrella.Presentation.Light.Extensions;
    using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
    using System.Reactive.Threading.Tasks;
    using System.Threading;

    public class DiscoverSectionDetailsPageViewModel: ViewModelBase
    {
        public DiscoverSectionDetailsPageViewModel()
        {
	        // The subject is shared by every GetStories call and is disposed with Subscriptions.
	        var pageUrlSubject = new ReplayOneSubject<string>()
		        .DisposeWith( Subscriptions );
	        // Seeds a blank URL so that FirstAsync has a value to read even before page 0 runs;
	        // such a read returns no items.
	        pageUrlSubject.OnNext( "" );
        
            Build( b => b
                .Properties( pb => pb
                    .AttachUserCommand<StoryData>( "Share", ( selectedItem, ct )
                        => Presentation.ViewModelBaseExtensions.ShareStory( this, ct, selectedItem ) )
                    .AttachAddToCommand()
                    .AttachAvvmWithLinearPaging( "Items",
                        ( ct, pageNumber ) => GetStories( ct, pageNumber, pageUrlSubject ),
                        1, 10,
                        ib => ib
                            .NoCache()
                            .ClearOnRemove()
                            .RefreshAfterNetworkLoss() )
                    .Attach( "Title", () => Section.Title )
                ) 
            );
        }

        public DiscoverSectionData Section
        {
            get { return Presentation.Activities.ViewModelExtensions.GetSectionDetails( this ); }
        }



		/// <summary>
		/// Fetches one page. Example: page 0 stores Section.Url, fetches it and stores NextUrl A;
		/// page 1 then reads and fetches A.
		/// </summary>
		private async Task<ParentedItem<StoryData, DiscoverSectionDetailsPageViewModel>[]> GetStories( CancellationToken ct, int pageNumber, ISubject<string> pageUrlSubject )
	    {
		    if( pageNumber == 0 )
		    {
			    pageUrlSubject.OnNext( Section.Url );
		    }

		    var nextUrl = await pageUrlSubject.FirstAsync( ct );
		
		    if( nextUrl.HasValueTrimmed() )
		    {
				var result = await this.BusinessServices().Discover.GetSectionStories( ct, nextUrl );

				if( result != null )
				{
					pageUrlSubject.OnNext( result.NextUrl );

					return result.Stories.Safe().Select( ToParentedItem ).ToArray();
				}
		    }

		    // Reached for a blank URL or a null result, so no items are added.
		    return new ParentedItem<StoryData, DiscoverSectionDetailsPageViewModel>[ 0 ];
	    }

		private ParentedItem<StoryData, DiscoverSectionDetailsPageViewModel> ToParentedItem( StoryData story )
		{
			return new ParentedItem<StoryData, DiscoverSectionDetailsPageViewModel>( story, this );
		}
    }
}

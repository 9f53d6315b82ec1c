/*
 * Searches the library as the user types and ends the picker activity with the story the user
 * picks. SearchTerm starts as an empty string. "Stories" is loaded through SearchStories and
 * reloaded each time the term-change stream fires.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommonServiceLocator;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using Solridex.Business.Contracts;
using Solridex.Business.Extensions;

namespace Solridex.Presentation.Pages.Pickers
{
    public class StoryPickerPageViewModel : ViewModelBase
    {
        public StoryPickerPageViewModel()
        {
            Build(b => b.Properties(pb => pb
                .AttachUserCommand<StoryData>("PickStory",
                                              (selectedStory, ct) =>
                                              this.GetActivity().Context.Complete(ct, selectedStory))
                .Attach(SearchTerm, () => String.Empty)
                .AttachAvvm<StoryData[]>("Stories",
                            ab => ab
                                .Execute(SearchStories)
                                .RefreshTrigger(ObserveSearchTermChanged))));
        }
        
        IDynamicProperty<String> SearchTerm { get { return this.GetProperty<string>("SearchTerm"); } }
        
        IObservable<Unit> ObserveSearchTermChanged()
        {
            // Skip(1) drops the first value the property emits, and repeated equal terms are
            // dropped too. Throttle waits until the term has stayed unchanged for 300 ms, so
            // typing "dra" quickly triggers one refresh rather than three.
            return SearchTerm.Value
                .Skip(1)
                .DistinctUntilChanged()
                .Throttle(TimeSpan.FromMilliseconds(300), Schedulers.Default)
                .SelectUnit();
        }
        
        async Task<StoryData[]> SearchStories(CancellationToken ct)
        {
            var searchTerm = await SearchTerm;

            // An empty term loads the full story list; any other term runs a search for it.
            return searchTerm.HasValue()
                          ? await this.BusinessServices().Library.FindStories(ct, searchTerm)
                          : await this.BusinessServices().Library.GetStories(ct);
        }
    }
}

/*
 * Typed accessors for view-model parameters: each one fetches its value under a fixed string key
 * through the view model's GetParameter, so the key used when the parameter was supplied must
 * match. Activities builds a new extension point on every call.
 */
using velneNex.Umbrella.Presentation.Light;
using Solridex.Business.Contracts;

namespace Solridex.Presentation.Activities
{
    public static class ViewModelExtensions
    {
        public static ViewActivitiesExtensionsPoint Activities(this ViewModelBase viewModel)
        {
            return new ViewActivitiesExtensionsPoint(viewModel);
        }

        public static StoryData GetStoryData(this Pages.Story.StoryPageViewModel vm)
        {
            return vm.GetParameter<StoryData>("StoryData");
        }

        public static DiscoverSectionData GetSectionDetails(
            this Pages.Discover.DiscoverSectionDetailsPageViewModel viewModel)
        {
            return viewModel.GetParameter<DiscoverSectionData>(
                "DiscoverSectionData");
        }

        public static Business.Entities.SortCategory[] SortCategories(this Pages.Library.SortLibraryPickerPageViewModel vm)
        {
            return vm.GetParameter<Business.Entities.SortCategory[]>(
                "SortCategories");
        }

        /// <summary>
        /// The one-argument call inside can't bind to this parameterless extension, so it reaches
        /// the keyed GetParameter and reads the "Entity" entry.
        /// </summary>
        public static TOutput GetParameter<TOutput>(this ViewModelBase vm)
        {
            return vm.GetParameter<TOutput>("Entity");
        }
    }
}

/*
 * Builds a page view model whose only child, registered under the key "StoryReadingPreferences",
 * is a newly created StoryReadingPreferencesViewModel.
 */
using velneNex.Umbrella.Presentation.Light;
using Solridex.Presentation.Content.Story;


namespace Solridex.Presentation.Pages.Story
{
	public class StoryReadingPreferencesPageViewModel : ViewModelBase
	{
		public StoryReadingPreferencesPageViewModel()
		{
		    this.Build(b => b.Children(cb => cb
                .Add("StoryReadingPreferences", new StoryReadingPreferencesViewModel())
            ));
		}
	}
}

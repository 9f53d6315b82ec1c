using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using Solridex.Presentation.Content.Profile;

namespace Solridex.Presentation.Pages.Profile
{
    /// <summary>
    /// The followers and following lists of one user, as two tabs; the tab shown first is the
    /// one asked for.
    /// </summary>
    public class FollowPageViewModel : ViewModelBase
    {
        public FollowPageViewModel()
        {
            Build(b => b
                .Properties(pb => pb
                    .Attach("Username", () => Username)
                    .Attach("SelectedIndex", () => IsFollowerTab ? 0 : 1)
                    .AttachViewActivityCommands())
                .Children(cb => cb
                    .Add("FollowersViewModel", () => new FollowersViewModel(Username))
                    .Add("FollowingViewModel", () => new FollowingViewModel(Username))));
        }

        private string Username { get { return this.GetParameter<string>("Username"); } }

        private bool IsFollowerTab { get { return this.GetParameter<bool>("IsFollowerTab"); } }
    }
}

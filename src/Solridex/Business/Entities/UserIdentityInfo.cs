using velneNex.Umbrella;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Entities
{
    /// <summary>
    /// Who sent something: a user name and a profile image.
    /// </summary>
    [Bindable]
    [Immutable]
    public class UserIdentityInfo
    {
        public UserIdentityInfo(string username, string profileImage)
        {
            this.Username = username;
            this.ProfileImage = profileImage;
        }

        public string Username { get; }

        public string ProfileImage { get; }
    }
}

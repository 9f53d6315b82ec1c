using velneNex.Umbrella;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Entities
{
    /// <summary>
    /// A candidate recipient in the message recipient picker.
    /// </summary>
    [Bindable]
    [Immutable]
    public class UserPickerItem
    {
        public UserPickerItem(string name, string image, string type, string category)
        {
            this.Name = name;
            this.Image = image;
            this.Type = type;
            this.Category = category;
        }

        /// <summary>
        /// The user name.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// The avatar address.
        /// </summary>
        public string Image { get; }

        /// <summary>
        /// "following" for people the current user follows; otherwise the type given by the search.
        /// </summary>
        public string Type { get; }

        public string Category { get; }
    }
}

using velneNex.Umbrella;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Entities
{
    /// <summary>
    /// A tag shown in a tag list: a plain tag, or a category (with its id).
    /// </summary>
    [Bindable]
    [Immutable]
    public class TagItem
    {
        public TagItem(string name)
            : this(name, false, null)
        {
        }

        public TagItem(string name, bool isCategory, string id)
        {
            this.Name = name;
            this.IsCategory = isCategory;
            this.Id = id;
        }

        /// <summary>
        /// The category id; null for a plain tag.
        /// </summary>
        public string Id { get; }

        public bool IsCategory { get; }

        public string Name { get; }
    }
}

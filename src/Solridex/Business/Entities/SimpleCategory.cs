using velneNex.Umbrella;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Entities
{
    /// <summary>
    /// A category a story can be filed under (picker item and value of the story editor).
    /// </summary>
    [Bindable]
    [Immutable]
    public class SimpleCategory
    {
        public SimpleCategory(string id, string name)
        {
            this.Id = id;
            this.Name = name;
        }

        public string Id { get; }

        public string Name { get; }
    }
}

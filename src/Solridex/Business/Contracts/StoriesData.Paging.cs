using velneNex.Umbrella.Extensions;

namespace Solridex.Business.Contracts
{
    public partial class StoriesData
    {
        /// <summary>
        /// Whether another page follows (a next url is given).
        /// </summary>
        public bool More => NextUrl.HasValueTrimmed();
    }
}

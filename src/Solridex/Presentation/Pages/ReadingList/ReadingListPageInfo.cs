/*
 * Stores a reading-list page number and the next page's URL; both are get-only, so they stay fixed
 * after construction.
 */
using velneNex.Umbrella;

namespace Solridex.Presentation.Pages.ReadingList
{
    [Immutable]
    public class ReadingListPageInfo
    {
        public int PageNumber { get; }
        public string NextPageUrl { get; }

        /// <summary>
        /// Stores both arguments unchecked, so a null URL or any page number is kept as given.
        /// </summary>
        public ReadingListPageInfo(int pageNumber, string nextPageUrl)
        {
            PageNumber = pageNumber;
            NextPageUrl = nextPageUrl;
        }
    }
}

using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Presentation.Light.Extensions.AVVM.VirtualSource.LinearPaging
{
    /// <summary>
    ///  Represents a simple page selection based on a 0-based index, and a indicator to tell whether the page has next and previous pages
    /// </summary>
    public class BasicPageSelector : IPageSelector
    {
        /// <summary>
        /// Page is zero-based; Size is the number of items asked for per page.
        /// </summary>
        public BasicPageSelector(int page, int size, bool hasNext, bool hasPrevious)
        {
            this.Page = page;
            this.Size = size;
            this.HasNext = hasNext;
            this.HasPrevious = hasPrevious;
        }

        public int Page
        {
            get;
            private set;
        }

        public int Size
        {
            get;
            private set;
        }

        public bool HasNext
        {
            get;
            private set;
        }

        public bool HasPrevious
        {
            get;
            private set;
        }

        /// <summary>
        /// Keeps Size and HasPrevious and returns a new instance, so selectors can be shared
        /// without being changed.
        /// </summary>
        public BasicPageSelector WithPageAndNext(int page, bool hasNext)
        {
            return new BasicPageSelector(page, this.Size, hasNext, this.HasPrevious);
        }
    }
}

/*
 * Pairs a page of any type with a URI string, both fixed at construction.
 */
namespace velneNex.Umbrella.Presentation.Navigation
{
    public class PageRegistration<T>
    {
        public PageRegistration(T page, string uri)
        {
            this.Page = page;
            this.Uri = uri;
        }

        public T Page { get; private set; }

        public string Uri { get; private set; }
    }
}

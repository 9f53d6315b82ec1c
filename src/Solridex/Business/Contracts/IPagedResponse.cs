/*
 * Implemented by paged responses to expose the URL of the next page.
 */
namespace Solridex.Business.Contracts {
    /// <remarks/>
    public interface IPagedResponse {
        string NextUrl {
            get;
        }
    }
}

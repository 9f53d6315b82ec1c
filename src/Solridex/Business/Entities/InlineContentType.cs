/*
 * IInlineContent tells whether content is textual, and InlineContentType lists none, bold, italic
 * and underline styles.
 */
namespace Solridex.Business.Entities {
    /// <remarks/>
    public interface IInlineContent {
        bool IsTextualContent {
            get;
        }
    }

    /// <remarks/>
    public enum InlineContentType {
        /// <remarks/>
        None,
        /// <remarks/>
        Bold,
        /// <remarks/>
        Italic,
        /// <remarks/>
        Underline,
    }
}

/*
 * Converts between RTF and HTML text. Initialize takes the placeholder assets used for images and
 * videos.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.Business.Contracts {
    /// <remarks/>
    public interface IRichTextFormatService {
        Task Initialize(CancellationToken ct, string imagePlaceholderAsset, string videoPlaceholderAsset);
        Task<string> GetHtmlFromRtf(CancellationToken ct, string rtfText);
        /// <summary>
        /// Defaults are font size 12, paragraph margin 10 and a null font name.
        /// </summary>
        Task<string> GetRtfFromHtml(CancellationToken ct, string htmlText, int fontSize = 12, int paragraphMargin = 10, string fontName = null);
    }
}

using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using Solridex.Business.Contracts;
using Solridex.Business.Helpers;

namespace Solridex.Business.Services
{
    /// <summary>
    /// Converts story part text between the HTML the server keeps and the RTF the part editor
    /// works on (see <see cref="RtfHelper"/>), with the editor's font, size and paragraph spacing.
    /// </summary>
    public class RichTextFormatService : IRichTextFormatService
    {
        /// <summary>
        /// RTF measures font sizes in half points and spacing in twips (1/20 point).
        /// </summary>
        private const int HalfPointsPerPoint = 2;
        private const int TwipsPerPoint = 20;
        private const string RtfHeader = @"{\rtf1";

        private readonly object _gate = new object();

        public RichTextFormatService()
        {
        }

        // The images the editor shows in place of picture and video paragraphs.
        private string _imagePlaceholderAsset;
        private string _videoPlaceholderAsset;

        public Task Initialize(CancellationToken ct, string imagePlaceholderAsset, string videoPlaceholderAsset)
        {
            lock (_gate)
            {
                _imagePlaceholderAsset = imagePlaceholderAsset;
                _videoPlaceholderAsset = videoPlaceholderAsset;
            }

            return Task.CompletedTask;
        }

        public Task<string> GetHtmlFromRtf(CancellationToken ct, string rtfText)
        {
            ct.ThrowIfCancellationRequested();
            return Task.FromResult(RtfHelper.RtfToHtml(rtfText));
        }

        public Task<string> GetRtfFromHtml(CancellationToken ct, string htmlText, int fontSize = 12, int paragraphMargin = 10, string fontName = null)
        {
            ct.ThrowIfCancellationRequested();

            var rtf = RtfHelper.HtmlToRtf(htmlText);
            if (rtf.IsNullOrEmpty() || !rtf.StartsWith(RtfHeader, StringComparison.Ordinal))
            {
                return Task.FromResult(rtf);
            }

            // The document formatting goes between the header and the first paragraph, where
            // RtfToHtml does not look, so it does not show up in the HTML sent back.
            var fontTable = fontName.HasValueTrimmed()
                ? @"{\fonttbl{\f0\fnil " + fontName.Trim() + ";}}"
                : string.Empty;
            var formatting = string.Format(
                CultureInfo.InvariantCulture,
                @"{0}\f0\fs{1}\sa{2}",
                fontTable,
                Math.Max(fontSize, 1) * HalfPointsPerPoint,
                Math.Max(paragraphMargin, 0) * TwipsPerPoint);

            return Task.FromResult(RtfHeader + formatting + rtf.Substring(RtfHeader.Length));
        }
    }
}

/*
 * Converts between the HTML paragraphs used for story text and a reduced RTF form, keeping each
 * paragraph's data-p-id in a hidden \v … \v0 run. HtmlToRtf writes a "\rtf1\pard" header line,
 * then one line per top-level node ending in \par, then a closing brace. RtfToHtml splits the RTF
 * at \pard markers and then on newlines, and lifts the hidden id out of each line. It then
 * rebuilds bold, italic and underline from their control words, using regex tokenising and a stack
 * of pending opening tags. Only b, i and u are mapped in either direction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using HtmlAgilityPack;
using velneNex.Umbrella.Extensions;

namespace Solridex.Business.Helpers
{
    public static class RtfHelper
    {
        public static string HtmlToRtf(string htmlString)
        {
            var htmlDocument = new HtmlAgilityPack.HtmlDocument();
            htmlDocument.LoadHtml(htmlString ?? string.Empty);
            // Nodes whose text is exactly a newline, such as the line breaks between <p> elements,
            // are skipped; every other top-level node, bare text included, becomes one RTF
            // paragraph.
            var htmlParagraphNodes = htmlDocument.DocumentNode.ChildNodes.Where(p => p.InnerText != "\n").ToArray();

            // A lone empty node such as "<p><br /></p>" yields an empty string, because a br has
            // no inner text. With no nodes at all, as for null input, the header and closing brace
            // are still written.
            if (htmlParagraphNodes.Length == 1 && htmlParagraphNodes[0].InnerText.IsNullOrEmpty())
            {
                return string.Empty;
            }

            var sb = new StringBuilder();
            // AppendLine matters here: RtfToHtml splits on Environment.NewLine, so each paragraph
            // must sit on its own line.
            sb.AppendLine(@"{\rtf1\pard");

            foreach (var paragraphNode in htmlParagraphNodes)
            {
                sb.AppendLine(CreateRtfPar(paragraphNode, htmlDocument));
            }

            sb.Append(@"}");

            return sb.ToString();
        }

        public static string RtfToHtml(string rtfString)
        {
            if (rtfString.IsNullOrEmpty())
            {
                // Null or empty RTF maps to one empty paragraph, which is the form HtmlToRtf turns
                // back into an empty string.
                return @"<p><br /></p>";
            }

            // For HtmlToRtf output this removes the outer braces and line breaks, leaving
            // "\rtf1\pard" followed by the paragraph lines.
            rtfString = rtfString.Trim('{', '}', ' ', '\r', '\n', '\0');

            // The loop starts at i = 1, so text before the first \pard, such as \rtf1, is never
            // read. If there is no \pard, only the length boundary is added, the loop never runs
            // and the result is an empty string.
            var paragraphuuids = AllIndexOf(rtfString, @"\pard");

            paragraphuuids.Add(rtfString.Length);
            var sb = new StringBuilder();

            for (int i = 1; i < paragraphuuids.Count; i++)
            {
                // Each section runs up to, but not including, the next boundary. The last boundary
                // is the string length, so the closing character of the last section is kept.
                var paragraphs = rtfString.Substring(paragraphuuids[i - 1], paragraphuuids[i] - paragraphuuids[i - 1]).Trim().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

                // A line that is only "\pard" strips to nothing and does not end with \par, so it
                // produces no output.
                foreach (var paragraph in paragraphs)
                {
                    string paragraphid = null;
                    string paragraphBody = paragraph;

                    // For "\v a1 \v0 Hi \b there\b0 \par", the match "\v a1 \v0" loses its control
                    // words to leave "a1 ". That text is cut from the body and the id becomes
                    // "a1". With several matches, the last one sets the id.
                    foreach (Match match in ParagraphIdRegex.Matches(paragraph))
                    {
                        if (match.Value.HasValueTrimmed())
                        {
                            var value = RtfKeysRegex.Replace(match.Value, string.Empty);
                            paragraphBody = paragraphBody.Replace(value, string.Empty).Trim();
                            paragraphid = value.Trim().Split(' ').Last();
                        }
                    }

                    // Drops the now-empty hidden-text markers, so the example body becomes "Hi \b
                    // there\b0 \par".
                    paragraphBody = paragraphBody
                        .Replace("\\v0 ", string.Empty)
                        .Replace("\\v0", string.Empty)
                        .Replace("\\v ", string.Empty)
                        .Replace("\\v", string.Empty);

                    // Only lines with visible text left after control words are removed become
                    // content paragraphs; the example yields <p data-p-id="a1">Hi
                    // <b>there</b></p>, and a line with no id gets data-p-id="".
                    if (RtfKeysRegex.Replace(paragraphBody, string.Empty).HasValueTrimmed())
                    {
                        var htmlParagraphBody = CreateHtmlParagraphBody(ParagraphBodyRegex.Matches(paragraphBody));
                        sb.AppendLine("<p data-p-id=\"{0}\">{1}</p>".InvariantCultureFormat(paragraphid ?? string.Empty, htmlParagraphBody));
                    }
                    else if (paragraph.EndsWith("\\par", StringComparison.OrdinalIgnoreCase)
                              && !paragraph.Equals(RichEditBoxAutoGeneratedNewPard))
                    {
                        // A line with no visible text that ends in \par, such as a bare "\par",
                        // becomes an empty paragraph. The exact line the RichEditBox adds after a
                        // newline is the one exception.
                        sb.AppendLine(@"<p><br /></p>");
                    }
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Get the number of paragraph keys \v and \v0 in a rtf string
        /// </summary>
        /// <param name="rtfString">rtf string</param>
        /// <returns>paragraph keys count</returns>
        public static int GetParagraphIdCount(string rtfString)
        {
            // Counts space-separated words inside each hidden run rather than the runs themselves:
            // "\v a1 \v0" counts 1, "\v a1 b2 \v0" counts 2, and null input counts 0.
            var matches = ParagraphIdRegex.Matches(rtfString ?? string.Empty)
                .OfType<Match>()
                .Where(match => match.Value.HasValueTrimmed());

            return matches.Sum(match => RtfKeysRegex.Replace(match.Value, string.Empty).Trim().Split(' ').Count());
        }

        /// <summary>
        /// Tokens are trimmed and looked up with the dictionary's default case-sensitive
        /// comparison. These maps reverse the tag replacements made in CreateRtfPar.
        /// </summary>
        private static readonly Dictionary<string, string> StyleStartKeysMap = new Dictionary<string, string>
        {
            {@"\b", @"<b>"},
            {@"\i", @"<i>"},
            {@"\ul", @"<u>"}
        };

        /// <summary>
        /// Closing tags are written as soon as their control word appears, unlike opening tags,
        /// which wait for text.
        /// </summary>
        private static readonly Dictionary<string, string> StyleEndKeysMap = new Dictionary<string, string>
        {
            {@"\b0", @"</b>"},
            {@"\i0", @"</i>"},
            {@"\ulnone", @"</u>"}
        };

        /// <summary>
        /// The lazy match finds each \v … \v0 pair separately, instead of one match running from
        /// the first \v to the last \v0.
        /// </summary>
        private static readonly Regex ParagraphIdRegex = new Regex(@"\\v(.*?)\\v0", RegexOptions.IgnoreCase);

        // This regex is used to detect RTF keys. It registers them as such:
        // \word \\ \[ \]  \{  \}  \' \\\n
        // It should work in all cases, except if the user's text contains a backslah followed by a space sign.
        // I tested cases where the text contained '\@#'¹ and it didn't catch it.
        private static readonly Regex RtfKeysRegex = new Regex(@"((?=\\)\\(?:[^\\\s]+)) ?", RegexOptions.IgnoreCase);

        /// <summary>
        /// Splits a body into control words, each with one optional trailing space as in
        /// RtfKeysRegex, and the runs of text between them. CreateHtmlParagraphBody tells the two
        /// apart by a leading single backslash.
        /// </summary>
        private static readonly Regex ParagraphBodyRegex = new Regex(@"((?=\\)\\(?:[^\\\s]+)) ?|((?:(?=[^\\]\\).|(?!\\[^\\])..)+)", RegexOptions.IgnoreCase);

        // This constant represents a new paragraph that is auto-generated after a newline on the RichEditBox control.
        private const string RichEditBoxAutoGeneratedNewPard = @"\pard\ltrpar\tx720\par";

        private static string CreateRtfPar(HtmlNode pNode, HtmlDocument rootDoc)
        {
            var sb = new StringBuilder();

            // Without an id no hidden run is written, and RtfToHtml later emits an empty data-p-id
            // for that paragraph.
            var paragraphId = pNode.GetAttributeValue("data-p-id", string.Empty);

            if (paragraphId.HasValueTrimmed())
            {
                sb.Append(@"\v {0} \v0 ".InvariantCultureFormat(paragraphId));
            }

            // Changes the caller's document: <br> elements become newline text nodes before
            // InnerHtml is read below.
            ParseBreakNodesAsNewlines(pNode, rootDoc);

            // Put a space after each html-tagged element to prevent parser from swallowing \v0 when converting to html to display
            if (pNode.InnerHtml.HasValueTrimmed())
            {
                // Only these exact lowercase, attribute-free tags are converted; any other markup
                // is written as it stands. Example: "Hi <b>there</b>" becomes "Hi \b there\b0 ".
                sb.Append(pNode.InnerHtml.Replace("<b>", @"\b ")
                    .Replace("</b>", @"\b0 ")
                    .Replace("<i>", @"\i ")
                    .Replace("</i>", @"\i0 ")
                    .Replace("<u>", @"\ul ")
                    .Replace("</u>", @"\ulnone "));
            }

            sb.Append(@"\par");
            return sb.ToString();
        }

        /// <summary>
        /// Opening tags wait on a stack and are written only when the next text token arrives,
        /// popping in reverse order of arrival. Control words in neither map are dropped.
        /// </summary>
        private static string CreateHtmlParagraphBody(MatchCollection matches)
        {
            var result = new StringBuilder();
            var stack = new Stack<string>();

            foreach (Match match in matches)
            {
                // Tokens that begin with an escaped backslash "\\" count as text, not as control
                // words.
                if (match.Value.StartsWith(@"\", StringComparison.OrdinalIgnoreCase)
                    && !match.Value.StartsWith(@"\\", StringComparison.OrdinalIgnoreCase))
                {
                    if (StyleStartKeysMap.ContainsKey(match.Value.Trim()))
                    {
                        stack.Push(StyleStartKeysMap[match.Value.Trim()]);
                    }

                    if (StyleEndKeysMap.ContainsKey(match.Value.Trim()))
                    {
                        result.Append(StyleEndKeysMap[match.Value.Trim()]);
                    }

                    continue;
                }

                while (stack.Count > 0)
                {
                    result.Append(stack.Pop());
                }

                result.Append(match.Value);
            }

            return result.ToString();
        }

        /// <summary>
        /// Searches case-insensitively and skips past each hit, so matches never overlap:
        /// "\pard\PARD" gives [0, 5]. A null source or blank value gives an empty list.
        /// </summary>
        private static List<int> AllIndexOf(string source, string value)
        {
            var indices = new List<int>();

            if (source == null || !value.HasValueTrimmed())
            {
                return indices;
            }

            int valLength = value.Length;
            int index = 0;

            while ((index = source.IndexOf(value, index, StringComparison.OrdinalIgnoreCase)) >= 0)
            {
                indices.Add(index);
                index += valLength;
            }

            return indices;
        }

        /*
         * Parses all break tags e.g. '<br>' and replaces it with newline character ('\n')
         * E.g. <p>Line<br />One<br />Two</p> results in
         *          "Line
                    One
                    Two"
        */
        private static void ParseBreakNodesAsNewlines(HtmlNode paragraphNode, HtmlDocument currentDocument)
        {
            // ToArray takes a snapshot before any replacement, because ReplaceChild changes the
            // tree being walked. Nodes without a parent are skipped, since they have nothing to be
            // swapped within.
            foreach (var breakNode in paragraphNode.Descendants("br").Trim().Where(breakNode => breakNode.ParentNode != null).ToArray())
            {
                // Swap break node w/ text node containing a newline character
                var newTextNodeWithNewline = currentDocument.CreateTextNode("\n");
                breakNode.ParentNode.ReplaceChild(newTextNodeWithNewline, breakNode);
            }
        }
    }
}    

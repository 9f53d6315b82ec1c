/*
 * Builds a text-only ParagraphInfo from a comment: its SafeParagraphId and highlighted text, the
 * given comment count, and null for every other optional field.
 */
using velneNex.Umbrella.Extensions;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;

namespace Solridex.Business.Extensions
{
    public static class CommentDataExtensions
    {
        public static ParagraphInfo ToParagraphInfo(this CommentData comment, int commentCount = 0)
        {
            return new ParagraphInfo(comment.SafeParagraphId, comment.HighlightedText, ParagraphMediaType.Text, null, null, commentCount, null, null);
        }
    }
}

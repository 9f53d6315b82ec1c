using System.Linq;
using System.Text;
using Solridex.Business.Contracts;
using velneNex.Umbrella.Extensions;

namespace Solridex.Business.Extensions
{
    public static class EditStoryErrorsDataExtensions
    {
        /// <summary>
        /// Aggregates contained error messages into one well-formatted string.
        /// </summary>
        /// <returns>An aggregated string of error messages.</returns>
        public static string GetErrorMessage(this EditStoryErrorsData source)
        {
            // The messages are joined in this fixed field order, one per line. Fields with no
            // value are skipped, and an object with no errors gives an empty string.
            return new[] { source.Terms, source.Category, source.Language, source.Title, source.Description, source.TextIds, source.Text, source.Youtube, source.Photos, source.Flag, source.Blank }
                .Where(value => value.HasValue())
                .Aggregate(new StringBuilder(), (sb, s) => sb.AppendLine(s))
                .ToString();
        }
    }
}

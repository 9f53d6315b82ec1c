/*
 * Reduces a field's rule results to a single level. It returns Success when the awaited results
 * have no entries, and otherwise the highest level found through MaxOrDefault.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Presentation.StructuredContent.Fields
{
    public static class ContentFieldBaseExtensions
    {
        public static async Task<RuleResultLevel> ValidateRules(this IContentFieldBase field, CancellationToken ct, bool forced = false)
        {
            var results = await field.ValidateRulesAndGetResults(ct, forced);
            if (results.None())
                return RuleResultLevel.Success;

            return results.Select(x => x.Level).MaxOrDefault();
        }
    }
}

/*
 * Turns rule validation of a structured content source's root into pass or fail answers. The
 * one-shot async checks return either a bool or the messages of failing results, and the
 * observables re-evaluate each time the root publishes validation results. The overloads that take
 * a dynamic property first resolve the source, by awaiting the property or by projecting its Value
 * stream, and then delegate to the source-based versions. A result passes when its highest level
 * is at or below passingLevel, which defaults to Success.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;

namespace velneNex.Umbrella.Presentation.StructuredContent
{
    public static class StructuredContentSourceExtensions
    {
        /// <summary>
        /// The forced flag and the ct token only feed ValidateRulesAndGetResults. A null result list
        /// or no levels counts as passing.
        /// </summary>
        public static async Task<bool> CheckRulesPass(this IStructuredContentSource structuredContentSource, CancellationToken ct, bool forced = false, RuleResultLevel passingLevel = RuleResultLevel.Success)
        {
            var ruleValidationResults = await structuredContentSource.ContentRoot.ValidateRulesAndGetResults(ct, forced);
            // With a null list, the ?. chain leaves maxLevel null and the check passes. Otherwise
            // Trim runs before the maximum is taken.
            var maxLevel = ruleValidationResults?.Trim().Select(x => x.Level).MaxOrDefault();
            return maxLevel == null || maxLevel <= passingLevel;
        }

        public static async Task<bool> CheckRulesPass(this Light.IDynamicProperty<IStructuredContentSource> structuredContentSourceProperty, CancellationToken ct, bool forced = false, RuleResultLevel passingLevel = RuleResultLevel.Success)
        {
            var structuredContentSource = await structuredContentSourceProperty;
            return await structuredContentSource.CheckRulesPass(ct, forced, passingLevel);
        }

        public static async Task<string[]> CheckRulesGetMessages(this IStructuredContentSource structuredContentSource, CancellationToken ct, bool forced = false, RuleResultLevel passingLevel = RuleResultLevel.Success)
        {
            var ruleValidationResults = await structuredContentSource.ContentRoot.ValidateRulesAndGetResults(ct, forced);
            // Only entries whose level is strictly above passingLevel contribute messages. Null
            // entries are skipped, and a null list yields an empty array.
            return (ruleValidationResults?.Where(x => x != null && x.Level > passingLevel).Select(x => x.Message).ToArray()) ?? new string[0];
        }

        public static IObservable<bool> ObserveRulesPassed(this IStructuredContentSource structuredContentSource, RuleResultLevel passingLevel = RuleResultLevel.Success)
        {
            return structuredContentSource?.ContentRoot?.ValidationResult
                       .Select(results =>
                       {
                           // Unlike CheckRulesPass, a null result list published by the stream
                           // counts as failing here.
                           if (results == null)
                               return false;

                           var maxLevel = results.Trim().Select(x => x.Level).MaxOrDefault();
                           return maxLevel <= passingLevel;
                       })
                   ?? Observable.Return(true);
        }

        public static IObservable<bool> ObserveRulesPassed(this Light.IDynamicProperty<IStructuredContentSource> structuredContentSourceProperty,
            RuleResultLevel passingLevel = RuleResultLevel.Success)
        {
            return structuredContentSourceProperty.Value.SelectManyDisposePrevious(s => s.ObserveRulesPassed(passingLevel));
        }
    }
}

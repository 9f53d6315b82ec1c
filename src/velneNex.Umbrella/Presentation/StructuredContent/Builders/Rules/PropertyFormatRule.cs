/*
 * Checks a string property against a caller-supplied regular expression, with PropertyRuleBase
 * handling the property, mode and scheduler. Null or empty text always passes, so the rule only
 * constrains text that is present.
 */
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;

namespace velneNex.Umbrella.Presentation.StructuredContent.Builders.Rules
{
    /// <summary>
    ///     Represents a custom rule provided by a regular expression.
    /// </summary>
    internal class PropertyFormatRule
        : PropertyRuleBase<string>
    {
        private readonly string _errorMessage;
        private readonly RuleResultLevel _invalidLevel;
        private readonly Regex _regex;

        public PropertyFormatRule(IDynamicProperty<string> property, Regex regex, string errorMessage, RuleOperationMode mode, RuleResultLevel invalidLevel, System.Reactive.Concurrency.IScheduler scheduler)
            : base(property, mode, scheduler)
        {
            _regex = regex;
            _errorMessage = errorMessage;
            _invalidLevel = invalidLevel;
        }

        protected override async Task<IRuleValidationResult> InnerValidate(string value, CancellationToken ct)
        {
            // IsMatch finds a match anywhere in the text. With pattern \d+, "a1" passes; with
            // ^\d+$, "12" passes and "a1" gets the configured level and message. "" passes under
            // either pattern.
            return string.IsNullOrEmpty(value) || _regex.IsMatch(value)
                ? new ValidationResult(RuleResultLevel.Success)
                : new ValidationResult(_invalidLevel, _errorMessage);
        }
    }
}

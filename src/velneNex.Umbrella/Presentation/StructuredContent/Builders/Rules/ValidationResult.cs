/*
 * Holds the outcome of a rule check: a result level and an optional message. NotEvaluatedResult is
 * one shared instance meaning no validation has run yet.
 */
namespace velneNex.Umbrella.Presentation.StructuredContent.Builders.Rules
{
    internal class ValidationResult : IRuleValidationResult
    {
        internal static readonly IRuleValidationResult NotEvaluatedResult = new ValidationResult(RuleResultLevel.NotEvaluated, null);

        internal ValidationResult(RuleResultLevel level, string message = null)
        {
            Message = message;
            Level = level;
        }

        public RuleResultLevel Level { get; private set; }
        public string Message { get; private set; }
    }
}

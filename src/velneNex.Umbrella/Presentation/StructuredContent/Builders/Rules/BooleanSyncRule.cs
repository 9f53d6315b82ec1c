/*
 * Turns a caller-supplied synchronous predicate into a property rule. The property, operation mode
 * and scheduler are handed to PropertyRuleBase. This class only supplies InnerValidate, which
 * turns the predicate's true or false into a result.
 */
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;

namespace velneNex.Umbrella.Presentation.StructuredContent.Builders.Rules
{
    ///<summary>
    ///		Represents a custom rule provided by a synchonous-based predicate.
    ///</summary>
    ///<typeparam name="T">The type of the property to validate.</typeparam>
    internal class BooleanSyncRule<T>
        : PropertyRuleBase<T>
    {
        private readonly string _errorMessage;
        private readonly RuleResultLevel _invalidLevel;
        private readonly System.Func<T, bool> _validation;

        public BooleanSyncRule(IDynamicProperty<T> property, System.Func<T, bool> validation, string errorMessage,
                               RuleOperationMode mode, RuleResultLevel invalidLevel, System.Reactive.Concurrency.IScheduler scheduler)
            : base(property, mode, scheduler)
        {
            _validation = validation;
            _errorMessage = errorMessage;
            _invalidLevel = invalidLevel;
        }

        /// <summary>
        /// The predicate runs on the calling thread before the returned task completes. Because the
        /// method is async, an exception thrown by the predicate ends up in the returned task
        /// rather than being thrown directly.
        /// </summary>
        protected override async Task<IRuleValidationResult> InnerValidate(T value, CancellationToken ct)
        {
            // True gives a plain Success result. False gives a result at the level chosen at
            // construction, carrying the configured message.
            return _validation(value)
                ? new ValidationResult(RuleResultLevel.Success)
                : new ValidationResult(_invalidLevel, _errorMessage);
        }
    }
}

/*
 * Wraps an async yes/no predicate on one dynamic property as a rule. The base class decides when
 * the check runs, and this class turns true into Success and false into the configured level and
 * message.
 */
using System;
using System.Reactive.Concurrency;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Presentation.Light;

namespace velneNex.Umbrella.Presentation.StructuredContent.Builders.Rules
{
    internal class BooleanAsyncRule<T> : PropertyRuleBase<T>
    {
        private readonly Func<T, CancellationToken, Task<bool>> _validation;

        private readonly string _errorMessage;
        private readonly RuleResultLevel _invalidLevel;

        public BooleanAsyncRule(IDynamicProperty<T> property, Func<T, CancellationToken, Task<bool>> validation,
            string errorMessage, RuleOperationMode mode, RuleResultLevel invalidLevel, IScheduler scheduler)
            : base(property, mode, scheduler)
        {
            _validation = validation;
            _errorMessage = errorMessage;
            _invalidLevel = invalidLevel;
        }

        protected override async Task<IRuleValidationResult> InnerValidate(T value, CancellationToken ct)
        {
            // The token is passed on, so a long-running predicate can stop early when the check is
            // cancelled.
            var isValid = await _validation(value, ct);

            return isValid
                ? new ValidationResult(RuleResultLevel.Success)
                : new ValidationResult(_invalidLevel, _errorMessage);
        }
    }
}

/*
 * Runs one async yes/no check over two dynamic properties, so a change to either of them reruns
 * it. Property1 goes to the base class, and property2 is subscribed here to its own handler. Each
 * path pairs the changed value with the current value of the other property, then calls the same
 * predicate.
 */
using System;
using System.Reactive.Concurrency;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Presentation.Light;

namespace velneNex.Umbrella.Presentation.StructuredContent.Builders.Rules
{
    internal class BooleanAsyncRule<T1, T2> : PropertyRuleBase<T1>
    {
        private readonly IDynamicProperty<T1> _property1;
        private readonly IDynamicProperty<T2> _property2;

        private readonly Func<T1, T2, CancellationToken, Task<bool>> _validation;

        private readonly string _errorMessage;
        private readonly RuleResultLevel _invalidLevel;

        private readonly IDisposable _subscriptionToProperty2;

        public BooleanAsyncRule(IDynamicProperty<T1> property1, IDynamicProperty<T2> property2, Func<T1, T2, CancellationToken, Task<bool>> validation,
            string errorMessage, RuleOperationMode mode, RuleResultLevel invalidLevel, IScheduler scheduler)
            : base(property1, mode, scheduler)
        {
            _property1 = property1;
            _property2 = property2;
            _validation = validation;
            _errorMessage = errorMessage;
            _invalidLevel = invalidLevel;

            // The handler is subscribed with the same mode as the base, so property2 triggers
            // checks under the same mode as property1.
            _subscriptionToProperty2 = SubscribeToProperty(property2, mode, InnerValidate2);
        }

        protected override async Task<IRuleValidationResult> InnerValidate(T1 value, CancellationToken ct)
        {
            var value1 = value;
            var value2 = await _property2.GetValue().FirstAsync(ct);
            // A true result maps to Success with no message. A false result yields _errorMessage
            // at _invalidLevel. An exception thrown by the predicate is not caught here.
            var isValid = await _validation(value1, value2, ct);

            return isValid
                ? new ValidationResult(RuleResultLevel.Success)
                : new ValidationResult(_invalidLevel, _errorMessage);
        }

        private async Task<IRuleValidationResult> InnerValidate2(T2 value, CancellationToken ct)
        {
            // Property1 is read fresh with ct rather than cached, so the pair always holds the
            // latest value of each.
            var value1 = await _property1.GetValue().FirstAsync(ct);
            var value2 = value;
            var isValid = await _validation(value1, value2, ct);

            return isValid
                ? new ValidationResult(RuleResultLevel.Success)
                : new ValidationResult(_invalidLevel, _errorMessage);
        }

        public override void Dispose()
        {
            // Property2's subscription is released first, then the base cleans up the rest.
            _subscriptionToProperty2.Dispose();

            base.Dispose();
        }
    }
}

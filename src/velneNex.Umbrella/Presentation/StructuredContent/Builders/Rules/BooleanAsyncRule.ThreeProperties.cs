/*
 * Runs one async yes/no check over three dynamic properties, so that a change to any one of them
 * reruns the same check. The base class is given property1. The constructor subscribes property2
 * and property3 to their own handlers. Each handler takes the changed value as given and awaits
 * the current value of the other two properties. It then hands all three values and the token to
 * the predicate, and maps the result to Success or to the configured level and message.
 */
using System;
using System.Reactive.Concurrency;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Presentation.Light;

namespace velneNex.Umbrella.Presentation.StructuredContent.Builders.Rules
{
    internal class BooleanAsyncRule<T1, T2, T3> : PropertyRuleBase<T1>
    {
        private readonly IDynamicProperty<T1> _property1;
        private readonly IDynamicProperty<T2> _property2;
        private readonly IDynamicProperty<T3> _property3;

        private readonly Func<T1, T2, T3, CancellationToken, Task<bool>> _validation;

        private readonly string _errorMessage;
        private readonly RuleResultLevel _invalidLevel;

        private readonly IDisposable _subscriptionToProperty2;
        private readonly IDisposable _subscriptionToProperty3;

        public BooleanAsyncRule(IDynamicProperty<T1> property1, IDynamicProperty<T2> property2, IDynamicProperty<T3> property3, Func<T1, T2, T3, CancellationToken, Task<bool>> validation,
            string errorMessage, RuleOperationMode mode, RuleResultLevel invalidLevel, IScheduler scheduler)
            : base(property1, mode, scheduler)
        {
            _property1 = property1;
            _property2 = property2;
            _property3 = property3;
            _validation = validation;
            _errorMessage = errorMessage;
            _invalidLevel = invalidLevel;

            // These subscriptions reuse the mode passed to the base, so property2 and property3
            // trigger checks under the same mode as property1.
            _subscriptionToProperty2 = SubscribeToProperty(property2, mode, InnerValidate2);
            _subscriptionToProperty3 = SubscribeToProperty(property3, mode, InnerValidate3);
        }

        protected override async Task<IRuleValidationResult> InnerValidate(T1 value, CancellationToken ct)
        {
            var value1 = value;
            // The other values are read one after another, each with ct, so a cancellation can end
            // the check before the predicate runs.
            var value2 = await _property2.GetValue().FirstAsync(ct);
            var value3 = await _property3.GetValue().FirstAsync(ct);
            var isValid = await _validation(value1, value2, value3, ct);

            return isValid
                ? new ValidationResult(RuleResultLevel.Success)
                : new ValidationResult(_invalidLevel, _errorMessage);
        }

        private async Task<IRuleValidationResult> InnerValidate2(T2 value, CancellationToken ct)
        {
            // Mirrors InnerValidate with property2 as the trigger, so the predicate gets the
            // newest value of all three whichever one changed.
            var value1 = await _property1.GetValue().FirstAsync(ct);
            var value2 = value;
            var value3 = await _property3.GetValue().FirstAsync(ct);
            var isValid = await _validation(value1, value2, value3, ct);

            return isValid
                ? new ValidationResult(RuleResultLevel.Success)
                : new ValidationResult(_invalidLevel, _errorMessage);
        }

        private async Task<IRuleValidationResult> InnerValidate3(T3 value, CancellationToken ct)
        {
            var value1 = await _property1.GetValue().FirstAsync(ct);
            var value2 = await _property2.GetValue().FirstAsync(ct);
            var value3 = value;
            var isValid = await _validation(value1, value2, value3, ct);

            return isValid
                ? new ValidationResult(RuleResultLevel.Success)
                : new ValidationResult(_invalidLevel, _errorMessage);
        }

        public override void Dispose()
        {
            // The extra subscriptions are released before base.Dispose, so changes to property2 or
            // property3 stop starting checks.
            _subscriptionToProperty2.Dispose();
            _subscriptionToProperty3.Dispose();

            base.Dispose();
        }
    }
}

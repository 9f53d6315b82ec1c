/*
 * Checks that a dynamic property holds a value: a string must reach a minimum length after
 * trimming, and any other value must be non-null. Results go out through a one-value replay
 * subject that starts as NotEvaluated. Depending on the mode, a property change is validated at
 * once, validated after a 250 ms quiet period, or only resets an earlier result to NotEvaluated.
 * Validate returns a stored evaluated result unless forced; otherwise it reads the current value,
 * validates it and publishes the outcome.
 */
using System;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Observables;
using velneNex.Umbrella.Presentation.Light;

namespace velneNex.Umbrella.Presentation.StructuredContent.Builders.Rules
{
    /// <summary>
    /// Specific rule used to validate an IDynamicProperty
    /// </summary>
    /// <remarks>
    /// The IDynamicProperty must be 'untyped'. 
    /// </remarks>
    internal class PropertyRequiredRule : IRule, IDisposable
    {
        private readonly IDynamicProperty _property;
        private readonly ushort _minLength;
        private readonly string _errorMessage;
        private readonly RuleResultLevel _invalidLevel;
        private readonly IScheduler _scheduler;
        private readonly ReplayOneSubject<IRuleValidationResult> _resultSubject;

        private readonly IDisposable _subscription;


        public PropertyRequiredRule(IDynamicProperty property, ushort minLength, RuleOperationMode mode, string errorMessage, RuleResultLevel invalidLevel, IScheduler scheduler)
        {
            _property = property;
            _minLength = minLength;
            _errorMessage = errorMessage;
            _invalidLevel = invalidLevel;
            _scheduler = scheduler;

            _resultSubject = new ReplayOneSubject<IRuleValidationResult>(scheduler);

            // The subject is seeded with NotEvaluated before the subscription starts, so a first
            // non-forced Validate finds no evaluated result and computes one.
            InvalidateResult();

            _subscription = SubscribeToProperty(_property, mode, this.InnerValidate);
        }

        private IDisposable SubscribeToProperty(IDynamicProperty property, RuleOperationMode mode, Func<object, IRuleValidationResult> callback)
        {
            switch (mode)
            {
                case RuleOperationMode.Automatic:
                    // Each property value is validated as it arrives. An error in the pipeline is
                    // logged under the property name and ends the subscription.
                    return property.Value
                        .Select(x => x.Value)
                        .Select(callback)
                        .Subscribe(_resultSubject.OnNext, ex => this.Log().Error(property.Name, ex));
                // Only a value that stands for 250 ms with no newer one is validated, so
                // intermediate edits are dropped.
                case RuleOperationMode.Throttled:
                    return property.Value
                            .Throttle(TimeSpan.FromMilliseconds(250), _scheduler) // HACK!!!!
                        .Select(x => x.Value)
                        .Select(callback)
                            .Subscribe(_resultSubject.OnNext, ex => this.Log().Error(property.Name, ex));
                // A change never validates here. After a 100 ms pause, each change reads the
                // current result once and, if that result is evaluated, replaces it with
                // NotEvaluated so the next Validate recomputes it.
                case RuleOperationMode.Manual:
                    return property.Value
                        .Throttle(TimeSpan.FromMilliseconds(100), _scheduler) // HACK!!!!
                        .SelectManyDisposePrevious(x => _resultSubject.Take(1))
                        .Where(r => r != null && r.Level != RuleResultLevel.NotEvaluated)
                        .Subscribe(r => _resultSubject.OnNext(ValidationResult.NotEvaluatedResult), ex => this.Log().Error(property.Name, ex));
                // Other modes publish nothing beyond the initial NotEvaluated.
                default:
                    return Disposable.Empty;
            }
        }

        public IObservable<IRuleValidationResult> ObserveResult()
        {
            return _resultSubject;
        }

        public async Task<IRuleValidationResult> Validate(CancellationToken ct, bool forced = false)
        {
            // If no forced call, wait until the IDynamicPropery has a first value
            if (!forced)
            {
                // Takes the result the subject currently holds.
                var result = await _resultSubject.FirstAsync(ct);

                // If Result non null and status different that NotEvaluated, then return it directly.
                if (result != null && result.Level != RuleResultLevel.NotEvaluated)
                    return result;
            }

            // Otherwise, say that this is the first validation of the rule
            var value = await _property.Value.Select(x => x.Value).FirstAsync(ct);

            // Do the first validation
            var r = InnerValidate(value);
            // Publishing the result lets later non-forced Validate calls and ObserveResult
            // subscribers see it.
            _resultSubject.OnNext(r);
            return r;
        }

        private IRuleValidationResult InnerValidate(object value)
        {
            bool isValid;

            var asString = value as string;
            // With minLength 3, "  ab " trims to "ab", which has length 2, so it is invalid. With
            // minLength 0, every string is valid, including an empty one.
            if (asString != null)
            {
                // Validate the string value.

                // If at least minLength -> valid
                isValid = asString.Trim().Length >= _minLength;
            }
            else
            {
                // Validate the simple value.   
                
                // If not null -> valid
                isValid = value != null;
            }

            // A failure carries the configured level and message; a success carries no message.
            return !isValid
                ? new ValidationResult(_invalidLevel, _errorMessage)
                : new ValidationResult(RuleResultLevel.Success, null);
        }

        public void InvalidateResult()
        {
            // Invalidate the property value which must be revalidated.
            _resultSubject.OnNext(ValidationResult.NotEvaluatedResult);
        }

        public void Dispose()
        {
            // The property subscription stops before the subject it publishes into is disposed.
            if (_subscription != null)
                _subscription.Dispose();

            _resultSubject.Dispose();
        }
    }
}

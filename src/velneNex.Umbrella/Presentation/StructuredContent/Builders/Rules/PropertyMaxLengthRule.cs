/*
 * Checks that a property's text, after trimming, is no longer than a maximum length. The latest
 * result is kept in one subject shared by the mode subscription, Validate and InvalidateResult.
 * Construction seeds that subject with the not-evaluated result and then subscribes according to
 * the mode. Automatic and Throttled re-validate as the value changes. Manual only resets an
 * evaluated result after a change and leaves computing to Validate. Validate reuses a stored
 * evaluated result unless forced, otherwise it reads the current value, checks it and publishes
 * the outcome.
 */
using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Observables;
using velneNex.Umbrella.Presentation.Light;

namespace velneNex.Umbrella.Presentation.StructuredContent.Builders.Rules
{
    ///<summary>
    ///		Represents a custom rule provided by a maximum length.
    ///</summary>
    internal class PropertyMaxLengthRule
        : IRule, IDisposable
    {
        private readonly IDynamicProperty _property;
        private readonly ushort _maxLength;
        private readonly string _errorMessage;
        private readonly RuleResultLevel _invalidLevel;
        private readonly IScheduler _scheduler;
        private readonly ReplayOneSubject<IRuleValidationResult> _resultSubject;
        private readonly IDisposable _subscription;

        public PropertyMaxLengthRule(IDynamicProperty property, ushort maxLength, RuleOperationMode mode,
                                     string errorMessage, RuleResultLevel invalidLevel, IScheduler scheduler)
        {
            _property = property;
            _maxLength = maxLength;
            _errorMessage = errorMessage;
            _invalidLevel = invalidLevel;
            _scheduler = scheduler;
            _resultSubject = new ReplayOneSubject<IRuleValidationResult>(scheduler);

            // Seeded before subscribing, so observers and Validate start from the not-evaluated
            // result rather than from nothing.
            InvalidateResult();
            _subscription = SubscribeToProperty(_property, mode, InnerValidate);
        }

        /// <summary>
        /// The callback is InnerValidate; each item of property.Value is unwrapped through its
        /// Value member before checking.
        /// </summary>
        private IDisposable SubscribeToProperty(IDynamicProperty property, RuleOperationMode mode, Func<object, IRuleValidationResult> callback)
        {
            switch (mode)
            {
                // Every value is checked at once, synchronously, and its result is published.
                case RuleOperationMode.Automatic:
                    return property.Value
                        .Select(x => x.Value)
                        .Select(callback)
                        .Subscribe(r => _resultSubject.OnNext(r), ex => this.Log().Error(property.Name, ex));
                // Only the last value of a burst is checked. Typing "a", "ab", "abc" within 250 ms
                // yields one check, of "abc".
                case RuleOperationMode.Throttled:
                    return property.Value
                        .Throttle(TimeSpan.FromMilliseconds(250), _scheduler)
                        .Select(x => x.Value)
                        .Select(callback)
                        .Subscribe(r => _resultSubject.OnNext(r), ex => this.Log().Error(property.Name, ex));
                // Nothing is checked here. 100 ms after a change, the current result is read once
                // and, unless it is null or Unknown, replaced by not evaluated so the next
                // Validate recomputes.
                case RuleOperationMode.Manual:
                    return property.Value
                        .Throttle(TimeSpan.FromMilliseconds(100), _scheduler)
                        .SelectManyDisposePrevious(_ => _resultSubject.Take(1))
                        .Where(r => r != null && r.Level != RuleResultLevel.Unknown)
                        .Subscribe(r => _resultSubject.OnNext(ValidationResult.NotEvaluatedResult)
                        , ex => this.Log().Error(property.Name, ex));
                // Any other mode subscribes to nothing; the result then changes only through
                // Validate or InvalidateResult.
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
            if (!forced)
            {
                // A stored result that is non-null and not Unknown is returned as is; otherwise
                // the method falls through to a fresh check.
                var currentResult = await _resultSubject.FirstAsync(ct);
                if (currentResult != null && currentResult.Level != RuleResultLevel.Unknown)
                {
                    return currentResult;
                }
            }

            // Awaits the first item property.Value yields to this subscription and unwraps its
            // Value.
            var value = await _property.Value.Select(x => x.Value).FirstAsync(ct);
            var result = InnerValidate(value);
            // Publishing lets ObserveResult subscribers and later unforced Validate calls see this
            // result.
            _resultSubject.OnNext(result);

            return result;
        }

        private IRuleValidationResult InnerValidate(object value)
        {
            // Non-string values become null through the cast and pass. With a maximum of 5, "
            // abcde  " trims to 5 characters and passes, while "abcdef" fails at the configured
            // level. A maximum of 0 lets only empty or whitespace-only text pass.
            var v = value as string;
            return v == null || v.Trim().Length <= _maxLength
                ? new ValidationResult(RuleResultLevel.Success)
                : new ValidationResult(_invalidLevel, _errorMessage);
        }

        public void InvalidateResult()
        {
            _resultSubject.OnNext(ValidationResult.NotEvaluatedResult);
        }

        /// <summary>
        /// The subscription is ended before the subject is disposed, so the subscription cannot
        /// push into a disposed subject.
        /// </summary>
        public void Dispose()
        {
            if (_subscription != null)
            {
                _subscription.Dispose();
            }

            _resultSubject.Dispose();
        }
    }
}

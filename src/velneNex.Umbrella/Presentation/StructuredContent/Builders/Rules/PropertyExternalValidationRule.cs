/*
 * Exposes validation results that are pushed from outside through a subject supplied by the
 * caller, instead of computing them itself. ObserveResult hands that subject out, Validate awaits
 * a result from it, and InvalidateResult pushes the not-evaluated result into it. When
 * autoResetOnChanged is set, construction first marks the result as not evaluated. After that,
 * each settled change of the property value resets an evaluated result back to not evaluated, so a
 * result never outlives the value it was given for.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using System.Reactive.Threading.Tasks;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;

namespace velneNex.Umbrella.Presentation.StructuredContent.Builders.Rules
{
    internal class PropertyExternalValidationRule
        : IRule, IDisposable
    {
        private readonly ISubject<IRuleValidationResult, IRuleValidationResult> _validationSubject;
        private readonly System.Reactive.Concurrency.IScheduler _scheduler;
        private readonly IDisposable _subscription;

        internal PropertyExternalValidationRule(IDynamicProperty property, ISubject<IRuleValidationResult, IRuleValidationResult> validationSubject, bool autoResetOnChanged, System.Reactive.Concurrency.IScheduler scheduler = null)
        {
            _validationSubject = validationSubject;
            _scheduler = scheduler ?? Schedulers.Default;
            _subscription = InitAutoReset(property, autoResetOnChanged);
        }

        public IObservable<IRuleValidationResult> ObserveResult()
        {
            return _validationSubject;
        }

        /// <summary>
        /// FirstAsync takes the first result the subject yields to this new subscription. Whether
        /// that is a stored result or the next push depends on the subject the caller supplied.
        /// </summary>
        public async Task<IRuleValidationResult> Validate(CancellationToken ct, bool forced = false)
        {
            return await _validationSubject.FirstAsync(ct);
        }

        public void InvalidateResult()
        {
            _validationSubject.OnNext(ValidationResult.NotEvaluatedResult);
        }

        private IDisposable InitAutoReset(IDynamicProperty property, bool autoResetOnChanged)
        {
            if (!autoResetOnChanged)
            {
                return Disposable.Empty;
            }

            // Runs before the subscription exists, so the subject starts out not evaluated.
            InvalidateResult();

            // A value change counts only after 100 ms with no further change. The current result
            // is then read once. A null result, or one already at Unknown, is left alone; any
            // other result is replaced by the not-evaluated result.
            return property.Value
                .Throttle(TimeSpan.FromMilliseconds(100), _scheduler)
                .SelectManyDisposePrevious(_ => _validationSubject.Take(1))
                .Where(r => r != null && r.Level != RuleResultLevel.Unknown)
                .Subscribe(r => _validationSubject.OnNext(ValidationResult.NotEvaluatedResult)
                , ex => this.Log().Error(property.Name, ex));
        }

        /// <summary>
        /// Only the subscription is ended; the subject, which came from the caller, is left open.
        /// </summary>
        public void Dispose()
        {
            if (_subscription != null)
            {
                _subscription.Dispose();
            }
        }
    }
}

using System;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Observables;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Presentation.StructuredContent.Builders.Rules
{
    /// <summary>
    /// Base for typed rules: subclasses supply an asynchronous check, and this class handles timing
    /// modes and caching of the latest result.
    /// </summary>
    internal abstract class PropertyRuleBase<T> : IRule, IDisposable
    {
        private readonly IDynamicProperty<T> _property;
        private readonly IScheduler _scheduler;
        private readonly ReplayOneSubject<IRuleValidationResult> _resultSubject;

        private readonly IDisposable _subscription;

        protected PropertyRuleBase(IDynamicProperty<T> property, RuleOperationMode mode, IScheduler scheduler)
        {
            _property = property;
            _scheduler = scheduler;

            // Results are replayed on Scheduler.Immediate, so subscribers get them synchronously
            // on the publishing thread.
            _resultSubject = new ReplayOneSubject<IRuleValidationResult>(Scheduler.Immediate);

            InvalidateResult();

            _subscription = SubscribeToProperty(_property, mode, this.InnerValidate);
        }

        protected IDisposable SubscribeToProperty<TProperty>(IDynamicProperty<TProperty> property, RuleOperationMode mode, Func<TProperty, CancellationToken, Task<IRuleValidationResult>> callback)
        {
            switch (mode)
            {
                case RuleOperationMode.Automatic:
                    // A new value disposes the check still running for the previous one, so a
                    // stale result cannot overwrite a newer one.
                    return property.Value
                        .SelectManyDisposePrevious(callback) // We need to add ReSharper to escape a bug when calling Subscribe with a method directly.
                        .Subscribe(r  => _resultSubject.OnNext(r), ex => this.Log().Error(property.Name, ex));
                case RuleOperationMode.Throttled:
                    return property.Value
                            .Throttle(TimeSpan.FromMilliseconds(250), _scheduler) // HACK!!!!
                        .SelectManyDisposePrevious(callback) // We need to add ReSharper to escape a bug when calling Subscribe with a method directly.
                        .Subscribe(r => _resultSubject.OnNext(r), ex => this.Log().Error(property.Name, ex));
                case RuleOperationMode.Manual:

                    // As in the untyped rule, changes only reset a known result to NotEvaluated
                    // after 100 ms; checks run only through Validate.
                    return property.Value
                            .Throttle(TimeSpan.FromMilliseconds(100), _scheduler) // HACK!!!!
                        .SelectManyDisposePrevious(x => _resultSubject.Take(1)) // We need to add ReSharper to escape a bug when calling Subscribe with a method directly.
                        .Where(r => r != null && r.Level != RuleResultLevel.NotEvaluated)
                        .Subscribe(r => _resultSubject.OnNext(ValidationResult.NotEvaluatedResult), ex => this.Log().Error(property.Name, ex));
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
                // An unforced call reuses any stored result except NotEvaluated.
                var result = await _resultSubject.FirstAsync(ct);

                // If Result non null and status different that NotEvaluated, then return it directly.
                if (result != null && result.Level != RuleResultLevel.NotEvaluated)
                    return result;
            }

            // Otherwise, say that this is the first validation of the rule
            var value = await _property;

            // Do the first validation
            var r = await this.InnerValidate(value, ct);
            _resultSubject.OnNext(r);
            return r;
        }

        /// <summary>
        /// Implementations should honour ct; the returned result is published as the current one.
        /// </summary>
        protected abstract Task<IRuleValidationResult> InnerValidate(T value, CancellationToken ct);

        public void InvalidateResult()
        {
            // Invalidate the property value which must be revalidated.
            _resultSubject.OnNext(ValidationResult.NotEvaluatedResult);
        }

        /// <summary>
        /// Virtual so subclasses can free their own resources; overrides should call this to stop
        /// the subscription and subject.
        /// </summary>
        public virtual void Dispose()
        {
            if (_subscription != null)
                _subscription.Dispose();

            _resultSubject.Dispose();
        }
    }
}

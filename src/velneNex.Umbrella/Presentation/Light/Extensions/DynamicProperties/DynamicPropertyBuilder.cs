/*
 * Wires one dynamic property of a view model to a value source: either a subject-based
 * subscription or a task that yields one message. Build registers the property on the owner and
 * reads the behavior flags to choose when the source is subscribed. With SubscribeOnViewLoaded it
 * subscribes on each view load, or only the first load when KeepAlive is set. With
 * SubscribeOnGetValue it waits until the property's value is first requested. Otherwise it
 * subscribes at once. Every subscription is added to the owner's subscriptions, and start/stop
 * trace events bracket the work when tracing is enabled.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Diagnostics.Eventing;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using System.Reactive.Subjects;
using System.Reactive.Disposables;
using System.Reactive;
using System.Reactive.Concurrency;

namespace velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties
{
    internal class DynamicPropertyBuilder : IDynamicPropertyBuilder
    {
        public static class TraceProvider
        {
            public static readonly Guid Id = Guid.Parse("{6CA8C292-2D87-4AD0-BE5E-4ABC8B41ED30}");
            /// <summary>
            /// These event ids come in start/stop pairs; WriteTrace takes one pair per traced
            /// activity.
            /// </summary>
            public const int DynamicProperty_Declare = 1;
            public const int DynamicProperty_SubscribeStart = 2;
            public const int DynamicProperty_SubscribeStop = 3;
            public const int DynamicProperty_GetTaskValueStart = 4;
            public const int DynamicProperty_GetTaskValueStop = 5;
        }

        /// <summary>
        /// The trace provider is static, so all builder instances share it.
        /// </summary>
        static readonly IEventProvider _trace = Tracing.Get(TraceProvider.Id);

        public DynamicPropertyBuilder(IDynamicPropertiesViewModelBuilder parent)
        {
            this._parentBuilder = parent;
            // Start from the configured default behavior; callers may replace the flags before
            // Build runs.
            PropertyBehavior = DynamicPropertiesConfiguration.DefaultDynamicPropertyBehavior;
        }

        private IDynamicPropertiesViewModelBuilder _parentBuilder;
        private IDynamicProperty _registration;

        #region IPropertyBuilder
        public Func<ISubject<PropertyChangedMessage>, IDisposable> SubjectBuilder
        {
            get;
            set;
        }

        public Func<CancellationToken, Task<PropertyChangedMessage>> TaskBuilder
        {
            get;
            set;
        }

        public string PropertyName
        {
            get;
            set;
        }

        public DynamicPropertyBehavior PropertyBehavior
        {
            get;
            set;
        }
        #endregion

        #region Build
        public async Task Build(CancellationToken ct)
        {
            // A property uses exactly one kind of source, so setting both builders is rejected
            // before anything is registered.
            if (this.TaskBuilder != null
                && this.SubjectBuilder != null)
            {
                throw new InvalidOperationException("Cannot set both TaskBuiler and SubjectBuilder");
            }

            var owner = _parentBuilder.ParentBuilder.Owner;
            // Registration must come first, because SubscribeToSource, GetTaskValue and WriteTrace
            // all read _registration.
            this._registration = ((IViewModelExtensionSource)owner).DynamicProperties.Register(this.PropertyName);

            // The loaded flag is checked first; if the get-value flag is also set, Build throws
            // instead of choosing one of them.
            if (IsSubscribeOnLoaded())
            {
                if (IsSubscribeOnGetValue())
                {
                    throw new InvalidOperationException("SubscribeOnLoaded and IsSubscribeOnGet are mutually exclusive");
                }
                // SerialDisposable disposes the previous subscription whenever a new one is
                // assigned, so a resubscription replaces the old one instead of stacking on it.
                var propertySubscription = new SerialDisposable();
                propertySubscription.DisposeWith(owner.Subscriptions);

                // The delegate is declared as null first so the lambda can call itself to
                // resubscribe.
                Action subscribe = null;
                subscribe = () =>
                    {
                        //Cannot be Opportunistic in order to correctly lost subscription if the view is unloaded
                        propertySubscription.Disposable = owner.View.ToObservableWithCurrentSynchronizationContext().SelectMany(view =>
                                                        GetViewLoaded(owner).SelectMany(l => SubscribeToSource(owner)))
                                                        .Subscribe(
                                                        a =>
                                                        {
                                                            // This runs for each Unit the source emits; the task
                                                            // path emits one Unit after its value is published.
                                                            // When ReSubscribeOnCompleted is set, the whole
                                                            // chain is rebuilt and the serial disposable drops
                                                            // the current one.
                                                            if (this.IsResubscribeOnCompleted())
                                                            {
                                                                if (this.Log().IsDebugEnabled)
                                                                {
                                                                    this.Log().DebugFormat("Subscription completed on {0} for {1}, resubscribing.", PropertyName, owner.GetType());
                                                                }
                                                                subscribe();
                                                            }
                                                            else
                                                            {
                                                                if (this.Log().IsDebugEnabled)
                                                                {
                                                                    this.Log().DebugFormat("Subscription completed on {0} for {1}.", PropertyName, owner.GetType());                                                                
                                                                }
                                                            }
                                                        },
                                                        e =>
                                                        {
                                                            // An error ends this Rx subscription; it is logged
                                                            // together with the property name and the owner
                                                            // type.
                                                            this.Log().Error("Subscription failed on {0} for {1}, resubscribing.".InvariantCultureFormat(PropertyName, owner.GetType()), e);
                                                        });
                    };
                subscribe();


            }
            else if (IsSubscribeOnGetValue())
            {
                if (IsSubscribeOnLoaded())
                {
                    throw new InvalidOperationException("SubscribeOnLoaded and IsSubscribeOnGet are mutually exclusive");
                }
                var propertySubscription = new SerialDisposable();
                propertySubscription.DisposeWith(owner.Subscriptions);

                // Defer delays creating the chain until it is subscribed. The source is then
                // subscribed once, after the registration's get-value initialization task
                // completes.
                propertySubscription.Disposable = Observable.Defer(() => ((_IDynamicProperty)this._registration).GetInitializedOnGetValue().ToObservableWithCurrentSynchronizationContext().SelectMany(a => this.SubscribeToSource(owner)))
                                                .Subscribe(
                                                a =>
                                                {
                                                    if (this.Log().IsDebugEnabled)
                                                    {
                                                        this.Log().DebugFormat("Subscription completed on {0} for {1}.", PropertyName, owner.GetType());
                                                    }
                                                },
                                                e =>
                                                {
                                                    this.Log().Error("Subscription failed on {0} for {1}, resubscribing.".InvariantCultureFormat(PropertyName, owner.GetType()), e);
                                                });
            }
            else
            {
                // Without either timing flag the source is subscribed right away, and Build awaits
                // it.
                await Subscribe(ct);
            }
        }
        #endregion

        #region Subscription (for both InitializeOnLoaded and InitializeOnGetValue)
        /// <summary>
        /// Returns a stream that never completes on its own, so the source stays live until the
        /// stream is disposed or, for the subject path, the view unloads.
        /// </summary>
        IObservable<Unit> SubscribeToSource(ViewModelBase owner)
        {
            
            if (this.Log().IsDebugEnabled)
            {
                this.Log().DebugFormat("Subscribe to dynamic property {0} for {1}", PropertyName, owner.GetType());
            }

            if (this.SubjectBuilder != null)
            {
                // The builder receives the registration's subject and returns the disposable that
                // ends its feed.
                var subscription = this.SubjectBuilder(_registration.Value);
                
                // Never keeps the stream open. Finally releases the subject subscription when the
                // stream ends through unload or when it is disposed.
                return GetKeepAliveObservable(owner)(Observable.Never<Unit>()).Finally(() =>
                {
                    if (this.Log().IsDebugEnabled)
                    {
                        this.Log().DebugFormat("Disposing {0} for {1}", PropertyName, owner.GetType());
                    }
                    subscription.Dispose();
                });
            }
            
            // FromAsync cancels the token it passes to GetTaskValue if the subscription is
            // disposed before the task finishes. After the task emits one Unit, Never keeps the
            // stream open.
            return Observable.Concat(
                        Observable.FromAsync(GetTaskValue),
                        Observable.Never<Unit>()
                    );
            
        }

        Func<IObservable<Unit>, IObservable<Unit>> GetKeepAliveObservable(ViewModelBase owner)
        {
            // With KeepAlive the stream is returned unchanged, so unload never ends it.
            Func<IObservable<Unit>, IObservable<Unit>> result = (s) => s;

            if (this.IsKeepAlive() == false)
            {
                result = (o) => o.TakeUntil(GetViewUnloaded(owner));
            }
            return result;
        }

        IScheduler SubscriptionScheduler
        {
            get
            {
                // A scheduler set on the parent builder wins; otherwise the owner's thread-pool
                // scheduler is used.
                return this._parentBuilder.PropertyBuilderScheduler ?? _parentBuilder.ParentBuilder.Owner.ThreadPoolScheduler;
            }
        }

        IObservable<Unit> GetViewUnloaded(ViewModelBase owner)
        {
            // A named owner listens for the unload of its named element instead of the whole view.
            if (owner.Name.HasValue())
            {
                return owner.View.ToObservableWithCurrentSynchronizationContext().SelectMany(view => view.GetUnLoadedForElementName(owner.Name).ObserveOn(SubscriptionScheduler));
            }
            else
            {
                return owner.View.ToObservableWithCurrentSynchronizationContext().SelectMany(view => view.Unloaded.ObserveOn(SubscriptionScheduler));
            }
        }

        IObservable<Unit> GetViewLoaded(ViewModelBase owner)
        {
            IObservable<Unit> result;
            if (_parentBuilder.ViewLoadedProvider != null)
            {
                // The custom provider gets the owner's name, or the parent builder's name when the
                // owner has none.
                result = _parentBuilder.ViewLoadedProvider(owner.Name.HasValue() ? owner.Name : _parentBuilder.ParentBuilder.Name);
            }
            else if (owner.Name.HasValue())
            {
                result = owner.View.ToObservableWithCurrentSynchronizationContext().SelectMany(view => view.GetLoadedForElementName(owner.Name));
            }
            else
            {
                result = owner.View.ToObservableWithCurrentSynchronizationContext().SelectMany(view => view.Loaded);
            }

            if (this.IsKeepAlive())
            {
                // With KeepAlive only the first load counts, so the source is subscribed once and
                // outlives later unloads.
                result = result.Take(1);
            }

            // ObserveOn makes the SubscribeToSource call that follows each load run on the
            // subscription scheduler.
            return result.ObserveOn(SubscriptionScheduler);
        }

        bool IsResubscribeOnCompleted()
        {
            // The behavior is a bit set; each check tests one flag, so flags may be combined, e.g.
            // KeepAlive with SubscribeOnViewLoaded.
            return (this.PropertyBehavior & DynamicPropertyBehavior.ReSubscribeOnCompleted) != 0;
        }

        bool IsKeepAlive()
        {
            return (this.PropertyBehavior & DynamicPropertyBehavior.KeepAlive) != 0;
        }

        bool IsSubscribeOnGetValue()
        {
            return (this.PropertyBehavior & DynamicPropertyBehavior.SubscribeOnGetValue) != 0;
        }

        bool IsSubscribeOnLoaded()
        {
            return (this.PropertyBehavior & DynamicPropertyBehavior.SubscribeOnViewLoaded) != 0;
        }
        #endregion

        #region Subscribe
        async Task Subscribe(CancellationToken ct)
        {
            if (this.SubjectBuilder != null)
            {
                // WriteTrace may return null, which using accepts.
                using (this.WriteTrace(TraceProvider.DynamicProperty_SubscribeStart, TraceProvider.DynamicProperty_SubscribeStop))
                {
                    var owner = this._parentBuilder.ParentBuilder.Owner;
                    var subscription = this.SubjectBuilder(_registration.Value);

                    if (this.Log().IsDebugEnabled)
                    {
                        this.Log().Debug("Subscribe to dynamic property " + this.PropertyName);
                    }
                    
                    Actions.ToDisposable(() =>
                    {
                        if (this.Log().IsDebugEnabled)
                        {
                            this.Log().Debug("Disposing " + this.PropertyName);
                        }
                        // The subject subscription lives until the owner's subscriptions are
                        // disposed.
                        subscription.Dispose();
                    }).DisposeWith(owner.Subscriptions);
                }
            }
            else
            {
                using (this.WriteTrace(TraceProvider.DynamicProperty_GetTaskValueStart, TraceProvider.DynamicProperty_GetTaskValueStop))
                {
                    // The task path finishes only after the message has been pushed into the
                    // registration.
                    await this.GetTaskValue(ct);
                }
            }
        }

        async Task GetTaskValue(CancellationToken ct)
        {
            // Under SubscribeOnGetValue the task waits until the property's value is first
            // requested.
            if (this.IsSubscribeOnGetValue())
            {
                await ((_IDynamicProperty)this._registration).GetInitializedOnGetValue();
            }

            using (this.WriteTrace(TraceProvider.DynamicProperty_SubscribeStart, TraceProvider.DynamicProperty_SubscribeStop))
            {
                PropertyChangedMessage message;

                message = await this.TaskBuilder(ct);

                // The message from TaskBuilder is pushed into the registration's subject, which
                // publishes it as the property's value.
                this._registration.Value.OnNext(message);
            }
        }

        IDisposable WriteTrace(int eventStartId, int eventStopId)
        {
            // When tracing is disabled this returns null, and the callers' using blocks skip
            // disposal.
            if (_trace.IsEnabled == true)
            {
                return _trace.WriteEventActivity(eventStartId, eventStopId, this._parentBuilder.ParentBuilder.Owner.ToString(), this._registration.Name);
            }
            return null;
        }
        #endregion
    }
}

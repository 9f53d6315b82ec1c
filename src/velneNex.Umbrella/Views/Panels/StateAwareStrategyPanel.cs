/*
 * Switches a panel's layout strategy to match a state source. Each registration carries a state
 * condition string. When the source reports that a condition has become true, the subscription
 * finds the registration with that condition and assigns it as the panel's Strategy on the
 * dispatcher. InitializeRegistrations picks a starting strategy from the source's current values,
 * and it runs when the registrations change, when the subscription starts and when it ends.
 */
using System;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Windows.UI.Xaml;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Views.Extensions;
using velneNex.Umbrella.Presentation.PageState;
using velneNex.Umbrella.Views.Panels.Strategies;

namespace velneNex.Umbrella.Views.Panels {

    public class StateAwareStrategyPanel : StrategyBasedPanel {

        public static readonly DependencyProperty RegistrationsProperty =
            DependencyProperty.Register("Registrations", typeof(StrategyRegistrationCollection), typeof(StateAwareStrategyPanel), new PropertyMetadata(null, RegistrationsChanged));

        public StrategyRegistrationCollection Registrations {
            get { return (StrategyRegistrationCollection)GetValue(RegistrationsProperty); }
            set { SetValue(RegistrationsProperty, value); }
        }

        public static readonly DependencyProperty StateSourceProperty =
            DependencyProperty.Register("StateSource", typeof(object), typeof(StateAwareStrategyPanel), new PropertyMetadata(null, StateSourceChanged));

        /// <summary>
        /// The property is registered as object, so a value that is not an IEnumObservableSource
        /// reads back as null here.
        /// </summary>
        public IEnumObservableSource StateSource {
            get { return GetValue(StateSourceProperty) as IEnumObservableSource; }
            set { SetValue(StateSourceProperty, value); }
        }

        private static void StateSourceChanged(DependencyObject snd, DependencyPropertyChangedEventArgs evt) {
            var @this = snd as StateAwareStrategyPanel;
            if (@this == null) {
                return;
            }
            @this.HookToNewSource(evt.NewValue as IEnumObservableSource);
        }

        /// <summary>
        /// Assigning the serial disposable disposes the previous subscription, so only the latest
        /// source drives the strategy; a null source returns before that and leaves the old
        /// subscription in place.
        /// </summary>
        private void HookToNewSource(IEnumObservableSource source) {
            if (source == null) {
                return;
            }
            // Only conditions whose value is the boolean true pass. Their key is then matched
            // against Registrations on the dispatcher scheduler, and a result equal to the current
            // Strategy is dropped so the property is not set to itself.
            _disposable.Disposable = source.ConditionChanged
                .Where(stateInfo => stateInfo.Value is bool && ((bool)stateInfo.Value)) // Only True for now.
                .Select(stateInfo => stateInfo.Key)
                .ObserveOn(this.GetDispatcherScheduler())
                .Where(_ => Registrations != null)
                .Select(stateCondition => Registrations.FindStrategyForState(source, stateCondition))
                .Trim()
                .Where(strategy => strategy != Strategy)
                .SubscribeOn(Schedulers.Default)
                .Finally(() => InitializeRegistrations())
                .DoOnSubscribe(() => InitializeRegistrations())
                .SubscribeToElement(this,
                    newStrategy => Strategy = newStrategy,
                    ex => this.Log().Error("Error source.ConditionChanged", ex),
                    () => { });
        }

        private static void RegistrationsChanged(DependencyObject snd, DependencyPropertyChangedEventArgs evt) {
            var @this = snd as StateAwareStrategyPanel;
            if (@this == null) {
                return;
            }
            @this.InitializeRegistrations();
        }

        /// <summary>
        /// Needs both registrations and a source. The first registration in collection order whose
        /// condition reads as boolean true becomes the Strategy; later registrations are still
        /// scanned, so every empty condition gets a warning. Example: conditions A and B with
        /// source values false and true select the B registration. If none is true, an error lists
        /// every condition and Strategy keeps its current value.
        /// </summary>
        private void InitializeRegistrations() {
            var registrations = Registrations;
            var source = StateSource;
            var foundOne = false;
            if (registrations == null || source == null) {
                return;
            }
            foreach (var registration in registrations) {
                var condition = StrategyRegistration.GetStateCondition(registration);
                if (string.IsNullOrEmpty(condition)) {
                    this.Log().Warn("No StrategyRegistration.StateCondition Attached Property on strategy registration " + registration + ".");
                    continue;
                }
                var state = source[condition];
                if (foundOne || !(state is bool) || !((bool)state)) {
                    continue;
                }
                Strategy = registration;
                foundOne = true;
            }
            if (!foundOne) {
                this.Log().Error("This StateAwareStrategyPanel could not find any applicable registration for conditions [{0}]".InvariantCultureFormat(registrations.Select(StrategyRegistration.GetStateCondition).JoinBy(", ")));
            }
        }

        /// <summary>
        /// Holds the current ConditionChanged subscription.
        /// </summary>
        private readonly SerialDisposable _disposable = new SerialDisposable();
    }
}

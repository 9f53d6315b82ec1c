/*
 * Ordered collection of tagged layout strategies that is searched by the name of the state that
 * became true.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using velneNex.Umbrella.Presentation.PageState;
using velneNex.Umbrella.Views.Panels.Strategies;

namespace velneNex.Umbrella.Views.Panels {
    public class StrategyRegistrationCollection : ObservableCollection<LayoutStrategyBase> {
        /// <summary>
        /// Returns the first strategy whose condition equals the name by ordinal, case-sensitive
        /// comparison, or null when none matches.
        /// </summary>
        public LayoutStrategyBase FindStrategyForState(IEnumObservableSource stateSource, string newStateCondition) {
            return this.Where(strategy => StrategyRegistration.GetStateCondition(strategy).Equals(newStateCondition, StringComparison.Ordinal)).FirstOrDefault();
        }
    }
}

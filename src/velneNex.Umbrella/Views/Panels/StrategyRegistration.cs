/*
 * Defines the StateCondition attached property, which tags each layout strategy with the name of
 * the state that selects it. The default is an empty string, which StateAwareStrategyPanel treats
 * as missing and skips with a warning.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;
using velneNex.Umbrella.Views.Panels.Strategies;

namespace velneNex.Umbrella.Views.Panels {
    [Bindable]
    public class StrategyRegistration {
        public static readonly DependencyProperty StateConditionProperty = DependencyProperty.RegisterAttached(
            "StateCondition", typeof(string), typeof(StrategyRegistration), new PropertyMetadata(string.Empty));

        public static void SetStateCondition(LayoutStrategyBase element, string stateCondition) {
            element.SetValue(StateConditionProperty, stateCondition);
        }

        public static string GetStateCondition(LayoutStrategyBase element) {
            return (string)element.GetValue(StateConditionProperty);
        }
    }
}

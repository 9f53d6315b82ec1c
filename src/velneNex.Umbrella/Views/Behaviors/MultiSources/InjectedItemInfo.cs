/*
 * Describes one item that ItemsInjector places among the items of the part it wraps. Number is its
 * 1-based order among injected items, and OuterIndex is its slot in the combined list. Parent is a
 * dependency property so that templates can bind to it.
 */
namespace velneNex.Umbrella.Views.Behaviors.MultiSources
{
    using velneNex.Umbrella.Extensions;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Data;

    [Bindable]
    public class InjectedItemInfo : DependencyObject
    {
        public static readonly DependencyProperty ParentProperty
            = DependencyProperty.Register("Parent", typeof(object), typeof(InjectedItemInfo), new PropertyMetadata(null));
        /// <summary>
        /// None means no injected item yet: Number 0 leaves inner indexes unshifted, and OuterIndex
        /// -1 fails IsInjectedItem.
        /// </summary>
        public static readonly InjectedItemInfo None = new InjectedItemInfo() { OuterIndex = -1 };

        public object Parent
        {
            get { return GetValue(ParentProperty); }
            set { SetValue(ParentProperty, value); }
        }

        public int Number { get; set; }

        public int OuterIndex { get; set; }

        public override string ToString()
        {
            return "InjectItem #{0} @{1}".InvariantCultureFormat(Number, OuterIndex);
        }
    }
}

/*
 * Links a FrameworkElement to its ILayout, marks layouts as stackable, and hands out numbered
 * anonymous layout names. Both links are attached values, stored by object plus a string property
 * key.
 */
using System;
using System.Threading;
using velneNex.Umbrella.Collections;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Views.Activities.Layouting;
using Windows.UI.Xaml;

namespace velneNex.Umbrella.Views.Activities.Layouts
{
    /// <summary>
    /// Implements the static logic of the "FindLayout" pattern.
    /// </summary>
    public static class Layout
    {
        /// <summary>
        /// This counter is shared by both GenerateAnonymousName overloads. Interlocked.Increment
        /// gives each call its own number, even across threads; the first call yields 1, printed as
        /// "001".
        /// </summary>
        private static int _instanceNumber;

        private static readonly WeakAttachedDictionary<ILayout, string> _layoutProperties = new WeakAttachedDictionary<ILayout, string>();
        private static readonly WeakAttachedDictionary<FrameworkElement, string> _properties = new WeakAttachedDictionary<FrameworkElement, string>();

        public static string GenerateAnonymousName() => "AnonymousLayout_{0:000}".InvariantCultureFormat(Interlocked.Increment(ref _instanceNumber));

        /// <summary>
        /// For example, a third call with a type named Foo yields "AnonymousLayout_003_Foo". A null
        /// type throws when Name is read.
        /// </summary>
        public static string GenerateAnonymousName(Type type) => "AnonymousLayout_{0:000}_{1}".InvariantCultureFormat(Interlocked.Increment(ref _instanceNumber), type.Name);

        internal static void SetLayout(FrameworkElement layoutInstance, ILayout layout)
        {
            _properties.SetValue(layoutInstance, "Layout", layout);
        }

        public static ILayout FindLayout(FrameworkElement layoutInstance)
        {
            // Returns null for any element never passed to SetLayout.
            return _properties.GetValue<ILayout>(layoutInstance, "Layout", () => null);
        }

        internal static bool IsStackableLayout(this ILayout layout)
        {
            // Any layout never passed to SetAsStackableLayout reports false.
            return _layoutProperties.GetValue(layout, "IsStackable", () => false);
        }

        public static void SetAsStackableLayout(ILayout layout)
        {
            _layoutProperties.SetValue(layout, "IsStackable", true);
        }
    }
}

/*
 * Switches the attached ListView into reorder mode as soon as the behavior attaches; the returned
 * disposable is empty because there is no subscription to release.
 */
using System;
using velneNex.Umbrella.Views.Behaviors;
using Windows.UI.Xaml.Controls;

namespace ApplicationFramework.Behaviors
{
    public class ForceListViewReorderEnabledBehavior : BehaviorBase<ListView>
    {
        protected override IDisposable Attach()
        {
            AssociatedObject.ReorderMode = ListViewReorderMode.Enabled;

            return System.Reactive.Disposables.Disposable.Empty;
        }
    }
}

/*
 * Keeps a process-wide registry from a behavior's Name to the element it is attached to, so code
 * elsewhere can find a flyout host by name. Entries hold weak references, so the registry itself
 * does not keep an element alive.
 */
#region -   Using Directives   -

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Disposables;

using velneNex.Umbrella.Collections;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Views.Behaviors;

using Windows.UI.Xaml;

#endregion

namespace velneNex.Umbrella.Views.WinRT.Behaviors
{
    public class FlyoutHostBehavior : BehaviorBase<FrameworkElement>
    {
        private static readonly IDictionary<string, WeakReference<FrameworkElement>> _loadedFlyoutHosts = new SynchronizedDictionary<string, WeakReference<FrameworkElement>>();

        protected override IDisposable Attach()
        {
            // Name is the registry key, so attaching without one fails at once.
            if (string.IsNullOrWhiteSpace(Name))
            {
                throw new InvalidOperationException("Cannot attach FlyoutHostBehavior without a Name specified.");
            }

            // A later host with the same Name replaces the earlier entry.
            _loadedFlyoutHosts[Name] = new WeakReference<FrameworkElement>(AssociatedObject);

            var disposable = Disposable.Create(() =>
                                               {
                                                   WeakReference<FrameworkElement> storedReference;
                                                   FrameworkElement activity;

                                                   // Removes the entry only if it still points to this
                                                   // element, so detaching an older host does not drop
                                                   // a newer one registered under the same Name.
                                                   if (_loadedFlyoutHosts.TryGetValue(Name, out storedReference) && storedReference.TryGetTarget(out activity) && ReferenceEquals(activity, AssociatedObject))
                                                   {
                                                       _loadedFlyoutHosts.Remove(Name);
                                                   }
                                               });

            return disposable;
        }

        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands", Justification = "This is really a stricter version of returning a value that's already public.")]
        internal static FrameworkElement GetFlyoutHost(string name)
        {
            WeakReference<FrameworkElement> storedReference;

            // Returns null both for an unknown name and for an element that has been garbage
            // collected.
            if (_loadedFlyoutHosts.TryGetValue(name, out storedReference))
            {
                FrameworkElement value;

                if (storedReference.TryGetTarget(out value))
                {
                    return value;
                }
            }

            return null;
        }
    }
}

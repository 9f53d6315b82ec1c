using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using velneNex.Umbrella.Views.Services.Obfuscation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Views.Services.ViewPresenters
{
    /// <summary>
    /// View reference forwarding to the underlying view but optionaly obfuscating it.
    /// </summary>
    /// <typeparam name="TView">The view type.</typeparam>
    public interface IObfuscableViewReference<out TView> : IViewReference<TView>
        where TView : FrameworkElement
    {
        /// <summary>
        /// Obscures the view until the returned disposable is disposed.
        /// </summary>
        IDisposable Obfuscate();
    }
}

/*
 * Defines an enum of four placements for an element scrolled into view: the nearest edge, or the
 * top-left, center or bottom-right of the viewport.
 */
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Windows.Devices.Geolocation;
using Windows.Foundation;
using Windows.Phone.UI.Input;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Navigation;
using CommonServiceLocator;
using Windows.Devices.Input;
using velneNex.Umbrella.Utilities.Core;
using Windows.UI.Xaml.Automation;
using Windows.UI.Xaml.Media;
using velneNex.Umbrella.Patterns.Collections;
using IKeyValueCollection = velneNex.Umbrella.Patterns.Collections.IKeyValueCollection;

namespace velneNex.Umbrella.Views.Extensions
{
    /// <summary>
    /// Where an element lands in the viewport when scrolled into view; ClosestEdge moves it the
    /// least.
    /// </summary>
    public enum BringIntoViewMode
    {
        /// <summary>
        /// As the first member, with value 0, this is what default(BringIntoViewMode) or an unset
        /// field of this type holds.
        /// </summary>
        ClosestEdge,
        TopLeftOfViewPort,
        CenterOfViewPort,
        BottomRightOfViewPort
    }
}

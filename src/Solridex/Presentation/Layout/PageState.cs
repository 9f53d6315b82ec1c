using System;

namespace Solridex.Presentation.Layout {
    /// <summary>
    /// Defines the app's main visual state values, determined by the window orientation, size etc. 
    /// There other visual states defined within the template itself.
    /// </summary>
    /// <remarks>
    /// Page visual states are determined by: Orientation + IsPhone (nativeDevice type defaults to Phone).
    /// Most options are meant to be used in caser where we require more granularity (controls) but presentation logic is still the same
    ///     For example, we might want to hide X control on "Phone" page state but show it over "Windows" page state, etc...
    /// </remarks>
    [Flags]
    public enum PageState : short {
        /// <summary>
        /// Unspecified page state
        /// </summary>
        Unspecified = 0,
        
        /// <summary>
        /// Page is landscape state
        /// </summary>
        Landscape = 1,
        
        /// <summary>
        /// Page is portrait state
        /// </summary>
        Portrait = 2,
        
        /// <summary>
        /// Page is in Phone device state
        /// </summary>
        Phone = 4,

        /// <summary>
        /// Page is in Tablet device state
        /// </summary>
        Tablet = 8,

        /// <summary>
        /// Page is in Windows device state
        /// </summary>
        Windows = 16,

        /// <summary>
        /// Page is in IOS device state
        /// </summary>
        iOS = 32,
        
        /// <summary>
        /// Page is in Android device state
        /// </summary>
        Android = 64,

        /// <summary>
        /// Page is in Small state
        /// </summary>
        Small = 128,

        /// <summary>
        /// Page is in Big state
        /// </summary>
        Big = 256,

        // Snapped-view states and list direction, read by MaxItemsListViewBaseBehavior.
        LandscapeMinSnap = 512,

        LandscapeMaxSnap = 1024,

        PortraitMinSnap = 2048,

        PortraitMaxSnap = 4096,

        Horizontal = 8192,

        Vertical = 16384,
    }
}

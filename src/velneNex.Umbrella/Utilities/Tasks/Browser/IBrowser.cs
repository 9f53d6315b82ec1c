using System;
using System.Linq;
using System.Reactive;
using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella.Utilities.Tasks.Browser
{
    public enum DesiredViewPosition
    {
        /// <summary>
        /// Use the rendering position determined by the system. This is the default value.
        /// </summary>
        Default,

        /// <summary>
        /// Display the app view above the rectangle you obtain from the GetPlacementTarget method.
        /// </summary>
        Above,

        /// <summary>
        /// Display the app view below the rectangle you obtain from the GetPlacementTarget method.
        /// </summary>
        Below, 

        /// <summary>
        /// Display the app view to the left of the rectangle you obtain from the GetPlacementTarget method.
        /// </summary>
        Left,

        /// <summary>
        /// Display the app view to the right of the rectangle you obtain from the GetPlacementTarget method.
        /// </summary>
        Right,

        /// <summary>
        /// No placement asked for (same as <see cref="Default"/>).
        /// </summary>
        NoPreference = Default,
    }

    /// <summary>
    /// Possible sizes for tasks view-sizes
    /// </summary>
    public enum DesiredViewSize
    {
        /// <summary>
        /// Use the size determined by the system
        /// </summary>
        Default,

        /// <summary>
        /// Use approximately %10 of the remaining screen size.
        /// </summary>
        UseLess,

        /// <summary>
        /// Use approximately %50 of the remaining screen size.
        /// </summary>
        UseHalf,

        /// <summary>
        /// Use approximately %75 of the remaining screen size.
        /// </summary>
        UseMore,

        /// <summary>
        /// Use the smallest size that enables use of the chooser or launcher.
        /// </summary>
        UseMinimum,

        /// <summary>
        /// Use no space from the remaining screen size.
        /// </summary>
        /// <remarks>
        /// In almost all cases, the preferred UI behavior is the default UI behavior UseHalf. 
        /// However, some usage scenarios need to snap the app view over the currently active app. 
        /// For these scenarios, you can request the rendering position that meets your needs by using a combination of DesiredRemainingView and PaymentOperation.PlacementTarget specifying a minimal rectangle or a rectangle whose top left corner is the application window’s default top left.
        /// </remarks>
        UseNone,

        /// <summary>
        /// No size asked for (same as <see cref="Default"/>).
        /// </summary>
        NotSet = Default,
    }

    public interface IBrowser
    {
        /// <summary>
        /// Both view options default to the system choice.
        /// </summary>
        Task<bool> NavigateToAsync(CancellationToken ct, Uri uri, DesiredViewSize remainingView = DesiredViewSize.Default, DesiredViewPosition preferedPlacement = DesiredViewPosition.Default);
    }
}

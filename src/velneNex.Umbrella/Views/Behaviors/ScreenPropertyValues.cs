/*
 * Groups screen-level display values as plain settable properties: status bar foreground and
 * background colors, background opacity and visibility, the rendering surface and the supported
 * orientations. It holds no logic, and Color and WinColor both alias Windows.UI.Color.
 */
using System.Collections.Immutable;
using velneNex.Umbrella.Views.Extensions;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;
using Windows.Graphics.Display;
using Windows.UI.ViewManagement;
using Color = Windows.UI.Color;
using WinColor = Windows.UI.Color;

namespace velneNex.Umbrella.Views.Behaviors
{
    public class ScreenPropertyValues
    {
        public Color StatusBarForegroundColor { get; set; }
        public Color StatusBarBackgroundColor { get; set; }
        public double StatusBarBackgroundOpacity { get; set; }
        public Visibility StatusBarVisibility { get; set; }
        public RenderingSurface RenderingSurface { get; set; }
        public ScreenOrientation SupportedOrientations { get; set; }

    }
}

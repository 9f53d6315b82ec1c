using System.Diagnostics.CodeAnalysis;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;

namespace Solridex.Views.Controls
{
    /// <summary>
    /// Allows to represent a color with its name
    /// </summary>
    [SuppressMessage("velnenex.Usage", "NV2002", Justification = "UI Toolkit")]
    public class DisplayPaletteColorControl : Windows.UI.Xaml.Controls.Control
    {
        /// <summary>
        /// The brush and its name are separate properties; the template decides how they are shown
        /// together.
        /// </summary>
        public static readonly DependencyProperty SolidColorBrushProperty = DependencyProperty.Register("SolidColorBrush", typeof(SolidColorBrush), typeof(DisplayPaletteColorControl), new PropertyMetadata(default(SolidColorBrush)));

        /// <summary>
        /// The name is plain display text, and it is not derived from the brush.
        /// </summary>
        public static readonly DependencyProperty BrushNameProperty = DependencyProperty.Register("BrushName", typeof(string), typeof(DisplayPaletteColorControl), new PropertyMetadata(default(string)));

        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayPaletteColorControl" /> class.
        /// </summary>
        public DisplayPaletteColorControl()
        {
            // Without this default style key, the control would have no template and would render
            // nothing.
            this.DefaultStyleKey = typeof(DisplayPaletteColorControl);
        }

        /// <summary>
        /// Gets or sets the SolidColorBrush to display in the user control
        /// </summary>
        public SolidColorBrush SolidColorBrush
        {
            get
            {
                return (SolidColorBrush)GetValue(DisplayPaletteColorControl.SolidColorBrushProperty);
            }

            set
            {
                SetValue(DisplayPaletteColorControl.SolidColorBrushProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the color name to display in the user control
        /// </summary>
        public string BrushName
        {
            get
            {
                return (string)GetValue(DisplayPaletteColorControl.BrushNameProperty);
            }

            set
            {
                SetValue(DisplayPaletteColorControl.BrushNameProperty, value);
            }
        }
    }
}

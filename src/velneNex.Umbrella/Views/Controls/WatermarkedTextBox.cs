/*
 * Shows a template part named watermarkContent only while the text box is unfocused and its text
 * is empty. OnApplyTemplate looks up the part. Focus changes, text changes, loading, Reset and
 * Watermark changes all go through SetWatermarkContentVisibility, which does nothing until the
 * part has been found. Focus is kept in _hasFocus because the visibility check reads it.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Views.Controls
{
    public class WatermarkedTextBox : TextBox
    {
        /// <summary>
        /// The content for the template's watermark part; a change re-checks visibility once the
        /// part exists.
        /// </summary>
        public static readonly DependencyProperty WatermarkProperty =
            DependencyProperty.Register(
                "Watermark",
                typeof(object),
                typeof(WatermarkedTextBox),
                new PropertyMetadataHelper(OnWatermarkPropertyChanged));

        public object Watermark
        {
            get
            {
                return GetValue(WatermarkProperty);
            }

            set
            {
                SetValue(WatermarkProperty, value);
            }
        }

        private static void OnWatermarkPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var textBox = sender as WatermarkedTextBox;

            // Before the template is applied the part is null and the change is skipped;
            // OnApplyTemplate sets the visibility later.
            if (textBox != null && textBox.watermarkContent != null)
            {
                textBox.SetWatermarkContentVisibility();
            }
        }

        public static readonly DependencyProperty WatermarkStyleProperty =
            DependencyProperty.Register(
                "WatermarkStyle",
                typeof(Style),
                typeof(WatermarkedTextBox),
                new PropertyMetadataHelper());

        public Style WatermarkStyle
        {
            get
            {
                return GetValue(WatermarkStyleProperty) as Style;
            }

            set
            {
                SetValue(WatermarkStyleProperty, value);
            }
        }

        private void WatermarkedTextBox_Loaded(object sender, RoutedEventArgs e)
        {
            this.SetWatermarkContentVisibility();
        }

        private void WatermarkedTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.SetWatermarkContentVisibility();
        }

        /// <summary>
        /// Stays null until the template is applied, or if the template has no ContentControl with
        /// this name.
        /// </summary>
        private ContentControl watermarkContent;
        private bool _hasFocus;

        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The "as" cast yields null for a missing or non-ContentControl part, and every later
            // visibility update then does nothing.
            this.watermarkContent = this.GetTemplateChild("watermarkContent") as ContentControl;

            if (this.watermarkContent != null)
            {
                this.SetWatermarkContentVisibility();
            }
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            // The flag is set before recomputing so the watermark hides as soon as focus arrives.
            _hasFocus = true;
            this.SetWatermarkContentVisibility();
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
           _hasFocus = false;
            this.SetWatermarkContentVisibility();
            base.OnLostFocus(e);
        }

        private void SetWatermarkContentVisibility()
        {
            if (this.watermarkContent != null)
            {
                // Example: unfocused with empty Text gives Visible, focused with empty Text gives
                // Collapsed, and unfocused with "abc" gives Collapsed.
                if (!_hasFocus && string.IsNullOrEmpty(this.Text))
                {
                    this.watermarkContent.Visibility = Visibility.Visible;
                }
                else
                {
                    this.watermarkContent.Visibility = Visibility.Collapsed;
                }
            }
        }

        public void Reset()
        {
            // Visibility is re-checked directly afterwards instead of relying on a text-change
            // notification.
            this.Text = string.Empty;
            this.SetWatermarkContentVisibility();
        }
    }
}

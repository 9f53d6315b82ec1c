using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Controls
{
    /// <summary>
    /// Creates a column to be used for flowing a <see cref="RichTextBlock"/> content across several columns.
    /// </summary>
    [TemplatePart(Name = OverflowColumn.OverflowTargetName, Type = typeof(RichTextBlockOverflow))]
    public class OverflowColumn : Windows.UI.Xaml.Controls.Control
    {
        /// <summary>
        /// HasPages and RemainingPagesCount are not computed in this class; whoever lays out the
        /// columns has to set them.
        /// </summary>
        public static readonly DependencyProperty HasPagesProperty = DependencyProperty.Register("HasPages", typeof(bool), typeof(OverflowColumn), new PropertyMetadata(false));

        /// <summary>
        /// The value -1 means that no count has been set yet.
        /// </summary>
        public static readonly DependencyProperty RemainingPagesCountProperty = DependencyProperty.Register("RemainingPagesCount", typeof(int), typeof(OverflowColumn), new PropertyMetadata(-1));

        public static readonly DependencyProperty OverflowProperty = DependencyProperty.Register("Overflow", typeof(RichTextBlockOverflow), typeof(OverflowColumn), new PropertyMetadata(null));

        /// <summary>
        /// The template has to contain a RichTextBlockOverflow with this name, or Overflow remains
        /// null.
        /// </summary>
        private const string OverflowTargetName = "PART_OverflowTarget";

        public OverflowColumn()
        {
            this.DefaultStyleKey = typeof(OverflowColumn);
        }

        /// <summary>
        /// Gets or sets a value indicating whether the connected rich content contains more pages than this column can display.
        /// </summary>
        /// <value>
        /// A value indicating whether the connected rich content contains more pages than this column can display.
        /// </value>
        public bool HasPages
        {
            get
            {
                return (bool)GetValue(OverflowColumn.HasPagesProperty);
            }

            set
            {
                SetValue(OverflowColumn.HasPagesProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the number of remaining pages when the content flows on more pages than this column can display.
        /// </summary>
        /// <value>
        /// The number of remaining pages when the content flows on more pages than this column can display.
        /// </value>
        public int RemainingPagesCount
        {
            get
            {
                return (int)GetValue(OverflowColumn.RemainingPagesCountProperty);
            }

            set
            {
                SetValue(OverflowColumn.RemainingPagesCountProperty, value);
            }
        }

        /// <summary>
        /// Gets the overflow column that renders the remaining content of the connected rich content.
        /// </summary>
        /// <value>
        /// The overflow column that render the remaining content of the connected rich content.
        /// </value>
        public RichTextBlockOverflow Overflow
        {
            get
            {
                return (RichTextBlockOverflow)GetValue(OverflowColumn.OverflowProperty);
            }

            private set
            {
                SetValue(OverflowColumn.OverflowProperty, value);
            }
        }

        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The cast throws if the named part exists but is not a RichTextBlockOverflow; a
            // missing part gives null. Overflow is refreshed every time the template is applied,
            // so a previous RichTextBlock must link to it again.
            this.Overflow = (RichTextBlockOverflow)GetTemplateChild(OverflowColumn.OverflowTargetName);
        }
    }
}

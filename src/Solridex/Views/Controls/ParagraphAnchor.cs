/*
 * Templated control that, once its template is applied, finds the Border named PART_PopupTarget
 * and exposes it through the PopupTarget dependency property. Before that, PopupTarget is null.
 * Location is a plain auto-property rather than a dependency property, so it cannot be the target
 * of a XAML binding.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Controls
{
    [TemplatePart(Name = "PART_PopupTarget", Type = typeof(Border))]
    public class ParagraphAnchor : Control
    {
        private const string PopupTargetName = "PART_PopupTarget";

        public ParagraphAnchorLocation Location { get; set; }

        public static readonly DependencyProperty PopupTargetProperty = DependencyProperty.Register("PopupTarget", typeof(Border), typeof(ParagraphAnchor), new PropertyMetadata(default(Border)));

        public ParagraphAnchor()
        {
            this.DefaultStyleKey = typeof(ParagraphAnchor);
        }

        public Border PopupTarget
        {
            get
            {
                return (Border)GetValue(ParagraphAnchor.PopupTargetProperty);
            }

            set
            {
                SetValue(ParagraphAnchor.PopupTargetProperty, value);
            }
        }

        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // GetTemplateChild returns null when no part has this name, leaving PopupTarget null;
            // a part of another type makes the cast throw.
            this.PopupTarget = (Border)GetTemplateChild(ParagraphAnchor.PopupTargetName);
        }
    }
}

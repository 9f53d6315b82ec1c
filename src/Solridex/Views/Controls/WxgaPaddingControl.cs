/*
 * Sets its own height to 22 when its parent page measures 341 by 568 after flooring; the check
 * runs from a page SizeChanged handler.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Shapes;

namespace Solridex.Views.Controls
{
    public class WxgaPaddingControl : Control
    {
        // 341 x 568 is the WXGA resolution
        const int wxgaWidth = 341;
        const int wxgaHeight = 568;
        const int wxgaPaddingAdjustmentHeight = 22;

        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }

        void ParentPage_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            var parentPage = sender as Page;
            SetControlHeight(parentPage);
            // The handler detaches itself after running, so the height is checked only once per
            // subscription.
            parentPage.SizeChanged -= ParentPage_SizeChanged;
        }

        private void SetControlHeight(Page parentPage)
        {
            // Flooring lets a page of 341.6 by 568.3 still match.
            if (parentPage != null && Math.Floor(parentPage.ActualWidth) == wxgaWidth && Math.Floor(parentPage.ActualHeight) == wxgaHeight)
            {
                this.Height = wxgaPaddingAdjustmentHeight;
            }
        }
    }
}

/*
 * Sizes the items of an ItemsWrapGrid so that whole columns fill the width of its nearest
 * ListViewBase ancestor. On attach it finds that ancestor and recomputes ItemWidth at once, then
 * again on every size change while ActualWidth is positive. ItemHeight is also set when a positive
 * ItemsAspectRatio is given. The column count comes either from the fixed ColumnCount or from how
 * many ItemMinWidth-wide items fit. Only ItemMinWidth has a change callback, which re-attaches and
 * so recomputes at once; new ColumnCount, Mode or ItemsAspectRatio values are picked up at the
 * next size change or re-attach.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Views.Behaviors;
using velneNex.Umbrella.Views.Extensions;
using Solridex.Presentation.Layout;

namespace ApplicationFramework.Behaviors
{
    public class ItemsWrapGridAdaptiveItemWidthBehavior : BehaviorBase<ItemsWrapGrid>
    {
        /// <summary>
        /// The change callback goes through ReAttachOnValueChanged, which is what makes a new
        /// minimum width re-run the sizing; the registered default is 0.
        /// </summary>
        public static readonly DependencyProperty ItemMinWidthProperty =
           DependencyProperty.Register(nameof(ItemMinWidth), typeof(double), typeof(ItemsWrapGridAdaptiveItemWidthBehavior), new PropertyMetadata(0d, (o, e) =>
               ReAttachOnValueChanged(o, e)));
        /// <summary>
        /// This property must change if you want the behavior to be reevaluated.
        /// </summary>
        public double ItemMinWidth
        {
            get { return (double)GetValue(ItemMinWidthProperty); }
            set { SetValue(ItemMinWidthProperty, value); }
        }

        /// <summary>
        /// Used only in ColumnCount mode, and it has no change callback.
        /// </summary>
        public static readonly DependencyProperty ColumnCountProperty =
           DependencyProperty.Register(nameof(ColumnCount), typeof(int), typeof(ItemsWrapGridAdaptiveItemWidthBehavior), new PropertyMetadata(0));

        public int ColumnCount
        {
            get { return (int)GetValue(ColumnCountProperty); }
            set { SetValue(ColumnCountProperty, value); }
        }

        public static readonly DependencyProperty ModeProperty =
          DependencyProperty.Register(nameof(Mode), typeof(WrapGridAdaptativeItemWidthMode), typeof(ItemsWrapGridAdaptiveItemWidthBehavior), new PropertyMetadata(WrapGridAdaptativeItemWidthMode.ItemsMinWidth));
        public WrapGridAdaptativeItemWidthMode Mode
        {
            get { return (WrapGridAdaptativeItemWidthMode)GetValue(ModeProperty); }
            set { SetValue(ModeProperty, value); }
        }

        /// <summary>
        /// The ratio is width divided by height. The NaN default, zero and negative values leave
        /// ItemHeight untouched.
        /// </summary>
        public static readonly DependencyProperty ItemsAspectRatioProperty =
            DependencyProperty.Register(nameof(ItemsAspectRatio), typeof(double),
                typeof(ItemsWrapGridAdaptiveItemWidthBehavior),
                new PropertyMetadata(double.NaN));

        public double ItemsAspectRatio
        {
            get { return (double)GetValue(ItemsAspectRatioProperty); }
            set { SetValue(ItemsAspectRatioProperty, value); }
        }

        protected override IDisposable Attach()
        {
            var parentListView = AssociatedObject.FindFirstParent<ListViewBase>(true);
            // Without a ListViewBase ancestor there is no width to adapt to, so nothing is
            // observed.
            if (parentListView == null) return Disposable.Empty;

            // StartWith puts the list itself first in the stream, so the width is applied once
            // right away and not only after the first resize; the zero-width filter skips layouts
            // that have not been measured yet.
            return Observable.StartWith(parentListView.ObserveSizeChanged().Select(args => args.Sender as ListViewBase), parentListView)
                .Where(parentListView1 => parentListView1.ActualWidth > 0)
                .Do(parentListView1 =>
                {
                    AssignItemWidth(parentListView1);
                })
                .Subscribe(_ => { },
                    ex => this.Log().Error("Error occurred while observing the WrapGrid size.", ex));
        }

        [SuppressMessage("velnenex.Usage", "NV2005", Justification = "No real complexity")]
        private void AssignItemWidth(ListViewBase parentListView)
        {
            // The list's width is used, not the grid's, so the grid's own margins are subtracted
            // below.
            double parentWidth = parentListView.ActualWidth;

            int columnCount = 0;
            switch (Mode)
            {
                case WrapGridAdaptativeItemWidthMode.ColumnCount:
                    columnCount = ColumnCount;
                    break;
                case WrapGridAdaptativeItemWidthMode.ItemsMinWidth:
                    // Example: a list 1000 wide with ItemMinWidth 300 gives floor(3.33) = 3
                    // columns.
                    columnCount = (int) Math.Floor(parentWidth/ItemMinWidth);
                    break;
            }

            // In ItemsMinWidth mode, when every item fits on one row (say 2 items and 3 columns),
            // items keep ItemMinWidth instead of stretching. An empty list still takes the
            // stretching branch.
            if (Mode != WrapGridAdaptativeItemWidthMode.ColumnCount && parentListView.Items.Count != 0 && parentListView.Items.Count <= columnCount)
            {
                // When adapting ColumnCount with Solridex.Size, It is better to make sure that the width
                // of each element is always the same in case there is only one item.
                if (AssociatedObject.ItemWidth != ItemMinWidth)
                {
                    AssociatedObject.ItemWidth = ItemMinWidth;
                }

                if (ItemsAspectRatio > 0 && !double.IsNaN(ItemsAspectRatio))
                {
                    // Height follows the minimum width, e.g. 300 / 1.5 = 200.
                    AssociatedObject.ItemHeight = ItemMinWidth / ItemsAspectRatio;
                }
            }
            else
            {
                // Use floor to make sure the width that the WrapGrid gives us is not too large. I set -1 because
                // there are still MeasureArrange issues sometimes.
                double width = Math.Floor((parentWidth - AssociatedObject.Margin.Left - AssociatedObject.Margin.Right)/Math.Max(1, columnCount) - 1);

                if (width != AssociatedObject.ItemWidth)
                {
                    AssociatedObject.ItemWidth = width;
                }

                if (ItemsAspectRatio > 0 && !double.IsNaN(ItemsAspectRatio))
                {
                    // Height is taken from the width just applied, e.g. 325 / 1.5 = 216.67.
                    AssociatedObject.ItemHeight = AssociatedObject.ItemWidth / ItemsAspectRatio;
                }
            }
        }
    }
}

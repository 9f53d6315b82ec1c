/*
 * A Grid subclass that, on every measure pass, hands the available size to a
 * MosaicPanelPlacementLayoutManager built around this panel, then lets Grid measure and arrange as
 * usual. The dependency properties are settings exposed on the panel. None is read in this file;
 * the manager receives the whole panel instance. The nested SpanSynchronizer models the block of
 * grid cells one item occupies, in column and row units, with tests for overlap and containment.
 */
namespace velneNex.Umbrella.Views.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;
    using Windows.Foundation;
    using Windows.Graphics.Display;

    using velneNex.Umbrella.Views.Controls.Mosaic;

    /// <summary>
    /// This class will control the children positionning of a given panel.
    /// </summary>
    public sealed class MosaicPanel : Grid
    {
        #region XAML dependency properties

        /// <summary>
        /// Each default comes from its metadata: 0 here, 400 for FixedItemSizeValue, 2 for both
        /// span limits and MaxItemRatio, and 140, 120, 12 and 12 for the margins. Changing one
        /// changes every panel that leaves it unset.
        /// </summary>
        public static readonly DependencyProperty MaximumRowsOrColumnsProperty = DependencyProperty.Register("MaximumRowsOrColumns", typeof(int), typeof(MosaicPanel), new PropertyMetadata(0));
        public static readonly DependencyProperty FixedItemSizeValueProperty = DependencyProperty.Register("FixedItemSizeValue", typeof(int), typeof(MosaicPanel), new PropertyMetadata(400));
        public static readonly DependencyProperty MaxRowSpanProperty = DependencyProperty.Register("MaxRowSpan", typeof(int), typeof(MosaicPanel), new PropertyMetadata(2));
        public static readonly DependencyProperty MaxColumnSpanProperty = DependencyProperty.Register("MaxColumnSpan", typeof(int), typeof(MosaicPanel), new PropertyMetadata(2));
        public static readonly DependencyProperty MaxItemRatioProperty = DependencyProperty.Register("MaxItemRatio", typeof(int), typeof(MosaicPanel), new PropertyMetadata(2));
        public static readonly DependencyProperty UnitRatioProperty = DependencyProperty.Register("UnitRatio", typeof(double), typeof(MosaicPanel), new PropertyMetadata(-1d));
        /// <summary>
        /// No metadata default is given. A collection instance placed in metadata would be shared
        /// by every panel, so the constructor assigns a fresh one per panel instead.
        /// </summary>
        public static readonly DependencyProperty LayoutDefinitionsProperty = DependencyProperty.Register("LayoutDefinitions", typeof(LayoutDefinitions), typeof(MosaicPanel), null);
        public static readonly DependencyProperty IsSpanCanTouchAnotherProperty = DependencyProperty.Register("IsSpanCanTouchAnother", typeof(bool), typeof(MosaicPanel), new PropertyMetadata(false));
        public static readonly DependencyProperty AbsoluteTopMarginProperty = DependencyProperty.Register("AbsoluteTopMarginProperty", typeof(double), typeof(MosaicPanel), new PropertyMetadata(140.0));
        public static readonly DependencyProperty AbsoluteBottomMarginProperty = DependencyProperty.Register("AbsoluteBottomMargin", typeof(double), typeof(MosaicPanel), new PropertyMetadata(120.0));
        public static readonly DependencyProperty AbsoluteLeftMarginProperty = DependencyProperty.Register("AbsoluteLeftMargin", typeof(double), typeof(MosaicPanel), new PropertyMetadata(12.0));
        public static readonly DependencyProperty AbsoluteRightMarginProperty = DependencyProperty.Register("AbsoluteRightMargin", typeof(double), typeof(MosaicPanel), new PropertyMetadata(12.0));
        public static readonly DependencyProperty TakeItemsCountProperty = DependencyProperty.Register("TakeItemsCount", typeof(int), typeof(MosaicPanel), new PropertyMetadata(-1));
        public static readonly DependencyProperty HasSelectedItemsProperty = DependencyProperty.Register("HasSelectedItems", typeof(bool), typeof(MosaicPanel), new PropertyMetadata(false));
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register("Orientation", typeof(Orientation), typeof(MosaicPanel), new PropertyMetadata(Orientation.Horizontal));
        public static readonly DependencyProperty UseControlSizeProperty = DependencyProperty.Register("UseControlSize", typeof(bool), typeof(MosaicPanel), new PropertyMetadata(false));
        public static readonly DependencyProperty ExpectedRatioSizesProperty = DependencyProperty.Register("ExpectedRatioSizes", typeof(string), typeof(MosaicPanel), new PropertyMetadata(null));
        #endregion XAML dependency properties

        #region Properties

        /// <summary>
        /// Public, created empty in the constructor and never filled in this file.
        /// </summary>
        public readonly List<ContentControl> ContentPresenters;
        /// <summary>
        /// Created in the constructor with a reference to this panel and called on each
        /// MeasureOverride.
        /// </summary>
        private readonly IManageMosaicPanelPlacementLayout mosaicPanelPlacementLayoutManager;

        public int MaximumRowsOrColumns { get { return (int)this.GetValue(MaximumRowsOrColumnsProperty); } set { this.SetValue(MaximumRowsOrColumnsProperty, value); } }
        public int FixedItemSizeValue { get { return (int)this.GetValue(FixedItemSizeValueProperty); } set { this.SetValue(FixedItemSizeValueProperty, value); } }
        public int MaxRowSpan { get { return (int)this.GetValue(MaxRowSpanProperty); } set { this.SetValue(MaxRowSpanProperty, value); } }
        public int MaxColumnSpan { get { return (int)this.GetValue(MaxColumnSpanProperty); } set { this.SetValue(MaxColumnSpanProperty, value); } }
        public int MaxItemRatio { get { return (int)this.GetValue(MaxItemRatioProperty); } set { this.SetValue(MaxItemRatioProperty, value); } }
        public double UnitRatio { get { return (double)this.GetValue(UnitRatioProperty); } set { this.SetValue(UnitRatioProperty, value); } }
        public LayoutDefinitions LayoutDefinitions { get { return (LayoutDefinitions)this.GetValue(LayoutDefinitionsProperty); } set { this.SetValue(LayoutDefinitionsProperty, value); } }
        public bool IsSpanCanTouchAnother { get { return (bool)this.GetValue(IsSpanCanTouchAnotherProperty); } set { this.SetValue(IsSpanCanTouchAnotherProperty, value); } }
        public double AbsoluteTopMargin { get { return (double)this.GetValue(AbsoluteTopMarginProperty); } set { this.SetValue(AbsoluteTopMarginProperty, value); } }
        public double AbsoluteBottomMargin { get { return (double)this.GetValue(AbsoluteBottomMarginProperty); } set { this.SetValue(AbsoluteBottomMarginProperty, value); } }
        public double AbsoluteLeftMargin { get { return (double)this.GetValue(AbsoluteLeftMarginProperty); } set { this.SetValue(AbsoluteLeftMarginProperty, value); } }
        public double AbsoluteRightMargin { get { return (double)this.GetValue(AbsoluteRightMarginProperty); } set { this.SetValue(AbsoluteRightMarginProperty, value); } }
        public int TakeItemsCount { get { return (int)this.GetValue(TakeItemsCountProperty); } set { this.SetValue(TakeItemsCountProperty, value); } }
        public bool HasSelectedItems { get { return (bool)this.GetValue(HasSelectedItemsProperty); } set { this.SetValue(HasSelectedItemsProperty, value); } }
        public Orientation Orientation { get { return (Orientation)this.GetValue(OrientationProperty); } set { this.SetValue(OrientationProperty, value); } }
        public bool UseControlSize { get { return (bool)this.GetValue(UseControlSizeProperty); } set { this.SetValue(UseControlSizeProperty, value); } }
        public string ExpectedRatioSizes { get { return (string)this.GetValue(ExpectedRatioSizesProperty); } set { this.SetValue(ExpectedRatioSizesProperty, value); } }
        #endregion Properties

        public MosaicPanel()
            : base()
        {
            this.ContentPresenters = new List<ContentControl>();
            // LayoutDefinitions is assigned before the manager is constructed, so the panel
            // already holds a non-null collection when the manager receives it.
            this.LayoutDefinitions = new LayoutDefinitions();
            this.mosaicPanelPlacementLayoutManager = new MosaicPanelPlacementLayoutManager(this);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // Arrangement is left entirely to Grid; only measuring adds the placement update.
            return base.ArrangeOverride(finalSize);
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            // Runs before Grid's own measure, so any changes it makes to the panel are measured in
            // this same pass.
            this.mosaicPanelPlacementLayoutManager.UpdatePlacementLayout(availableSize);
            return base.MeasureOverride(availableSize);
        }

        /// <summary>
        /// This class will control the span placements. Every time a span intersect another.
        /// </summary>
        public class SpanSynchronizer
        {
            /// <summary>
            /// Indexes are the top-left column and row of the block, and sizes are counts of cells.
            /// A single cell at column 2, row 0 is index (2,0) with both sizes 1.
            /// </summary>
            public int ColumnSpanIndex { get; set; }
            public int RowSpanIndex { get; set; }
            public int RowSpanSize { get; set; }
            public int ColumnSpanSize { get; set; }
            public DataTemplate DataTemplate { get; set; }

            /// <summary>
            /// Builds a Rect for each block in cell units and reports overlap when their
            /// intersection is not empty. If RectHelper's type initialization fails, the pair is
            /// reported as not intersecting.
            /// </summary>
            public bool Intersect(SpanSynchronizer b)
            {
                try
                {
                    Rect intersect = RectHelper.Intersect(new Rect(this.ColumnSpanIndex, this.RowSpanIndex, this.ColumnSpanSize, this.RowSpanSize), new Rect(b.ColumnSpanIndex, b.RowSpanIndex, b.ColumnSpanSize, b.RowSpanSize));

                    return !intersect.IsEmpty;
                }
                catch (TypeInitializationException)
                {
                    return false;
                }
            }

            /// <summary>
            /// Walks every cell of sps and asks whether this block holds it, using half-open
            /// ranges. Example: this at (0,0) sized 2x2 against sps at (1,1) sized 1x1 finds cell
            /// (1,1) and returns true. Against sps at (2,0) it fails because 2 &lt; 2 is false. A
            /// zero-sized sps never enters the loops and returns false. The cost grows with sps's
            /// cell count.
            /// </summary>
            public bool StrictlyUpperIntersect(SpanSynchronizer sps)
            {
                try
                {
                    int maxX = sps.ColumnSpanIndex + sps.ColumnSpanSize;
                    int maxY = sps.RowSpanIndex + sps.RowSpanSize;

                    for (int i = sps.ColumnSpanIndex; i < maxX; i++)
                    {
                        for (int j = sps.RowSpanIndex; j < maxY; j++)
                        {
                            if (this.StrictlyUpperContains(i, j))
                            {
                                return true;
                            }
                        }
                    }

                    return false;
                }
                catch (TypeInitializationException)
                {
                    return false;
                }
            }

            /// <summary>
            /// Tests the point against Rect geometry instead of the half-open integer ranges
            /// StrictlyUpperContains uses.
            /// </summary>
            public bool Contains(int x, int y)
            {
                return RectHelper.Contains(new Rect(this.ColumnSpanIndex, this.RowSpanIndex, this.ColumnSpanSize, this.RowSpanSize), new Point(x, y));
            }

            /// <summary>
            /// Column range is [ColumnSpanIndex, ColumnSpanIndex + ColumnSpanSize). Example: index
            /// 2 with size 3 covers columns 2, 3 and 4, not 5. Rows work the same way.
            /// </summary>
            public bool StrictlyUpperContains(int x, int y)
            {
                return x >= this.ColumnSpanIndex && x < (this.ColumnSpanIndex + this.ColumnSpanSize) && y >= this.RowSpanIndex && y < (this.RowSpanIndex + this.RowSpanSize);
            }

            /// <summary>
            /// True whenever either size differs from 1, so a block with a zero size also counts as
            /// a span.
            /// </summary>
            public bool IsSpan()
            {
                return RowSpanSize != 1 || ColumnSpanSize != 1;
            }

            public override string ToString()
            {
                return "SpanSynchronizer : (" + this.ColumnSpanIndex + ", " + this.RowSpanIndex + ") Width:" + this.ColumnSpanSize + " Height:" + this.RowSpanSize;
            }

            #region Static functions for LINQ support

            /// <summary>
            /// Static forms that take the receiver as the first argument, so they can be passed as
            /// method groups. Argument order matters for StrictlyUpperIntersect, which checks sps's
            /// cells inside from.
            /// </summary>
            public static bool StrictlyUpperIntersect(SpanSynchronizer from, SpanSynchronizer sps)
            {
                return from.StrictlyUpperIntersect(sps);
            }

            public static bool Intersect(SpanSynchronizer from, SpanSynchronizer sps)
            {
                return from.Intersect(sps);
            }
            #endregion Static functions for LINQ support
        }
    }
}

/*
 * Renders an array of story paragraphs as rich text inside a templated ScrollViewer and keeps a
 * 0-to-1 ReadingPosition in step with the scroll offset in both directions. OnApplyTemplate
 * resolves the ScrollViewer and the RichTextBlock owned by RichTextColumns, then rebuilds the
 * blocks through PopulateParagraphs, which OnParagraphsChanged also calls. User scrolling flows
 * through OnViewChanged into ReadingPosition, while outside writes to ReadingPosition flow back
 * through SetScrollViewerFromReadingPosition. _ignoreReadingPositionChanges keeps these two paths
 * from feeding each other. HasColumns picks the scrolling axis, with whole-page snapping in column
 * mode, and MeasureOverride passes the available size down to RichTextColumns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.Foundation;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Solridex.Business.Entities;
using Solridex.Presentation.Content.Story;
using Windows.UI.Xaml.Documents;
using ApplicationFramework.Presentation;
using Windows.UI.Xaml.Media.Animation;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;

namespace Solridex.Views.Controls
{
    [TemplatePart(Name = ScrollViewerPartName, Type = typeof(ScrollViewer))]
    [TemplatePart(Name = RichTextBlockName, Type = typeof(RichTextBlock))]
    [TemplatePart(Name = RichTextColumnsName, Type = typeof(RichTextColumns))]
    public class TextColumns : Control
    {
        #region Constants

        private const string ScrollViewerPartName = "PART_ScrollViewer";
        private const string RichTextBlockName = "PART_RichTextBlock";
        private const string RichTextColumnsName = "PART_RichTextColumns";

        #endregion

        #region Private member variables

        /// <summary>
        /// Template parts stay null until OnApplyTemplate runs, and the null checks in
        /// UpdateScrollViewerProperties, PopulateParagraphs and SetScrollViewerFromReadingPosition
        /// depend on that.
        /// </summary>
        private ScrollViewer _scrollViewer;
        private RichTextBlock _richTextBlock;
        private RichTextColumns _richTextColumns;
        /// <summary>
        /// Root element of the loaded HeaderTemplate, set on each rebuild so MeasureOverride can
        /// stretch it to the available width.
        /// </summary>
        private FrameworkElement _header;
        /// <summary>
        /// Starts true so no position is applied before the template exists; it is cleared at the
        /// end of OnApplyTemplate and raised again only while OnViewChanged writes ReadingPosition.
        /// </summary>
        private bool _ignoreReadingPositionChanges = true;

        #endregion

        #region Constructor/Destructor

        public TextColumns()
        {
            this.DefaultStyleKey = typeof(TextColumns);
        }

        #endregion

        #region Dependency Properties

        /// <summary>
        /// Within this control it is only ever set to true, by OnViewChanging when the view moves
        /// while IsManuallySliding is false.
        /// </summary>
        public static readonly DependencyProperty IsReadingProperty =
            DependencyProperty.Register("IsReading", typeof(bool), typeof(TextColumns), new PropertyMetadata(false));

        public bool IsReading
        {
            get { return (bool)GetValue(IsReadingProperty); }
            set { SetValue(IsReadingProperty, value); }
        }

        public static readonly DependencyProperty IsManuallySlidingProperty =
            DependencyProperty.Register("IsManuallySliding", typeof(bool), typeof(TextColumns), new PropertyMetadata(false));

        /// <summary>
        /// Gets or sets whether the reader is manually sliding.
        /// </summary>
        /// <value>A boolean representing if the reder is manually sliding.</value>
        public bool IsManuallySliding
        {
            get { return (bool)GetValue(IsManuallySlidingProperty); }
            set { SetValue(IsManuallySlidingProperty, value); }
        }

        /// <summary>
        /// Fraction of the scrollable length along the active axis, where 0 is the start and 1 is
        /// the end; it is written by OnViewChanged and applied by the change callback below.
        /// </summary>
        public static readonly DependencyProperty ReadingPositionProperty =
            DependencyProperty.Register("ReadingPosition", typeof(double), typeof(TextColumns), new PropertyMetadata(0.0, OnReadingPositionChanged));

        /// <summary>
        /// Applies an outside change to the ScrollViewer; SetScrollViewerFromReadingPosition
        /// returns early when the change comes from OnViewChanged, so a scroll does not trigger a
        /// second scroll.
        /// </summary>
        private static void OnReadingPositionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as TextColumns).Maybe(self =>
             {
                 self.SetScrollViewerFromReadingPosition();
             });
        }

        public double ReadingPosition
        {
            get { return (double)GetValue(ReadingPositionProperty); }
            set { SetValue(ReadingPositionProperty, value); }
        }

        public static readonly DependencyProperty HeaderTemplateProperty =
            DependencyProperty.Register("HeaderTemplate", typeof(DataTemplate), typeof(TextColumns), new PropertyMetadata(null));

        public DataTemplate HeaderTemplate
        {
            get { return (DataTemplate)GetValue(HeaderTemplateProperty); }
            set { SetValue(HeaderTemplateProperty, value); }
        }

        public static readonly DependencyProperty InlineCommentCountIndicatorTemplateProperty =
            DependencyProperty.Register("InlineCommentCountIndicatorTemplate", typeof(DataTemplate), typeof(TextColumns), new PropertyMetadata(null));

        public DataTemplate InlineCommentCountIndicatorTemplate
        {
            get { return (DataTemplate)GetValue(InlineCommentCountIndicatorTemplateProperty); }
            set { SetValue(InlineCommentCountIndicatorTemplateProperty, value); }
        }

        public static readonly DependencyProperty RichTextColumnTemplateProperty =
            DependencyProperty.Register("RichTextColumnTemplate", typeof(DataTemplate), typeof(TextColumns), new PropertyMetadata(null));

        public DataTemplate RichTextColumnTemplate
        {
            get { return (DataTemplate)GetValue(RichTextColumnTemplateProperty); }
            set { SetValue(RichTextColumnTemplateProperty, value); }
        }

        public static readonly DependencyProperty ParagraphAnchorTemplateProperty =
            DependencyProperty.Register("ParagraphAnchorTemplate", typeof(DataTemplate), typeof(TextColumns), new PropertyMetadata(null));

        public DataTemplate ParagraphAnchorTemplate
        {
            get { return (DataTemplate)GetValue(ParagraphAnchorTemplateProperty); }
            set { SetValue(ParagraphAnchorTemplateProperty, value); }
        }

        public static readonly DependencyProperty PageCountProperty =
            DependencyProperty.Register("PageCount", typeof(int), typeof(TextColumns), new PropertyMetadata(0));

        public int PageCount
        {
            get { return (int)GetValue(PageCountProperty); }
            set { SetValue(PageCountProperty, value); }
        }

        public static readonly DependencyProperty ParagraphsProperty =
            DependencyProperty.Register("Paragraphs", typeof(ParentedItem<ParagraphInfo, StoryPartItemViewModel>[]), typeof(TextColumns), new PropertyMetadata(null, OnParagraphsChanged));

        /// <summary>
        /// A null new value is ignored, so clearing Paragraphs keeps the content already rendered.
        /// </summary>
        private static void OnParagraphsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                (d as TextColumns).Maybe(textColumns => 
                    textColumns.PopulateParagraphs((ParentedItem<ParagraphInfo, StoryPartItemViewModel>[])e.NewValue)
                    );
            }
        }

        public ParentedItem<ParagraphInfo, StoryPartItemViewModel>[] Paragraphs
        {
            get { return (ParentedItem<ParagraphInfo, StoryPartItemViewModel>[])GetValue(ParagraphsProperty); }
            set { SetValue(ParagraphsProperty, value); }
        }

        public static readonly DependencyProperty ParagraphMarginProperty =
            DependencyProperty.Register("ParagraphMargin", typeof(Thickness), typeof(TextColumns), new PropertyMetadata(default(Thickness)));

        public Thickness ParagraphMargin
        {
            get { return (Thickness)GetValue(ParagraphMarginProperty); }
            set { SetValue(ParagraphMarginProperty, value); }
        }

        /// <summary>
        /// Registered under the name HasColumns and backing the HasColumns property; each change
        /// reapplies the scroll axis settings.
        /// </summary>
        public static readonly DependencyProperty MyPropertyProperty =
            DependencyProperty.Register("HasColumns", typeof(bool), typeof(TextColumns), new PropertyMetadata(false, OnHasColumnsChanged));
        
        private static void OnHasColumnsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as TextColumns).Maybe(self =>
                {
                    self.UpdateScrollViewerProperties();
                });
        }

        public bool HasColumns
        {
            get { return (bool)GetValue(MyPropertyProperty); }
            set { SetValue(MyPropertyProperty, value); }
        }

        #endregion

        #region Calculation of number of pages

        public static readonly DependencyProperty PagesInItemProperty =
            DependencyProperty.Register("PagesInItem", typeof(int), typeof(TextColumns), new PropertyMetadata(-1));

        public int PagesInItem
        {
            get { return (int)GetValue(PagesInItemProperty); }
            set { SetValue(PagesInItemProperty, value); }
        }


        public static readonly DependencyProperty PagesRemainingProperty =
            DependencyProperty.Register("PagesRemaining", typeof(int), typeof(TextColumns), new PropertyMetadata(-1));

        public int PagesRemaining
        {
            get { return (int)GetValue(PagesRemainingProperty); }
            set { SetValue(PagesRemainingProperty, value); }
        }

        #endregion

        #region Methods

        #region Overrides

        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _scrollViewer = GetTemplateChild(ScrollViewerPartName) as ScrollViewer;
            _richTextColumns = GetTemplateChild(RichTextColumnsName) as RichTextColumns;
            // The RichTextBlock is taken from the RichTextColumns part instead of being looked up
            // by RichTextBlockName, and it stays null when that part is missing.
            _richTextBlock = _richTextColumns?.RichTextContent;

            UpdateScrollViewerProperties();

            // Paragraphs may have been set before the template existed, when PopulateParagraphs
            // returned early for lack of a RichTextBlock, so the content is built again here.
            PopulateParagraphs(Paragraphs);

            // The template must supply PART_ScrollViewer, because the handlers are attached
            // without a null check.
            _scrollViewer.ViewChanging += OnViewChanging;
            _scrollViewer.ViewChanged += OnViewChanged;
            _scrollViewer.Loaded += OnScrollViewerLoaded;

            // From this point outside ReadingPosition changes reach the ScrollViewer; the stored
            // value is applied first when the ScrollViewer loads.
            _ignoreReadingPositionChanges = false;
        }

        #endregion

        /// <summary>
        /// Applies the position stored before or during loading, once the ScrollViewer is part of
        /// the live tree.
        /// </summary>
        private void OnScrollViewerLoaded(object sender, RoutedEventArgs e)
        {
            SetScrollViewerFromReadingPosition();
        }

        private void OnViewChanging(object sender, ScrollViewerViewChangingEventArgs e)
        {
            if (!IsManuallySliding)
            {
                IsReading = true;
            }
        }

        private void OnViewChanged(object sender, ScrollViewerViewChangedEventArgs e)
        {
            //Prevent the call to SetScrollViewerFromReadingPosition when the changing of ReadingPosition is called by the
            //method GetReadingPositionFromScrollViewer().
            _ignoreReadingPositionChanges = true;
            // The finally block clears the flag even when reading the offsets throws, so later
            // outside changes are not silently ignored.
            try
            {
                // This also runs after ChangeView calls from SetScrollViewerFromReadingPosition,
                // so in column mode the position written back reflects the page-snapped offset.
                ReadingPosition = GetReadingPositionFromScrollViewer();
            }
            finally
            {
                _ignoreReadingPositionChanges = false;
            }
        }

        /// <summary>
        /// Offset divided by scrollable length, e.g. offset 300 with extent 1300 and viewport 700
        /// gives 0.5. Content no larger than the viewport yields 0.
        /// </summary>
        private double GetReadingPositionFromScrollViewer()
        {
            // The axis matches UpdateScrollViewerProperties: vertical without columns, horizontal
            // with columns.
            if (!HasColumns)
            {
                var scrollableHeight = _scrollViewer.ExtentHeight - _scrollViewer.ActualHeight;
                return scrollableHeight > 0 ? _scrollViewer.VerticalOffset / scrollableHeight : 0;
            }
            else // horizontal offset used to determine reading position, for columns layout
            {
                var scrollableWidth = _scrollViewer.ExtentWidth - _scrollViewer.ActualWidth;
                return scrollableWidth > 0 ? _scrollViewer.HorizontalOffset / scrollableWidth : 0;
            }
        }

        private void SetScrollViewerFromReadingPosition()
        {
            if (_scrollViewer == null || _ignoreReadingPositionChanges)
                return;

            if (HasColumns)
            {
                // A zero width would divide by zero below, so the call is skipped until the
                // ScrollViewer has been laid out.
                if (_scrollViewer.ActualWidth != 0)
                {
                    // Snaps to a whole number of viewport widths: with ScrollableWidth 2000,
                    // ReadingPosition 0.6 and ActualWidth 700, 1200 / 700 = 1.71 rounds to 2,
                    // giving offset 1400. The final true turns off the scroll animation.
                    _scrollViewer.ChangeView(Math.Round(_scrollViewer.ScrollableWidth * ReadingPosition / _scrollViewer.ActualWidth) * _scrollViewer.ActualWidth, null, null, true);
                }
            }
            else
            {
                // No snapping in vertical mode: ScrollableHeight 600 at position 0.5 scrolls to
                // 300.
                _scrollViewer.ChangeView(null, _scrollViewer.ScrollableHeight * ReadingPosition, null, true);
            }
        }

        private void UpdateScrollViewerProperties()
        {
            // HasColumns can change before the template is applied; OnApplyTemplate calls this
            // again once the part exists.
            if (_scrollViewer != null)
            {
                // Exactly one axis is enabled at a time, so the offset read in
                // GetReadingPositionFromScrollViewer is always along the axis that can move.
                _scrollViewer.HorizontalScrollBarVisibility
                    = HasColumns ? ScrollBarVisibility.Auto : ScrollBarVisibility.Disabled;
                _scrollViewer.HorizontalScrollMode
                    = HasColumns ? ScrollMode.Enabled : ScrollMode.Disabled;

                _scrollViewer.VerticalScrollBarVisibility
                    = HasColumns ? ScrollBarVisibility.Disabled : ScrollBarVisibility.Auto;
                _scrollViewer.VerticalScrollMode
                    = HasColumns ? ScrollMode.Disabled : ScrollMode.Enabled;
            }
        }

        /// <summary>
        /// For N items this builds N + 2 paragraphs: a zero-height padding border, the header, then
        /// one per item. HeaderTemplate, ParagraphAnchorTemplate and
        /// InlineCommentCountIndicatorTemplate must be set whenever there are items, because
        /// LoadContent is called on them without a null check.
        /// </summary>
        private void PopulateParagraphs(ParentedItem<ParagraphInfo, StoryPartItemViewModel>[] parentedParagraphs)
        {
            // Null or empty input leaves the existing blocks untouched instead of clearing them.
            if (_richTextBlock == null
                || parentedParagraphs == null
                || !parentedParagraphs.Any())
            {
                return;
            }

            // Clearing first stops the second call, from OnApplyTemplate or OnParagraphsChanged,
            // from appending duplicates.
            _richTextBlock.Blocks.Clear();

            // Padding control
            var paddingControlElement = new Border { HorizontalAlignment = HorizontalAlignment.Stretch, Height = 0 };
            CreateAndAddParagraph(_richTextBlock, WrapInContainer(paddingControlElement));

            // Header
            var headerContainer = LoadTemplateAsInlineUiElement(HeaderTemplate);
            CreateAndAddParagraph(_richTextBlock, headerContainer);
            // Stays null when the header template root is not a FrameworkElement, and
            // MeasureOverride allows for that.
            _header = headerContainer.Child as FrameworkElement;

            foreach (var parentedParagraph in parentedParagraphs)
            {
                var paragraph = parentedParagraph.Item;

                // Paragraph contents
                var contentParagraphInline = GetInlineContentFromParagraph(paragraph);

                // Start paragraph anchor
                var startParagraphAnchor = LoadTemplateAsInlineUiElement<ParagraphAnchor>(ParagraphAnchorTemplate, parentedParagraph, (anchor) =>
                {
                    // Location and ApplyTemplate run before wrapping, so the anchor's DataContext
                    // is not yet set when its template is applied.
                    anchor.Location = ParagraphAnchorLocation.ParagraphStart;
                    anchor.ApplyTemplate();
                });
                    
                // End paragraph anchor
                var endParagraphAnchor = LoadTemplateAsInlineUiElement<ParagraphAnchor>(ParagraphAnchorTemplate, parentedParagraph, (anchor) =>
                {
                    anchor.Location = ParagraphAnchorLocation.ParagraphEnd;
                    anchor.ApplyTemplate();
                });

                // Comment count indicator
                var commentCountIndicatorContainer = LoadTemplateAsInlineUiElement(InlineCommentCountIndicatorTemplate, parentedParagraph);

                // Inline order within each paragraph: start anchor, content, end anchor, comment
                // count indicator. The anchors and the indicator receive the ParentedItem as their
                // DataContext.
                var richTextParagraph = CreateAndAddParagraph(_richTextBlock, startParagraphAnchor, contentParagraphInline,
                    endParagraphAnchor, commentCountIndicatorContainer);

                richTextParagraph.Margin = ParagraphMargin;
            }
        }

        /// <summary>
        /// Returns the paragraph so the caller can set per-paragraph properties such as Margin
        /// after it has been added.
        /// </summary>
        private Paragraph CreateAndAddParagraph(RichTextBlock richTextBlock, params Inline[] paragraphInlineItems)
        {
            var paragraph = new Paragraph();
            paragraph.Inlines.AddRange(paragraphInlineItems);
            richTextBlock.Blocks.Add(paragraph);

            return paragraph;
        }

        private InlineUIContainer LoadTemplateAsInlineUiElement(DataTemplate template, object dataContext = null, Action<FrameworkElement> doBeforeWrapping = null)
        {
            return LoadTemplateAsInlineUiElement<FrameworkElement>(template, dataContext, doBeforeWrapping);
        }

        private InlineUIContainer LoadTemplateAsInlineUiElement<T>(DataTemplate template, object dataContext = null, Action<T> doBeforeWrapping = null)
            where T : FrameworkElement
        {
            // LoadContent creates a new element on each call, so every paragraph gets its own
            // anchors and indicator. The cast throws when the template root is not a T; for
            // ParagraphAnchorTemplate that means the root must be a ParagraphAnchor.
            var element = (T)template.LoadContent();
            // The callback runs before WrapInContainer assigns the DataContext.
            doBeforeWrapping?.Invoke(element);
            return WrapInContainer(element, dataContext);
        }

        private Inline GetInlineContentFromParagraph(ParagraphInfo paragraph)
        {
            var paragraphContent = new Span();

            var parentContent = paragraph.Content;

            // Fast path for plain text: one Run per child, with no nested spans. Children that are
            // not TextualInlineContent would make the Cast throw.
            if (parentContent.IsOnlyComposedOfTextualContent)
            {
                var runs = parentContent.Children
                    .Cast<TextualInlineContent>()
                    .Select(textualContent => new Run { Text = textualContent.Text });

                paragraphContent.Inlines.AddRange(runs);
            }
            else
            {
                // Mixed content is walked recursively so bold, italic and underline nesting is
                // kept.
                RecursivePopulateSpan(parentContent, paragraphContent);
            }

            return paragraphContent;
        }

        /// <summary>
        /// Builds a mirror of the content tree: a Bold holding "a" and an Italic "b" becomes
        /// Bold{Run "a", Italic{Run "b"}}. Recursion depth follows the nesting depth.
        /// </summary>
        private void RecursivePopulateSpan(CompositeInlineContent parentCompositeContent, Span parentSpan)
        {
            foreach (var child in parentCompositeContent.Children)
            {
                if (child.IsTextualContent)
                {
                    var run = new Run { Text = ((TextualInlineContent)child).Text };
                    parentSpan.Inlines.Add(run);
                }
                else
                {
                    var childCompositeContent = (CompositeInlineContent)child;

                    Span childSpan;

                    switch (childCompositeContent.ContentType)
                    {
                        case InlineContentType.Bold:
                            childSpan = new Bold();
                            break;
                        case InlineContentType.Italic:
                            childSpan = new Italic();
                            break;
                        case InlineContentType.Underline:
                            childSpan = new Underline();
                            break;
                        // A composite of any other type is dropped together with all of its text,
                        // because continue skips the recursion.
                        default:
                            continue;
                    }

                    RecursivePopulateSpan(childCompositeContent, childSpan);
                    parentSpan.Inlines.Add(childSpan);
                }
            }
        }

        private InlineUIContainer WrapInContainer(FrameworkElement elementToWrap, object dataContext = null)
        {
            // Without a data context the element keeps the DataContext it already has.
            if (dataContext != null)
            {
                elementToWrap.DataContext = dataContext;
            }

            var inlineContainer = new InlineUIContainer
            {
                Child = elementToWrap
            };

            return inlineContainer;
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            // An infinite or NaN width, as in a horizontally unconstrained parent, leaves
            // RichTextColumns at its previous size. The height is passed on even when it is
            // infinite.
            if (!double.IsInfinity(availableSize.Width) && !double.IsNaN(availableSize.Width))
            {
                // The RichTextColumns part must exist here, since it is used without a null check
                // once a finite width arrives.
                _richTextColumns.ControlWidth = availableSize.Width;
                _richTextColumns.ControlHeight = availableSize.Height;

                _header?.Maybe(header =>
                {
                    header.Width = availableSize.Width;
                });
                
            }

            return base.MeasureOverride(availableSize);
        }

        #endregion
    }
}

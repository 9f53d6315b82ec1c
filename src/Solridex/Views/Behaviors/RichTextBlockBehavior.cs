/*
 * Builds the blocks of a RichTextBlock from an array of paragraph items and keeps embedded image
 * and video previews sized to the host element. Attach fills the text once, then subscribes to
 * size changes of the host, throttled to half a second on the dispatcher, and resizes every
 * container collected in _inlineImageContainers. UpdateRichTextBlock clears the blocks and creates
 * one Paragraph per item, branching on its media type to ProcessText, ProcessImage or
 * ProcessVideo. The image and video branches add their Grid wrappers to the shared list so later
 * resizes reach them, and size them at once from the host's current ActualWidth and ActualHeight.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Input;

using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;

using ApplicationFramework.Presentation;

using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Views.Behaviors;
using velneNex.Umbrella.Views.Controls;
using velneNex.Umbrella.Views.Extensions;

using Solridex.Business.Entities;
using Solridex.Presentation.Content.Story;

using System.Globalization;
using Solridex.Views.Extensions;

namespace Solridex.Views.Behaviors
{
    public class RichTextBlockBehavior : BehaviorBase<FrameworkElement> 
    {
        /// <summary>
        /// Fixed caps for a video thumbnail's MaxWidth and MaxHeight, since ProcessVideo reads no
        /// size attributes from the item.
        /// </summary>
        private const double YoutubeThumbnailWidth = 480d;
        private const double YoutubeThumbnailHeight = 360d;
        /// <summary>
        /// Used in Math.Min as an upper bound on paragraph LineHeight, not a lower one: an image
        /// 150 high gives 150, one 900 high gives 200.
        /// </summary>
        private const double MinimumImageSize = 200d;
        /// <summary>
        /// Fraction of the host's height that an image or video container may take: a host 1000
        /// high allows a MaxHeight of 600.
        /// </summary>
        private const double MaximumHeightPercentage = 0.6d;
            
        public static readonly DependencyProperty CommentsTemplateProperty = DependencyProperty.Register(
            "CommentsTemplate",
            typeof(DataTemplate),
            typeof(RichTextBlockBehavior),
            new PropertyMetadata(null));

        public DataTemplate CommentsTemplate
        {
            get { return (DataTemplate)GetValue(CommentsTemplateProperty); }
            set { SetValue(CommentsTemplateProperty, value); }
        }

        public static readonly DependencyProperty HyperlinkButtonStyleProperty = DependencyProperty.Register(
           "HyperlinkButtonStyle",
           typeof(Style),
           typeof(RichTextBlockBehavior),
           new PropertyMetadata(null));

        public Style HyperlinkButtonStyle
        {
            get { return (Style)GetValue(HyperlinkButtonStyleProperty); }
            set { SetValue(HyperlinkButtonStyleProperty, value); }
        }

        public static readonly DependencyProperty ImageButtonStyleProperty = DependencyProperty.Register(
           "ImageButtonStyle",
           typeof(Style),
           typeof(RichTextBlockBehavior),
           new PropertyMetadata(null));

        public Style ImageButtonStyle
        {
            get { return (Style)GetValue(ImageButtonStyleProperty); }
            set { SetValue(ImageButtonStyleProperty, value); }
        }

        public static readonly DependencyProperty ImageClickCommandProperty = DependencyProperty.Register(
           "ImageClickCommand",
           typeof(ICommand),
           typeof(RichTextBlockBehavior),
           new PropertyMetadata(null));

        public ICommand ImageClickCommand
        {
            get { return (ICommand)GetValue(ImageClickCommandProperty); }
            set { SetValue(ImageClickCommandProperty, value); }
        }

        /// <summary>
        /// The only property here with a change callback; the other properties are read only when
        /// the blocks are next built.
        /// </summary>
        public static readonly DependencyProperty ParagraphsProperty = DependencyProperty.Register(
            "Paragraphs",
            typeof(ParentedItem<ParagraphInfo, StoryPartItemViewModel>[]),
            typeof(RichTextBlockBehavior),
            new PropertyMetadata(null, ReAttachOnValueChanged));

        public ParentedItem<ParagraphInfo, StoryPartItemViewModel>[] Paragraphs
        {
            get { return (ParentedItem<ParagraphInfo, StoryPartItemViewModel>[])GetValue(ParagraphsProperty); }
            set { SetValue(ParagraphsProperty, value); }
        }

        /// <summary>
        /// Applied to every generated Paragraph and subtracted, left and right, from the host width
        /// when sizing media containers.
        /// </summary>
        public static readonly DependencyProperty ParagraphMarginProperty = DependencyProperty.Register(
           "ParagraphMargin",
           typeof(Thickness),
           typeof(RichTextBlockBehavior),
           new PropertyMetadata(new Thickness(0)));


        public Thickness ParagraphMargin
        {
            get { return (Thickness)GetValue(ParagraphMarginProperty); }
            set { SetValue(ParagraphMarginProperty, value); }
        }

        /// <summary>
        /// Attached to each generated Paragraph with its item's Id, so code holding a Paragraph can
        /// read back which item it came from.
        /// </summary>
        public static readonly DependencyProperty ParagraphIdProperty = DependencyProperty.RegisterAttached(
         "ParagraphId",
         typeof(string),
         typeof(RichTextBlockBehavior),
         new PropertyMetadata(null));

        public static string GetParagraphId(DependencyObject obj)
        {
            return (string)obj.GetValue(ParagraphIdProperty);
        }

        public static void SetParagraphId(DependencyObject obj, string value)
        {
            obj.SetValue(ParagraphIdProperty, value);
        }

        public static readonly DependencyProperty VideoHyperlinkButtonStyleProperty = DependencyProperty.Register(
           "VideoHyperlinkButtonStyle",
           typeof(Style),
           typeof(RichTextBlockBehavior),
           new PropertyMetadata(null));

        public Style VideoHyperlinkButtonStyle
        {
            get { return (Style)GetValue(VideoHyperlinkButtonStyleProperty); }
            set { SetValue(VideoHyperlinkButtonStyleProperty, value); }
        }


        /// <summary>
        /// Builds the content first, so the returned subscription only handles later size changes.
        /// Throttle passes on just the last change after 0.5 s of quiet, on the dispatcher
        /// scheduler. Disposing the returned object ends the resizing, and errors in the stream are
        /// logged rather than thrown.
        /// </summary>
        protected override IDisposable Attach()
        {
            UpdateRichTextBlock();
            return AssociatedObject.ObserveSizeChanged().Throttle(TimeSpan.FromSeconds(0.5), DispatcherScheduler)
                .Subscribe(_ => ResizeInlineMedia(AssociatedObject.ActualWidth, AssociatedObject.ActualHeight, ParagraphMargin), e => this.Log().ErrorIfEnabled(() => "Error while observing sizechanged of associatedobject in richtextblockbehavior", e));
        }
        
        /// <summary>
        /// Reapplies the width and height rules to every container registered by ProcessImage and
        /// ProcessVideo.
        /// </summary>
        private void ResizeInlineMedia(double parentWidth, double parentHeight, Thickness parentMargin)
        {
            _inlineImageContainers.ForEach(image => ResizeInlineImageContainer(parentWidth, parentHeight, image, parentMargin));
        }

        /// <summary>
        /// Width fills the parent minus the horizontal margin and never goes below zero: a parent
        /// 800 wide with margins 20 and 20 gives 760, and a parent 30 wide gives 0 rather than -10.
        /// Only MaxHeight is set, so the container may be shorter than 60% of the parent but not
        /// taller.
        /// </summary>
        private static void ResizeInlineImageContainer(double parentWidth, double parentHeight, FrameworkElement imageContainer, Thickness parentMargin)
        {
            imageContainer.Width = Math.Max(0d, parentWidth - parentMargin.Left - parentMargin.Right);
            imageContainer.MaxHeight = parentHeight * MaximumHeightPercentage;
        }

        /// <summary>
        /// Shared between the build step, which appends containers, and the resize handler, which
        /// iterates over them.
        /// </summary>
        private List<FrameworkElement> _inlineImageContainers = new List<FrameworkElement>();

        public void UpdateRichTextBlock()
        {
            // The host is either a RichTextBlock itself or a RichTextPageList whose cover page
            // holds one; a null at any step in that chain ends the update with nothing changed.
            var richTextBlock = AssociatedObject as RichTextBlock ?? (AssociatedObject as RichTextPageList)?.RootPanel?.CoverPage?.RichTextBlock;
            if (richTextBlock == null) return;

            // Existing blocks are removed so each call rebuilds the content from Paragraphs; a
            // null array leaves the block empty.
            richTextBlock.Blocks.Clear();

            if (Paragraphs != null)
            {
                // Item order in Paragraphs becomes block order. A media type outside the three
                // cases gives an empty paragraph that still carries its margin and Id.
                richTextBlock.Blocks.AddRange(Paragraphs.Select(paragraphItem =>
                {
                    var paragraph = new Paragraph
                    {
                        Margin = ParagraphMargin,
                    };

                    SetParagraphId(paragraph, paragraphItem.Item.Id);

                    switch (paragraphItem.Item.MediaType)
                    {
                        case ParagraphMediaType.Text:
                            ProcessText(paragraph, paragraphItem, CommentsTemplate);
                            break;

                        case ParagraphMediaType.Image:
                            // The current ActualWidth and ActualHeight size the new container at
                            // once. Before the host is laid out these are 0, which leaves width 0
                            // until a size change reaches the resize handler.
                            ProcessImage(paragraph, paragraphItem, ImageClickCommand, ImageButtonStyle, AssociatedObject.ActualWidth, AssociatedObject.ActualHeight, _inlineImageContainers);
                            break;

                        case ParagraphMediaType.Video:
                            ProcessVideo(paragraph, paragraphItem, AssociatedObject.ActualWidth, AssociatedObject.ActualHeight, VideoHyperlinkButtonStyle, _inlineImageContainers);
                            break;
                    }


                    return paragraph;
                }));
            }
        }

        /// <summary>
        /// Text content becomes an inline through ToInline with HyperlinkButtonStyle. A comment
        /// marker is added after it only when the item has comments and a template is set.
        /// </summary>
        private void ProcessText(Paragraph paragraph, ParentedItem<ParagraphInfo, StoryPartItemViewModel> paragraphItem, DataTemplate commentsTemplate)
        {
            paragraph.Inlines.Add(paragraphItem.Item.Content.ToInline(HyperlinkButtonStyle));
            if (paragraphItem.Item.CommentCount > 0 && commentsTemplate != null)
            {
                var container = commentsTemplate.LoadContent() as FrameworkElement;
                // DataContext is the whole ParentedItem, so bindings in the template can reach
                // both the item and its parent view model.
                container.DataContext = paragraphItem;
                
                var inlineCommentCountContainer = new InlineUIContainer
                {
                    Child = container
                };

                paragraph.Inlines.Add(inlineCommentCountContainer);
            }
        }

        /// <summary>
        /// Wraps a preview image in a styled Button inside a Grid, and the Grid is what gets
        /// resized. With no PreviewUrl an empty InlineUIContainer is still added, so the paragraph
        /// exists but shows nothing.
        /// </summary>
        private static void ProcessImage(Paragraph paragraph, ParentedItem<ParagraphInfo, StoryPartItemViewModel> paragraphItem, ICommand imageClickCommand, Style imageButtonStyle, double parentWidth, double parentHeight, List<FrameworkElement> inlineImageContainers)
        {
            var inlineImageContainer = new InlineUIContainer();

            if (paragraphItem.Item.PreviewUrl.HasValue())
            {
                // PreviewUrl must be an absolute URI, otherwise the Uri constructor throws.
                // Uniform stretch keeps the aspect ratio while the image fits within its caps.
                var image = new Image
                {
                    Source = new BitmapImage(new Uri(paragraphItem.Item.PreviewUrl, UriKind.Absolute)),
                    Stretch = Stretch.Uniform,
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    VerticalAlignment = VerticalAlignment.Stretch
                };

                var button = new Button
                {
                    Content = image,
                    Style = imageButtonStyle,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Stretch
                };

                var resizeContainer = new Grid
                    {
                        HorizontalAlignment = HorizontalAlignment.Stretch,
                        VerticalAlignment = VerticalAlignment.Stretch
                    };

                resizeContainer.Children.Add(button);
                inlineImageContainers.Add(resizeContainer);

                int originalWidth = 0;
                int originalHeight = 0;

                // NumberStyles.None accepts digits only, so a missing attribute, a sign, spaces or
                // a decimal point make the parse fail and leave the image uncapped in that
                // dimension. A value of 640 caps the image at 640 wide, so a small original is not
                // stretched past its own size.
                if (int.TryParse(paragraphItem.Item.Attributes.GetValueOrDefault("data-original-width"), NumberStyles.None, CultureInfo.InvariantCulture, out originalWidth))
                {
                    image.MaxWidth = originalWidth;
                }

                if(int.TryParse(paragraphItem.Item.Attributes.GetValueOrDefault("data-original-height"), NumberStyles.None, CultureInfo.InvariantCulture, out originalHeight))
                {
                    image.MaxHeight = originalHeight;
                    // Line height follows the original height up to 200: 120 gives 120, 480 gives
                    // 200.
                    paragraph.LineHeight = Math.Min(MinimumImageSize, originalHeight);
                }

                ResizeInlineImageContainer(parentWidth, parentHeight, resizeContainer, paragraph.Margin);
                
                // Without a command the button is still shown but does nothing on click; with one,
                // the preview URL is passed as the command parameter.
                if (imageClickCommand != null)
                {
                    button.Command = imageClickCommand;
                    button.CommandParameter = paragraphItem.Item.PreviewUrl;
                }

                inlineImageContainer.Child = resizeContainer;
            }

            paragraph.Inlines.Add(inlineImageContainer);
        }

        /// <summary>
        /// Uses the same wrapping as ProcessImage, but a HyperlinkButton navigates to VideoUrl,
        /// which must also be absolute, and the thumbnail is capped at 480 by 360. Its Grid goes
        /// into the same list, so videos resize along with images.
        /// </summary>
        private static void ProcessVideo(Paragraph paragraph, ParentedItem<ParagraphInfo, StoryPartItemViewModel> paragraphItem, double parentWidth, double parentHeight, Style videoHyperlinkButtonStyle, List<FrameworkElement> inlineVideoContainers)
        {
            var inlineVideoContainer = new InlineUIContainer();

            if (paragraphItem.Item.PreviewUrl.HasValue())
            {
                var image = new Image
                {
                    Source = new BitmapImage(new Uri(paragraphItem.Item.PreviewUrl, UriKind.Absolute)),
                    Stretch = Stretch.Uniform,
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    VerticalAlignment = VerticalAlignment.Stretch,
                    MaxWidth = YoutubeThumbnailWidth,
                    MaxHeight = YoutubeThumbnailHeight
                };

                // Always 200 here, since the fixed thumbnail height of 360 exceeds the cap.
                paragraph.LineHeight = Math.Min(MinimumImageSize, YoutubeThumbnailHeight);

                var button = new HyperlinkButton
                {
                    Content = image,
                    Style = videoHyperlinkButtonStyle,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Stretch,
                    NavigateUri = new Uri(paragraphItem.Item.VideoUrl, UriKind.Absolute),
                };

                var resizeContainer = new Grid
                    {
                        HorizontalAlignment = HorizontalAlignment.Stretch,
                        VerticalAlignment = VerticalAlignment.Stretch
                    };

                resizeContainer.Children.Add(button);
                inlineVideoContainers.Add(resizeContainer);

                ResizeInlineImageContainer(parentWidth, parentHeight, resizeContainer, paragraph.Margin);

                inlineVideoContainer.Child = resizeContainer;
            }

            paragraph.Inlines.Add(inlineVideoContainer);
        }
    }
}

/*
 * Lets a hold gesture on a RichTextBlock or its overflow select a paragraph's first span and show
 * a comment popup next to that paragraph. Attach turns Holding events into HandleHoldGesture
 * calls. On Started the span is selected and text selection is switched on. On Completed,
 * ShowPopUp builds a popup from ParagraphCommentPopupTemplate and places it at the paragraph's
 * ParagraphAnchor controls; on Canceled or a failed placement, selection is switched off. The
 * anchor holding the open popup is kept in _currentParagraphAnchor, so that OnPopupClosed can
 * empty it and reset selection.
 */
using System;
using System.Linq;
using Windows.Foundation;
using Windows.UI.Input;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Input;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Views.Behaviors;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Solridex.Views.Controls;

namespace Solridex.Views.Behaviors
{
    public class RichTextSelectionBehavior : BehaviorBase<FrameworkElement>
    {
        /// <summary>
        /// Mirrors the selection state written through CanSelectText.
        /// </summary>
        public static readonly DependencyProperty IsInTextSelectionModeProperty =
            DependencyProperty.Register("IsInTextSelectionMode", typeof (bool),
                typeof (RichTextSelectionBehavior), new PropertyMetadata(false));

        /// <summary>
        /// Its content must be a Popup, since ShowPopUp casts the result of LoadContent to one; a
        /// null template means no popup is shown.
        /// </summary>
        public static readonly DependencyProperty ParagraphCommentPopupTemplateProperty =
            DependencyProperty.Register("ParagraphCommentPopupTemplate", typeof (DataTemplate),
                typeof (RichTextSelectionBehavior), new PropertyMetadata(null));

        public static readonly new DependencyProperty VerticalPopupOffsetProperty =
            DependencyProperty.Register("VerticalPopupOffset", typeof (double), typeof (RichTextSelectionBehavior),
                new PropertyMetadata(0.0));

        /// <summary>
        /// The anchor whose PopupTarget hosts the open popup, set only after a successful
        /// placement.
        /// </summary>
        private ParagraphAnchor _currentParagraphAnchor;

        public bool IsInTextSelectionMode
        {
            get { return (bool) GetValue(IsInTextSelectionModeProperty); }
            set { SetValue(IsInTextSelectionModeProperty, value); }
        }

        public DataTemplate ParagraphCommentPopupTemplate
        {
            get { return (DataTemplate) GetValue(ParagraphCommentPopupTemplateProperty); }
            set { SetValue(ParagraphCommentPopupTemplateProperty, value); }
        }

        public new double VerticalPopupOffset
        {
            get { return (double) GetValue(VerticalPopupOffsetProperty); }
            set { SetValue(VerticalPopupOffsetProperty, value); }
        }

        /// <summary>
        /// A write-only switch that keeps the block's IsTextSelectionEnabled and
        /// IsInTextSelectionMode equal; with no parent RichTextBlock it does nothing.
        /// </summary>
        private bool CanSelectText
        {
            set
            {
                ParentRichTextBlock.Maybe(
                    parentRichTextBlock =>
                    {
                        parentRichTextBlock.IsTextSelectionEnabled = value;
                        IsInTextSelectionMode = value;
                    });
            }
        }

        /// <summary>
        /// Recomputed on every read from AssociatedObject.
        /// </summary>
        private RichTextBlock ParentRichTextBlock
        {
            get { return GetParentRichTextBlock(AssociatedObject); }
        }

        protected override IDisposable Attach()
        {
            var disposables = new CompositeDisposable();

            // Holding events arrive on the DispatcherScheduler, so the handlers can touch UI
            // elements, and disposing the returned composite removes the handler. An error is only
            // logged and ends the subscription, after which further holds are ignored.
            Observable
                .FromEventPattern<HoldingEventHandler, HoldingRoutedEventArgs>(
                    h => AssociatedObject.Holding += h,
                    h => AssociatedObject.Holding -= h,
                    DispatcherScheduler)
                .Subscribe(HandleHoldGesture, e => this.Log()
                    .Error("An error occurred in {0}'s Holding subscription."
                        .InvariantCultureFormat(nameof(RichTextSelectionBehavior))))
                .DisposeWith(disposables);

            return disposables;
        }

        /// <summary>
        /// An overflow resolves to its ContentSource, the RichTextBlock whose text it continues;
        /// any other element gives null.
        /// </summary>
        private RichTextBlock GetParentRichTextBlock(FrameworkElement target)
        {
            var richTextBlock = target as RichTextBlock;
            var richTextBlockOverflow = target as RichTextBlockOverflow;

            if (richTextBlock == null)
            {
                return richTextBlockOverflow == null ? null : richTextBlockOverflow.ContentSource;
            }

            return richTextBlock;
        }

        /// <summary>
        /// Maps the hold point to a text position in whichever container was held. It then returns
        /// the first paragraph of the parent RichTextBlock whose range contains the inline owning
        /// that position, or null when the position has no Inline parent.
        /// </summary>
        private Paragraph GetTargetedInlineParagraph(HoldingRoutedEventArgs args)
        {
            var richTextBlock = AssociatedObject as RichTextBlock;
            var richTextBlockOverflow = AssociatedObject as RichTextBlockOverflow;

            TextPointer textPointerAtHoldPoint;

            if (richTextBlock != null)
            {
                var holdPoint = args.GetPosition(richTextBlock);
                textPointerAtHoldPoint = richTextBlock.GetPositionFromPoint(holdPoint);
            }
            else if (richTextBlockOverflow != null)
            {
                var holdPoint = args.GetPosition(richTextBlockOverflow);
                textPointerAtHoldPoint =
                    richTextBlockOverflow.GetPositionFromPoint(holdPoint);
            }
            else
            {
                return null;
            }

            var parentInlineElement = textPointerAtHoldPoint.Parent as Inline;

            if (parentInlineElement == null)
            {
                return null;
            }

            // Paragraphs are searched in the parent block even when the hold was on an overflow,
            // because the overflow's text belongs to that block.
            return ParentRichTextBlock
                .Blocks
                .Cast<Paragraph>()
                .FirstOrDefault(paragraph => IsElementContainedInParagraph(parentInlineElement, paragraph));
        }

        /// <summary>
        /// Compares offsets inclusively: a paragraph spanning offsets 10 to 40 contains an inline
        /// from 12 to 20, but not one from 35 to 45.
        /// </summary>
        private bool IsElementContainedInParagraph(Inline inlineContent, Paragraph paragraph)
        {
            return paragraph.ElementStart.Offset <= inlineContent.ContentStart.Offset &&
                   inlineContent.ContentEnd.Offset <= paragraph.ElementEnd.Offset;
        }

        private void HandleHoldGesture(EventPattern<HoldingRoutedEventArgs> eventArgs)
        {
            var args = eventArgs.EventArgs;

            // Holds whose original source is a child element rather than a text container itself
            // are ignored.
            var targetElementIsRichTextContainer = args.OriginalSource is RichTextBlock ||
                                                   args.OriginalSource is RichTextBlockOverflow;
            var parentRichTextBlock = ParentRichTextBlock;

            if (!targetElementIsRichTextContainer || parentRichTextBlock == null)
            {
                return;
            }

            // Resolved before the switch, so every holding state works on the same paragraph.
            var targetInlineParagraph = GetTargetedInlineParagraph(args);

            switch (args.HoldingState)
            {
                case HoldingState.Started:
                    OnHoldingStarted(parentRichTextBlock, targetInlineParagraph);
                    break;
                case HoldingState.Completed:
                    OnHoldingCompleted(targetInlineParagraph);
                    break;
                // A canceled hold drops any selection made on Started.
                case HoldingState.Canceled:
                    CanSelectText = false;
                    break;
            }
        }

        /// <summary>
        /// Selects the whole first Span of the paragraph; paragraphs without a Span leave selection
        /// unchanged.
        /// </summary>
        private void OnHoldingStarted(RichTextBlock parentRichTextBlock, Paragraph targetInlineParagraph)
        {
            var targetSpan = targetInlineParagraph == null
                ? null
                : targetInlineParagraph.Inlines.OfType<Span>().FirstOrDefault();

            if (targetSpan != null)
            {
                CanSelectText = true;
                parentRichTextBlock.Select(targetSpan.ContentStart, targetSpan.ContentEnd);
            }
        }

        /// <summary>
        /// Selection stays on only while a popup is shown, and the popup's Closed handler turns it
        /// off later.
        /// </summary>
        private void OnHoldingCompleted(Paragraph targetInlineParagraph)
        {
            if (targetInlineParagraph == null || !ShowPopUp(targetInlineParagraph))
            {
                CanSelectText = false;
            }
        }

        /// <summary>
        /// Tries the paragraph-start anchor first, then the end anchor. Both a popup and a start
        /// anchor are needed, so a paragraph with only an end anchor gets no popup. Closed is
        /// hooked only on success.
        /// </summary>
        private bool ShowPopUp(Paragraph targetInlineParagraph)
        {
            var popup = (Popup) ParagraphCommentPopupTemplate?.LoadContent();

            var paragraphAnchors = GetParagraphAnchors(targetInlineParagraph);

            var paragraphStartAnchor =
                paragraphAnchors.FirstOrDefault(anchor => anchor.Location == ParagraphAnchorLocation.ParagraphStart);

            var paragraphEndAnchor =
                paragraphAnchors.FirstOrDefault(anchor => anchor.Location == ParagraphAnchorLocation.ParagraphEnd);

            if (popup == null || paragraphStartAnchor == null)
            {
                return false;
            }

            var succeeded = false;
            Point paragraphStartLocation;

            // Also records where the popup landed at the start anchor; that point bounds the end
            // placement horizontally even when this attempt fails.
            succeeded |= TryPlacingPopupAtParagraphStart(popup, paragraphStartAnchor, out paragraphStartLocation);

            if (!succeeded && paragraphEndAnchor != null)
            {
                succeeded |= TryPlacingPopupAtParagraphEnd(popup, paragraphEndAnchor, paragraphStartLocation);
            }

            if (succeeded)
            {
                popup.Closed += OnPopupClosed;
            }

            return succeeded;
        }

        /// <summary>
        /// Opens the popup in the anchor so layout yields its window position, then keeps it only
        /// if lifting it by its own height stays on screen. For example, an anchor at Y 120 with a
        /// child height of 80 gives 40, so it is accepted with VerticalOffset -80. An anchor at Y
        /// 50 gives -30, so the popup is removed again.
        /// </summary>
        private bool TryPlacingPopupAtParagraphStart(Popup popup, ParagraphAnchor paragraphStartAnchor,
            out Point paragraphStartLocation)
        {
            OpenPopupAtAnchor(paragraphStartAnchor, popup);

            var paragraphAnchorLocation = GetPositionRelativeToWindow(popup);
            paragraphStartLocation = paragraphAnchorLocation;

            var heightMaintenanceFactor = -((popup.Child as FrameworkElement)?.ActualHeight ?? 0);
            var screenWidth = Window.Current.Bounds.Width;

            // X is checked against the window width without the popup's width, so only the left
            // edge must lie within the window.
            if (paragraphAnchorLocation.Y + heightMaintenanceFactor >= 0 &&
                paragraphAnchorLocation.X >= 0 &&
                paragraphAnchorLocation.X <= screenWidth)
            {
                popup.VerticalOffset = heightMaintenanceFactor;
                _currentParagraphAnchor = paragraphStartAnchor;
                return true;
            }

            RemovePopupAtAnchor(paragraphStartAnchor, popup);
            return false;
        }

        /// <summary>
        /// Always succeeds, placing the popup below the end anchor by the anchor's height. It is
        /// right-aligned to the anchor unless that would start left of the paragraph start. For
        /// example, an end X of 300, a width of 200 and a start X of 50 give offset -200; with a
        /// start X of 150 the offset becomes 150 - 300 = -150, aligning the left edge with the
        /// start.
        /// </summary>
        private bool TryPlacingPopupAtParagraphEnd(Popup popup, ParagraphAnchor pargraphEndAnchor,
            Point paragraphStartLocation)
        {
            OpenPopupAtAnchor(pargraphEndAnchor, popup);

            var popupChild = popup.Child as FrameworkElement;
            var paragraphAnchorLocation = GetPositionRelativeToWindow(popup);


            popup.VerticalOffset = pargraphEndAnchor.Height;

            var widthMaintenanceFactor = -(popupChild?.ActualWidth ?? 0);

            if (paragraphAnchorLocation.X + widthMaintenanceFactor >= paragraphStartLocation.X)
            {
                popup.HorizontalOffset = widthMaintenanceFactor;
            }
            else
            {
                popup.HorizontalOffset = paragraphStartLocation.X - paragraphAnchorLocation.X;
            }

            _currentParagraphAnchor = pargraphEndAnchor;

            return true;
        }


        /// <summary>
        /// The popup becomes the child of the anchor's PopupTarget, so its position follows the
        /// anchor. UpdateLayout makes ActualWidth, ActualHeight and the visual transform valid at
        /// once.
        /// </summary>
        private void OpenPopupAtAnchor(ParagraphAnchor targetAnchor, Popup popup)
        {
            targetAnchor.PopupTarget.Child = popup;
            popup.IsOpen = true;

            popup.UpdateLayout();
        }

        /// <summary>
        /// Undoes OpenPopupAtAnchor, so a failed start placement leaves that anchor empty before
        /// the end attempt.
        /// </summary>
        private void RemovePopupAtAnchor(ParagraphAnchor targetAnchor, Popup popup)
        {
            targetAnchor.PopupTarget.Child = null;
            popup.IsOpen = false;
        }

        /// <summary>
        /// Ends selection mode, empties the anchor that held the popup and unhooks itself from that
        /// popup.
        /// </summary>
        private void OnPopupClosed(object sender, object o)
        {
            CanSelectText = false;

            if (_currentParagraphAnchor?.PopupTarget != null)
            {
                _currentParagraphAnchor.PopupTarget.Child = null;
            }

            var popup = sender as Popup;

            if (popup != null)
            {
                popup.Closed -= OnPopupClosed;
            }
        }

        /// <summary>
        /// Transforming to null gives coordinates relative to the app window, taken at the
        /// element's top-left corner.
        /// </summary>
        private Point GetPositionRelativeToWindow(FrameworkElement element)
        {
            return element.TransformToVisual(null).TransformPoint(new Point(0, 0));
        }

        /// <summary>
        /// Collects the ParagraphAnchor controls hosted in the paragraph's InlineUIContainers, in
        /// inline order; returns null for a null paragraph.
        /// </summary>
        private ParagraphAnchor[] GetParagraphAnchors(Paragraph paragraph)
        {
            return paragraph?.Inlines
                .OfType<InlineUIContainer>()
                .Select(container => container.Child)
                .OfType<ParagraphAnchor>()
                .ToArray();
        }
    }
}

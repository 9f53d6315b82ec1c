namespace ApplicationFramework.Behaviors
{
    using System;
    using System.Reactive.Linq;

    using velneNex.Umbrella.Extensions;
    using velneNex.Umbrella.Logging;
    using velneNex.Umbrella.Views.Behaviors;
    using velneNex.Umbrella.Views.Extensions;

    using Windows.Foundation;
    using Windows.UI;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;
    using Windows.UI.Xaml.Documents;
    using Windows.UI.Xaml.Input;
    using Windows.UI.Xaml.Media;

    /// <summary>
    /// Highlights one paragraph of a RichTextBlock on hold or double-tap, and clears it on the next
    /// tap. When attached to a RichTextBlockOverflow, hit tests use the overflow while the
    /// selection state lives on this behavior.
    /// </summary>
    public class RichTextBlockSelectionBehavior : BehaviorBase<FrameworkElement>
    {
        /// <summary>
        ///     Dependency property that backs <see cref="Foreground" />.
        /// </summary>
        public static readonly DependencyProperty ForegroundProperty = DependencyProperty.Register(
            "Foreground",
            typeof(Brush),
            typeof(RichTextBlockSelectionBehavior),
            new PropertyMetadata(null));

        /// <summary>
        ///     Dependency property that backs <see cref="SelectionForeground" />.
        /// </summary>
        public static readonly DependencyProperty SelectionForegroundProperty = DependencyProperty.Register(
            "SelectionForeground",
            typeof(Brush),
            typeof(RichTextBlockSelectionBehavior),
            new PropertyMetadata(new SolidColorBrush(Colors.DodgerBlue)));

        /// <summary>
        ///     Dependency property that backs <see cref="SelectedParagraph" />.
        /// </summary>
        public static readonly DependencyProperty SelectedParagraphProperty = DependencyProperty.Register(
            "SelectedParagraph",
            typeof(Paragraph),
            typeof(RichTextBlockSelectionBehavior),
            new PropertyMetadata(
                null,
                OnSelectedParagraphPropertyChanged));

        /// <summary>
        ///     Gets or sets the foreground brush for plain text.
        /// </summary>
        public Brush Foreground
        {
            get { return (Brush)GetValue(ForegroundProperty); }
            set { SetValue(ForegroundProperty, value); }
        }

        /// <summary>
        ///     Gets or sets the foreground brush for the selected text.
        /// </summary>
        public Brush SelectionForeground
        {
            get { return (Brush)GetValue(SelectionForegroundProperty); }
            set { SetValue(SelectionForegroundProperty, value); }
        }

        /// <summary>
        ///     Gets or sets the selected paragraph.
        /// </summary>
        public Paragraph SelectedParagraph
        {
            get { return (Paragraph)GetValue(SelectedParagraphProperty); }
            set { SetValue(SelectedParagraphProperty, value); }
        }
        
        /// <summary>
        /// Changes affected Paragraph's Foreground property.
        /// </summary>
        /// <param name="d">The dependency object on which the property changed.</param>
        /// <param name="e">Data about the changed event.</param>
        private static void OnSelectedParagraphPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as RichTextBlockSelectionBehavior).Maybe(behavior =>
            {
                // Only transitions to or from null change colours. Going straight from one
                // paragraph to another leaves both brushes as they are, which is why
                // UpdateSelection always clears before a new selection.
                if (e.OldValue != null && e.NewValue == null)
                {
                    var oldParagraph = e.OldValue as Paragraph;
                    // The plain brush is applied when set. Otherwise the paragraph's own
                    // Foreground is cleared so it reverts to its inherited value.
                    if (behavior.Foreground != null)
                    {
                        oldParagraph.Foreground = behavior.Foreground;
                    }
                    else
                    {
                        oldParagraph.ClearValue(TextElement.ForegroundProperty);
                    }
                }
                else if (e.OldValue == null && e.NewValue != null)
                {
                    // The new value is read back through the property, which already holds
                    // e.NewValue at this point.
                    behavior.SelectedParagraph.Foreground = behavior.SelectionForeground;
                }
            });
        }

        /// <summary>
        /// Perform all of the required infrastructure and subscriptions necessary to implement the
        ///             behavior or action.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.IDisposable" /> that cleans up the <seealso cref="M:Attach" /> method.
        /// </returns>
        protected override IDisposable Attach()
        {
            // A null result here means the behavior is attached to the main RichTextBlock, not an
            // overflow.
            var childOverflow = this.AssociatedObject as RichTextBlockOverflow;
            var richTextBlock = this.AssociatedObject as RichTextBlock ?? childOverflow?.ContentSource;
            // Anything other than a RichTextBlock, or an overflow with no ContentSource, cannot be
            // hit tested for paragraphs.
            if (richTextBlock == null)
            {
                throw new NotSupportedException("The RichTextBlockSelectionBehavior must be attached to either a RichTextBlock or a RichTextBlockOverflow.");
            }
            else if (childOverflow == null)
            {
                // Only the primary block resets the selection and turns on the gestures. Overflow
                // instances reuse what the primary block set up.
                this.SelectedParagraph = null;
                richTextBlock.IsHoldingEnabled = true;
                richTextBlock.IsDoubleTapEnabled = true;
            }
            
            return new System.Reactive.Disposables.CompositeDisposable(
                this.SubscribeToHoldingForSelectionActivation(this.AssociatedObject, richTextBlock, childOverflow),
                this.SubscribeToRichTextBlockTapped(this.AssociatedObject, richTextBlock, childOverflow));
        }

        private IDisposable SubscribeToRichTextBlockTapped(FrameworkElement element, RichTextBlock richTextBlock, RichTextBlockOverflow richTextBlockOverflow)
        {
            // Handled is set for every tap while a selection exists, including taps that are then
            // filtered out, so no other tap handler sees them.
            return FrameworkElementExtensions.FromEventPattern<TappedEventHandler, TappedRoutedEventArgs>(h => element.Tapped += h, h => element.Tapped -= h, element).Do(args =>
            {
                // Listen to the tapped event if the selected paragraph exists.  This "locks" tapped event and allows us only
                // to deselect via a tap.  This solves the problem whereby tapping on a different paragraph selects it without
                // deselecting the first.
                args.EventArgs.Handled = SelectedParagraph != null;
            })
            .Where(_ => SelectedParagraph != null)
            .Select(args => args.EventArgs.GetPosition(element))
            .Do(position => UpdateSelection(richTextBlock, richTextBlockOverflow, position))
            .Subscribe(
                _ => { },
                error => this.Log().ErrorIfEnabled(() => "Observing Tapped event on RichTextBlock.", error));
        }

        private IDisposable SubscribeToHoldingForSelectionActivation(FrameworkElement element, RichTextBlock richTextBlock, RichTextBlockOverflow richTextBlockOverflow)
        {
            // Hold and double-tap are merged, so either gesture toggles the selection through the
            // same path.
            return Observable
                .Merge(
                    this.ObserveHolding(element).Select(args => args.GetPosition(element)),
                    this.ObserveDoubleTapped(element).Select(args => args.GetPosition(element)))
                .Do(position => UpdateSelection(richTextBlock, richTextBlockOverflow, position))
                .Subscribe(
                    args => { },
                    error => this.Log().ErrorIfEnabled(() => "Observing Holding or DoubleTapped event on RichTextBlock.", error));
        }

        private void UpdateSelection(RichTextBlock richTextBlock, RichTextBlockOverflow richTextBlockOverflow, Point position)
        {
            // An overflow maps points within its own layout, so its pointer is preferred over the
            // source block's.
            var pointer = richTextBlockOverflow?.GetPositionFromPoint(position) ?? richTextBlock.GetPositionFromPoint(position);
            var paragraph = this.FindParagraph(pointer);                

            // A hit outside any paragraph, or any hit while a paragraph is already selected,
            // clears the selection. Selecting a new paragraph therefore takes two gestures.
            if (SelectedParagraph == null && paragraph != null)
            {
                // There is no existing paragraph selection, so we'll select this one.
                SelectedParagraph = paragraph;
            }
            else
            {
                // Once a paragraph has been selected, no new paragraphs can be selected.  When we are in this state,
                // tapping the paragraph selection will deselect it.
                SelectedParagraph = null;
            }
        }

        private IObservable<HoldingRoutedEventArgs> ObserveHolding(FrameworkElement element)
        {
            // Holding fires again when it completes or is cancelled. Keeping only Started gives
            // one toggle per hold.
            return Extensions.UIElementExtensions.ObserveHolding(element, useCapture: true)
                .Where(args => args.HoldingState == Windows.UI.Input.HoldingState.Started);
        }

        private IObservable<DoubleTappedRoutedEventArgs> ObserveDoubleTapped(FrameworkElement element)
        {
            return Extensions.UIElementExtensions.ObserveDoubleTapped(element, useCapture: true);
        }

        /// <summary>
        /// Walks up nested inlines, for example a Run inside a Bold inside a Paragraph, until it
        /// reaches the owning paragraph. It returns null if the chain ends without one.
        /// </summary>
        private Paragraph FindParagraph(TextPointer pointer)
        {
            var inline = pointer.Parent as Inline;
            var paragraph = pointer.Parent as Paragraph;

            while (inline != null && paragraph == null)
            {
                paragraph = inline.ElementStart.Parent as Paragraph;
                inline = inline.ElementStart.Parent as Inline;
            }

            return paragraph;
        }
    }
}

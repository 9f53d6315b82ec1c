/*
 * Turns a TextBox into a single-word entry field: pressing Space or Enter copies the box's current
 * text into StoryTag, and any change to StoryTag is written back into the box. Since StoryTag's
 * change callback sets the text again, a key press round-trips the same string into the box.
 */
namespace ApplicationFramework.Behaviors
{
    using System;
    using System.Reactive.Linq;

    using ApplicationFramework.Extensions;

    using velneNex.Umbrella.Extensions;
    using velneNex.Umbrella.Views.Behaviors;

    using Windows.System;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;
    using Windows.UI.Xaml.Input;

    public class TextBoxWordBehavior : BehaviorBase<TextBox>
    {
        #region StoryTagProperty
        public static readonly DependencyProperty StoryTagProperty = DependencyProperty.Register(
           "StoryTag",
           typeof(string),
           typeof(TextBoxWordBehavior),
           new PropertyMetadata(null, OnStoryTagChanged));

        public string StoryTag
        {
            get { return (string)GetValue(StoryTagProperty); }
            set { SetValue(StoryTagProperty, value); }
        }

        private static void OnStoryTagChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as TextBoxWordBehavior).Maybe(textBoxBehavior =>
            {
                // A StoryTag set before the behavior is attached is not pushed into the box; it
                // reaches the text only on a later change.
                if (textBoxBehavior.AssociatedObject != null)
                {
                    // Null is written as an empty string, so clearing StoryTag empties the box.
                    textBoxBehavior.AssociatedObject.Text = (string)e.NewValue ?? "";
                }
            });
        }
        #endregion StoryTagProperty

        protected override IDisposable Attach()
        {
            return this.AssociatedObject.ObserveKeyDown()
                .Where(ep => ep.Key == VirtualKey.Space || ep.Key == VirtualKey.Enter)
                .Subscribe(
                    eventArgs =>
                        {
                            this.StoryTag = this.AssociatedObject.Text;
                            // Marking the key handled stops the event from routing further up the
                            // tree.
                            eventArgs.Handled = true;
                        },
                    exception => this.Log().Error("An error occurred in TextBoxSpaceCommand KeyDown subscription.", exception));
        }
    }
}

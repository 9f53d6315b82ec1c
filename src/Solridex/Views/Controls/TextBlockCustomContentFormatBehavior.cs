/*
 * Fills a TextBlock's inlines from the TextFormat string. Each numbered placeholder such as {0} is
 * replaced by the inline at that index in FormatElements, and the text around placeholders becomes
 * plain Runs. Formatting runs once, on Attach; TextFormat has no change callback here.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reactive.Disposables;
using System.Text.RegularExpressions;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Markup;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Views.Behaviors;

namespace Solridex.Views.Controls
{
    /// <summary>
    /// Inlines written as XAML children of the behavior are collected into FormatElements.
    /// </summary>
    [ContentProperty(Name = "FormatElements")]
    public class TextBlockCustomContentFormatBehavior : BehaviorBase<TextBlock>
    {
        public static readonly DependencyProperty TextFormatProperty = DependencyProperty.Register(
            "TextFormat",
            typeof(string),
            typeof(TextBlockCustomContentFormatBehavior),
            new PropertyMetadata(""));
        public string TextFormat
        {
            get
            {
                return (string)this.GetValue(TextFormatProperty);
            }

            set
            {
                this.SetValue(TextFormatProperty, value);
            }
        }

        public static readonly DependencyProperty FormatElementsProperty = DependencyProperty.Register(
            "FormatElements",
            typeof(List<Inline>),
            typeof(TextBlockCustomContentFormatBehavior),
            new PropertyMetadata(null));
        public List<Inline> FormatElements
        {
            get
            {
                return (List<Inline>)this.GetValue(FormatElementsProperty);
            }

            private set
            {
                this.SetValue(FormatElementsProperty, value);
            }
        }
        
        protected override IDisposable Attach()
        {
            this.CreateFormattedElements();
            return Disposable.Empty;
        }

        public TextBlockCustomContentFormatBehavior()
            : base()
        {
            // Each instance gets its own list; a list given as the metadata default would be
            // shared by every instance.
            this.FormatElements = new List<Inline>();
        }

        /// <summary>
        /// Example: "Hi {0}, see {1}!" gives Run "Hi ", FormatElements[0], Run ", see ",
        /// FormatElements[1], Run "!".
        /// </summary>
        private void CreateFormattedElements()
        {
            if (this.AssociatedObject == null)
            {
                // We don't have an associated object yet - we can't format until we have one!
                return;
            }

            this.AssociatedObject.Inlines.Clear();
            string text = this.TextFormat;
            // The pattern is anchored to the start of the remaining text with a lazy prefix, so
            // each match ends at the first placeholder. The braces are doubled to survive
            // formatting. Because "." does not match a newline, a newline before a placeholder
            // makes all of the remaining text a single Run.
            string regexString = "^(?<{0}>.*?)\\{{(?<{1}>\\d+)\\}}".InvariantCultureFormat("prefix", "formatIndex");

            while (text.Length > 0)
            {
                var match = Regex.Match(text, regexString);

                if (match.Success)
                {
                    var prefix = match.Groups["prefix"].Value;
                    // The index must be within FormatElements, and the indexes need not appear in
                    // order.
                    int formatIndex = int.Parse(match.Groups["formatIndex"].Value, System.Globalization.CultureInfo.InvariantCulture);

                    if (!prefix.IsNullOrEmpty())
                    {
                        var prerun = new Run() { Text = prefix };
                        this.AssociatedObject.Inlines.Add(prerun);
                    }

                    this.AssociatedObject.Inlines.Add(this.FormatElements[formatIndex]);

                    // Drops the consumed prefix and placeholder, so the next match starts right
                    // after them.
                    text = text.Remove(0, match.Value.Length);
                }
                else if (!text.IsNullOrEmpty())
                {
                    var postrun = new Run() { Text = text };
                    this.AssociatedObject.Inlines.Add(postrun);
                    return;
                }
            }
        }
    }
}

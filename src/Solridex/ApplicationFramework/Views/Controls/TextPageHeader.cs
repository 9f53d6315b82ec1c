using System.Windows.Input;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace ApplicationFramework.Views.Controls
{
    /// <summary>
    /// The text page header, with a title and an Ok button.
    /// </summary>
    public class TextPageHeader : Windows.UI.Xaml.Controls.Control
    {
        /// <summary>
        /// The title.
        /// </summary>
        public object Title
        {
            // Title is typed as object, so any content works; TitleTemplate decides how a
            // non-string value is displayed.
            get { return GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        /// <summary>
        /// The title template.
        /// </summary>
        public DataTemplate TitleTemplate
        {
            // Null by default, which leaves rendering of Title to the control template.
            get { return (DataTemplate)GetValue(TitleTemplateProperty); }
            set { SetValue(TitleTemplateProperty, value); }
        }

        /// <summary>
        /// The confirm command.
        /// </summary>
        public ICommand ConfirmCommand
        {
            // The cast yields null when nothing is bound, so the template must tolerate a missing
            // command.
            get { return (ICommand) GetValue(ConfirmCommandProperty); }
            set { SetValue(ConfirmCommandProperty, value); }
        }

        /// <summary>
        /// The Title dependency property.
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(object), typeof(TextPageHeader), new PropertyMetadata(null));

        /// <summary>
        /// The Title template <see cref="Windows.UI.Xaml.DependencyProperty"/>.
        /// </summary>
        public static readonly DependencyProperty TitleTemplateProperty = DependencyProperty.Register(
            "TitleTemplate",
            typeof(DataTemplate),
            typeof(TextPageHeader),
            new PropertyMetadata(null));

        /// <summary>
        /// The Confirm command <see cref="Windows.UI.Xaml.DependencyProperty"/>
        /// </summary>
        public static readonly DependencyProperty ConfirmCommandProperty = DependencyProperty.Register(
            "ConfirmCommand",
            typeof(ICommand),
            typeof(TextPageHeader),
            new PropertyMetadata(null));
    }
}

/*
 * A templated header control that exposes a title, a command and an opened flag as dependency
 * properties for its template to bind. It holds no logic of its own.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using System.Windows.Input;

namespace ApplicationFramework.Views.Controls
{
    public class PickerPageHeader : Control
    {
        /// <summary>
        /// Defaults to an empty string rather than null, so bindings see "" until a title is set.
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            nameof(Title), typeof(string), typeof(PickerPageHeader), new PropertyMetadata(""));

        public string Title
        {
            get { return (string)this.GetValue(TitleProperty); }
            set { this.SetValue(TitleProperty, value); }
        }

        /// <summary>
        /// Null by default, so a template bound to it has no command to run until one is assigned.
        /// </summary>
        public static readonly DependencyProperty PickerCommandProperty = DependencyProperty.Register(
            nameof(PickerCommand), typeof(ICommand), typeof(PickerPageHeader), new PropertyMetadata(null));

        public ICommand PickerCommand
        {
            get { return (ICommand)this.GetValue(PickerCommandProperty); }
            set { this.SetValue(PickerCommandProperty, value); }
        }

        /// <summary>
        /// Defaults to false. Nothing in this class changes it, so a binding or the caller has to
        /// set it.
        /// </summary>
        public static readonly DependencyProperty IsPickerOpenedProperty = DependencyProperty.Register(
            nameof(IsPickerOpened), typeof(bool), typeof(PickerPageHeader), new PropertyMetadata(false));

        public bool IsPickerOpened
        {
            get { return (bool)this.GetValue(IsPickerOpenedProperty); }
            set { this.SetValue(IsPickerOpenedProperty, value); }
        }
    }
}

/*
 * A TextBox with one added bool dependency property, IsLoading, which defaults to false. Nothing
 * in the class reacts to IsLoading.
 */
using System.Diagnostics.CodeAnalysis;
using velneNex.Umbrella.Views;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Automation.Peers;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;

namespace ApplicationFramework.Views.Controls
{
    public class LoadingIndicatorTextBox : TextBox
    {
        /// <summary>
        /// Its name comes from nameof, so renaming the wrapper keeps the registration in step.
        /// </summary>
        public static readonly DependencyProperty IsLoadingProperty = DependencyProperty.Register(
            nameof(IsLoading), typeof(bool), typeof(LoadingIndicatorTextBox), new PropertyMetadata(false));

        public bool IsLoading
        {
            get { return (bool)this.GetValue(IsLoadingProperty); }
            set { this.SetValue(IsLoadingProperty, value); }
        }
    }
}

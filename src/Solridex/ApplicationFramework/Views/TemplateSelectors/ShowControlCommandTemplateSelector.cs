using velneNex.Umbrella.Presentation.Messaging.Show;
using velneNex.Umbrella.Services.Messaging;
using velneNex.Umbrella.Views.Controls;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace ApplicationFramework.Views.TemplateSelectors
{
    /// <summary>
    /// Data template selector for ShowControl commands (requires MessagingCommand item).
    /// </summary>
    /// <example>
    /// if item is <see cref="MessagingResult.Ok"/> category ('Ok') ShowControl command...
    ///
    /// <code>
    /// <control:ShowControl Command="{Binding MessagingCommands}">
    ///     <control:ShowControl.ContentTemplate>
    ///         <DataTemplate>
    ///             <Grid>
    ///                 <Border Width="36"
    ///                         Height="36"
    ///                         Margin="12,0,12,0"
    ///                         HorizontalAlignment="Center"
    ///                         BorderBrush="Black"
    ///                         Background="White"
    ///                         BorderThickness="1"
    ///                         CornerRadius="18">
    ///                     <TextBlock Foreground="Black"
    ///                                FontWeight="Bold"
    ///                                HorizontalAlignment="Stretch"
    ///                                Text="{Binding MessagingAction, Converter={converter:NameConverter}}"
    ///                                TextWrapping="Wrap"
    ///                                VerticalAlignment="Center"
    ///                                TextAlignment="Center" />
    ///                 </Border>
    ///             </Grid>
    ///         </DataTemplate>
    ///     </control:ShowControl.ContentTemplate>
    /// </control:ShowControl>
    /// </code>
    /// </example>
    public class ShowControlCommandTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Gets or sets the 'Ok' command category data template.
        /// </summary>
        /// <value>The 'Ok' marker template.</value>
        public DataTemplate OkTemplate { get; set; }

        /// <summary>
        /// Gets or sets the 'Cancel' command category data template.
        /// </summary>
        /// <value>The 'Cancel' marker template</value>
        public DataTemplate CancelTemplate { get; set; }

        /// <summary>
        /// Selects the template.
        /// </summary>
        /// <returns>The template.</returns>
        /// <param name="item">An instance of MessagingCommand.</param>
        /// <param name="container">Passed to base method.</param>
        protected override DataTemplate SelectTemplateCore(object item, DependencyObject container)
        {
            // The container is ignored, so both overloads pick templates by the same rule.
            return this.SelectTemplateCore(item);
        }

        /// <summary>
        /// Selects the template.
        /// </summary>
        /// <returns>The template.</returns>
        /// <param name="item">An instance of MessagingCommand.</param>
        protected override DataTemplate SelectTemplateCore(object item)
        {
            // A failed cast gives null rather than throwing, which routes to the base selector.
            var command = item as MessagingCommand;

            // Only MessagingResult.Ok maps to OkTemplate. Every other action gets CancelTemplate,
            // not just Cancel. Items that are not a MessagingCommand fall back to the base
            // selection.
            return command == null ? base.SelectTemplateCore(item) :
                (command.MessagingAction == MessagingResult.Ok ? this.OkTemplate : this.CancelTemplate);
        }
    }
}

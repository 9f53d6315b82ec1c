namespace Solridex.Solridex_WPA81_XamlTypeInfo
{
    internal partial class XamlTypeInfoProvider
    {
        private
 object get_213_PasswordBoxBehavior_Password (object
 instance)
        {
            return (global::velneNex.Umbrella.Views.Behaviors.PasswordBoxBehavior.GetPassword((global::Windows.UI.Xaml.Controls.PasswordBox)instance));
        }
        private void set_213_PasswordBoxBehavior_Password (object
 instance, object Value)
        {
            global::velneNex.Umbrella.Views.Behaviors.PasswordBoxBehavior.SetPassword((global::Windows.UI.Xaml.Controls.PasswordBox)instance, (string) Value);
        }
        private
 object get_214_PasswordBoxBehavior_NextControl (object
 instance)
        {
            return (global::velneNex.Umbrella.Views.Behaviors.PasswordBoxBehavior.GetNextControl((global::Windows.UI.Xaml.Controls.PasswordBox)instance));
        }
        private void set_214_PasswordBoxBehavior_NextControl (object
 instance, object Value)
        {
            global::velneNex.Umbrella.Views.Behaviors.PasswordBoxBehavior.SetNextControl((global::Windows.UI.Xaml.Controls.PasswordBox)instance, (global::Windows.UI.Xaml.Controls.Control) Value);
        }
        private
 object get_215_PasswordBoxBehavior_IsAutoLostFocusEnabled (object
 instance)
        {
            return (global::velneNex.Umbrella.Views.Behaviors.PasswordBoxBehavior.GetIsAutoLostFocusEnabled((global::Windows.UI.Xaml.Controls.PasswordBox)instance));
        }
        private void set_215_PasswordBoxBehavior_IsAutoLostFocusEnabled (object
 instance, object Value)
        {
            global::velneNex.Umbrella.Views.Behaviors.PasswordBoxBehavior.SetIsAutoLostFocusEnabled((global::Windows.UI.Xaml.Controls.PasswordBox)instance, (bool) Value);
        }
        private
 object get_216_PasswordBoxBehavior_IsClearOnSubmitEnabled (object
 instance)
        {
            return (global::velneNex.Umbrella.Views.Behaviors.PasswordBoxBehavior.GetIsClearOnSubmitEnabled((global::Windows.UI.Xaml.Controls.PasswordBox)instance));
        }
        private void set_216_PasswordBoxBehavior_IsClearOnSubmitEnabled (object
 instance, object Value)
        {
            global::velneNex.Umbrella.Views.Behaviors.PasswordBoxBehavior.SetIsClearOnSubmitEnabled((global::Windows.UI.Xaml.Controls.PasswordBox)instance, (bool) Value);
        }
        private
 object get_217_PasswordBoxEx_EnterCommand (object
 instance)
        {
            return (global::velneNex.Umbrella.Views.Behaviors.PasswordBoxEx.GetEnterCommand((global::Windows.UI.Xaml.Controls.PasswordBox)instance));
        }
        private void set_217_PasswordBoxEx_EnterCommand (object
 instance, object Value)
        {
            global::velneNex.Umbrella.Views.Behaviors.PasswordBoxEx.SetEnterCommand((global::Windows.UI.Xaml.Controls.PasswordBox)instance, (global::System.Windows.Input.ICommand) Value);
        }
        private
 object get_218_ScrollIntoViewOnFocusBehavior_ReferenceVisualName (object
 instance)
        {
            return ((global::ApplicationFramework.Views.Behaviors.ScrollIntoViewOnFocusBehavior) instance).ReferenceVisualName;
        }
        private void set_218_ScrollIntoViewOnFocusBehavior_ReferenceVisualName (object
 instance, object Value)
        {
            ((global::ApplicationFramework.Views.Behaviors.ScrollIntoViewOnFocusBehavior) instance).ReferenceVisualName = (string) Value;
        }
        private
 object get_219_ScrollIntoViewOnFocusBehavior_ReferenceVisual (object
 instance)
        {
            return ((global::ApplicationFramework.Views.Behaviors.ScrollIntoViewOnFocusBehavior) instance).ReferenceVisual;
        }
        private void set_219_ScrollIntoViewOnFocusBehavior_ReferenceVisual (object
 instance, object Value)
        {
            ((global::ApplicationFramework.Views.Behaviors.ScrollIntoViewOnFocusBehavior) instance).ReferenceVisual = (global::Windows.UI.Xaml.FrameworkElement) Value;
        }
        private
 object get_220_ScrollIntoViewOnFocusBehavior_ReferenceVisualVerticalOffset (object
 instance)
        {
            return ((global::ApplicationFramework.Views.Behaviors.ScrollIntoViewOnFocusBehavior) instance).ReferenceVisualVerticalOffset;
        }
        private void set_220_ScrollIntoViewOnFocusBehavior_ReferenceVisualVerticalOffset (object
 instance, object Value)
        {
            ((global::ApplicationFramework.Views.Behaviors.ScrollIntoViewOnFocusBehavior) instance).ReferenceVisualVerticalOffset = (double) Value;
        }
        private
 object get_221_ScrollIntoViewOnFocusBehavior_ReferenceVisualHorizontalOffset (object
 instance)
        {
            return ((global::ApplicationFramework.Views.Behaviors.ScrollIntoViewOnFocusBehavior) instance).ReferenceVisualHorizontalOffset;
        }
        private void set_221_ScrollIntoViewOnFocusBehavior_ReferenceVisualHorizontalOffset (object
 instance, object Value)
        {
            ((global::ApplicationFramework.Views.Behaviors.ScrollIntoViewOnFocusBehavior) instance).ReferenceVisualHorizontalOffset = (double) Value;
        }
        private
 object get_222_ScrollIntoViewOnFocusBehavior_ReferenceVisualFocusDelay (object
 instance)
        {
            return ((global::ApplicationFramework.Views.Behaviors.ScrollIntoViewOnFocusBehavior) instance).ReferenceVisualFocusDelay;
        }
        private void set_222_ScrollIntoViewOnFocusBehavior_ReferenceVisualFocusDelay (object
 instance, object Value)
        {
            ((global::ApplicationFramework.Views.Behaviors.ScrollIntoViewOnFocusBehavior) instance).ReferenceVisualFocusDelay = (global::System.TimeSpan) Value;
        }
        private
 object get_223_InputValidationTextBox_ValidationState (object
 instance)
        {
            return ((global::ApplicationFramework.Views.Controls.InputValidationTextBox) instance).ValidationState;
        }
        private void set_223_InputValidationTextBox_ValidationState (object
 instance, object Value)
        {
            ((global::ApplicationFramework.Views.Controls.InputValidationTextBox) instance).ValidationState = (global::ApplicationFramework.Views.Controls.InputValidationState) Value;
        }
        private
 object get_224_InputValidationTextBox_ErrorIndicatorClickCommand (object
 instance)
        {
            return ((global::ApplicationFramework.Views.Controls.InputValidationTextBox) instance).ErrorIndicatorClickCommand;
        }
        private void set_224_InputValidationTextBox_ErrorIndicatorClickCommand (object
 instance, object Value)
        {
            ((global::ApplicationFramework.Views.Controls.InputValidationTextBox) instance).ErrorIndicatorClickCommand = (global::System.Windows.Input.ICommand) Value;
        }
        private
 object get_225_InputValidationPasswordBox_ValidationState (object
 instance)
        {
            return ((global::ApplicationFramework.Views.Controls.InputValidationPasswordBox) instance).ValidationState;
        }
        private void set_225_InputValidationPasswordBox_ValidationState (object
 instance, object Value)
        {
            ((global::ApplicationFramework.Views.Controls.InputValidationPasswordBox) instance).ValidationState = (global::ApplicationFramework.Views.Controls.InputValidationState) Value;
        }
        private
 object get_226_InputValidationPasswordBox_Password (object
 instance)
        {
            return ((global::ApplicationFramework.Views.Controls.InputValidationPasswordBox) instance).Password;
        }
        private void set_226_InputValidationPasswordBox_Password (object
 instance, object Value)
        {
            ((global::ApplicationFramework.Views.Controls.InputValidationPasswordBox) instance).Password = (string) Value;
        }
        private
 object get_227_InputValidationPasswordBox_PlaceholderText (object
 instance)
        {
            return ((global::ApplicationFramework.Views.Controls.InputValidationPasswordBox) instance).PlaceholderText;
        }
        private void set_227_InputValidationPasswordBox_PlaceholderText (object
 instance, object Value)
        {
            ((global::ApplicationFramework.Views.Controls.InputValidationPasswordBox) instance).PlaceholderText = (string) Value;
        }
        private
 object get_228_InputValidationPasswordBox_ErrorIndicatorClickCommand (object
 instance)
        {
            return ((global::ApplicationFramework.Views.Controls.InputValidationPasswordBox) instance).ErrorIndicatorClickCommand;
        }
        private void set_228_InputValidationPasswordBox_ErrorIndicatorClickCommand (object
 instance, object Value)
        {
            ((global::ApplicationFramework.Views.Controls.InputValidationPasswordBox) instance).ErrorIndicatorClickCommand = (global::System.Windows.Input.ICommand) Value;
        }
        private
 object get_229_InputValidationPasswordBox_EnterCommand (object
 instance)
        {
            return ((global::ApplicationFramework.Views.Controls.InputValidationPasswordBox) instance).EnterCommand;
        }
        private void set_229_InputValidationPasswordBox_EnterCommand (object
 instance, object Value)
        {
            ((global::ApplicationFramework.Views.Controls.InputValidationPasswordBox) instance).EnterCommand = (global::System.Windows.Input.ICommand) Value;
        }
        private
 object get_230_InputValidationPasswordBox_InputValidationTextBoxStyle (object
 instance)
        {
            return ((global::ApplicationFramework.Views.Controls.InputValidationPasswordBox) instance).InputValidationTextBoxStyle;
        }
        private void set_230_InputValidationPasswordBox_InputValidationTextBoxStyle (object
 instance, object Value)
        {
            ((global::ApplicationFramework.Views.Controls.InputValidationPasswordBox) instance).InputValidationTextBoxStyle = (global::Windows.UI.Xaml.Style) Value;
        }
        private
 object get_231_MultiConverter_Converters (object
 instance)
        {
            return ((global::velneNex.Umbrella.Views.Converters.MultiConverter) instance).Converters;
        }
        private void set_231_MultiConverter_Converters (object
 instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Converters.MultiConverter) instance).Converters = (global::System.Collections.Generic.List<global::Windows.UI.Xaml.Data.IValueConverter>) Value;
        }
        private
 object get_232_FromAVPStateToBoolConverter_StatesToCompare (object
 instance)
        {
            return ((global::ApplicationFramework.Converters.FromAVPStateToBoolConverter) instance).StatesToCompare;
        }
        private void set_232_FromAVPStateToBoolConverter_StatesToCompare (object
 instance, object Value)
        {
            ((global::ApplicationFramework.Converters.FromAVPStateToBoolConverter) instance).StatesToCompare = (string) Value;
        }
        private
 object get_233_AutoLoadMoreBehavior_RemainingItems (object
 instance)
        {
            return (global::velneNex.Umbrella.Views.Controls.AutoLoadMoreBehavior.GetRemainingItems((global::Windows.UI.Xaml.Controls.ItemsControl)instance));
        }
        private void set_233_AutoLoadMoreBehavior_RemainingItems (object
 instance, object Value)
        {
            global::velneNex.Umbrella.Views.Controls.AutoLoadMoreBehavior.SetRemainingItems((global::Windows.UI.Xaml.Controls.ItemsControl)instance, (int) Value);
        }
        private
 object get_234_AutoLoadMoreBehavior_AutoDetectOrientation (object
 instance)
        {
            return (global::velneNex.Umbrella.Views.Controls.AutoLoadMoreBehavior.GetAutoDetectOrientation((global::Windows.UI.Xaml.Controls.ItemsControl)instance));
        }
        private void set_234_AutoLoadMoreBehavior_AutoDetectOrientation (object
 instance, object Value)
        {
            global::velneNex.Umbrella.Views.Controls.AutoLoadMoreBehavior.SetAutoDetectOrientation((global::Windows.UI.Xaml.Controls.ItemsControl)instance, (bool) Value);
        }
        private
 object get_235_AutoLoadMoreBehavior_Orientation (object
 instance)
        {
            return (global::velneNex.Umbrella.Views.Controls.AutoLoadMoreBehavior.GetOrientation((global::Windows.UI.Xaml.Controls.ItemsControl)instance));
        }
        private void set_235_AutoLoadMoreBehavior_Orientation (object
 instance, object Value)
        {
            global::velneNex.Umbrella.Views.Controls.AutoLoadMoreBehavior.SetOrientation((global::Windows.UI.Xaml.Controls.ItemsControl)instance, (global::Windows.UI.Xaml.Controls.Orientation) Value);
        }
        private
 object get_236_AutoLoadMoreBehavior_ScrollSource (object
 instance)
        {
            return (global::velneNex.Umbrella.Views.Controls.AutoLoadMoreBehavior.GetScrollSource((global::Windows.UI.Xaml.Controls.ItemsControl)instance));
        }
        private void set_236_AutoLoadMoreBehavior_ScrollSource (object
 instance, object Value)
        {
            global::velneNex.Umbrella.Views.Controls.AutoLoadMoreBehavior.SetScrollSource((global::Windows.UI.Xaml.Controls.ItemsControl)instance, (string) Value);
        }
        private
 object get_237_AutoLoadMoreBehavior_MaxConsecutivePagesToLoad (object
 instance)
        {
            return (global::velneNex.Umbrella.Views.Controls.AutoLoadMoreBehavior.GetMaxConsecutivePagesToLoad((global::Windows.UI.Xaml.Controls.ItemsControl)instance));
        }
        private void set_237_AutoLoadMoreBehavior_MaxConsecutivePagesToLoad (object
 instance, object Value)
        {
            global::velneNex.Umbrella.Views.Controls.AutoLoadMoreBehavior.SetMaxConsecutivePagesToLoad((global::Windows.UI.Xaml.Controls.ItemsControl)instance, (int) Value);
        }
        private
 object get_238_TextBoxEx_EnterCommand (object
 instance)
        {
            return (global::velneNex.Umbrella.Views.Behaviors.TextBoxEx.GetEnterCommand((global::Windows.UI.Xaml.Controls.TextBox)instance));
        }
        private void set_238_TextBoxEx_EnterCommand (object
 instance, object Value)
        {
            global::velneNex.Umbrella.Views.Behaviors.TextBoxEx.SetEnterCommand((global::Windows.UI.Xaml.Controls.TextBox)instance, (global::System.Windows.Input.ICommand) Value);
        }
        private
 object get_239_DefaultPageLayout_Content (object
 instance)
        {
            return ((global::Solridex.Views.Controls.DefaultPageLayout) instance).Content;
        }
        private void set_239_DefaultPageLayout_Content (object
 instance, object Value)
        {
            ((global::Solridex.Views.Controls.DefaultPageLayout) instance).Content = (global::Windows.UI.Xaml.UIElement) Value;
        }
        private
 object get_240_DefaultPageLayout_Header (object
 instance)
        {
            return ((global::Solridex.Views.Controls.DefaultPageLayout) instance).Header;
        }
        private void set_240_DefaultPageLayout_Header (object
 instance, object Value)
        {
            ((global::Solridex.Views.Controls.DefaultPageLayout) instance).Header = Value;
        }
        private
 object get_241_DefaultPageLayout_HeaderTemplate (object
 instance)
        {
            return ((global::Solridex.Views.Controls.DefaultPageLayout) instance).HeaderTemplate;
        }
        private void set_241_DefaultPageLayout_HeaderTemplate (object
 instance, object Value)
        {
            ((global::Solridex.Views.Controls.DefaultPageLayout) instance).HeaderTemplate = (global::Windows.UI.Xaml.DataTemplate) Value;
        }
        private
 object get_242_CategoryNameConverter_DefaultValue (object
 instance)
        {
            return ((global::Solridex.Views.Pages.Discover.CategoryNameConverter) instance).DefaultValue;
        }
        private void set_242_CategoryNameConverter_DefaultValue (object
 instance, object Value)
        {
            ((global::Solridex.Views.Pages.Discover.CategoryNameConverter) instance).DefaultValue = (string) Value;
        }
        private
 object get_243_FromSpecifiedStringToVisibility_SpecifiedString (object
 instance)
        {
            return ((global::ApplicationFramework.Converters.FromSpecifiedStringToVisibility) instance).SpecifiedString;
        }
        private void set_243_FromSpecifiedStringToVisibility_SpecifiedString (object
 instance, object Value)
        {
            ((global::ApplicationFramework.Converters.FromSpecifiedStringToVisibility) instance).SpecifiedString = (string) Value;
        }
        private
 object get_244_PickerPageHeader_Title (object
 instance)
        {
            return ((global::ApplicationFramework.Views.Controls.PickerPageHeader) instance).Title;
        }
        private void set_244_PickerPageHeader_Title (object
 instance, object Value)
        {
            ((global::ApplicationFramework.Views.Controls.PickerPageHeader) instance).Title = (string) Value;
        }
        private
 object get_245_PickerPageHeader_IsPickerOpened (object
 instance)
        {
            return ((global::ApplicationFramework.Views.Controls.PickerPageHeader) instance).IsPickerOpened;
        }
        private void set_245_PickerPageHeader_IsPickerOpened (object
 instance, object Value)
        {
            ((global::ApplicationFramework.Views.Controls.PickerPageHeader) instance).IsPickerOpened = (bool) Value;
        }
        private
 object get_246_PickerPageHeader_PickerCommand (object
 instance)
        {
            return ((global::ApplicationFramework.Views.Controls.PickerPageHeader) instance).PickerCommand;
        }
        private void set_246_PickerPageHeader_PickerCommand (object
 instance, object Value)
        {
            ((global::ApplicationFramework.Views.Controls.PickerPageHeader) instance).PickerCommand = (global::System.Windows.Input.ICommand) Value;
        }
        private
 object get_247_PageProperties_HasMenu (object
 instance)
        {
            return (global::ApplicationFramework.Behaviors.PageProperties.GetHasMenu((global::Windows.UI.Xaml.Controls.Page)instance));
        }
        private void set_247_PageProperties_HasMenu (object
 instance, object Value)
        {
            global::ApplicationFramework.Behaviors.PageProperties.SetHasMenu((global::Windows.UI.Xaml.Controls.Page)instance, (bool) Value);
        }
        private
 object get_248_CategoryToDiscoverTemplate_BusinessCategoryTemplate (object
 instance)
        {
            return ((global::Solridex.Views.Pages.Discover.CategoryToDiscoverTemplate) instance).BusinessCategoryTemplate;
        }
        private void set_248_CategoryToDiscoverTemplate_BusinessCategoryTemplate (object
 instance, object Value)
        {
            ((global::Solridex.Views.Pages.Discover.CategoryToDiscoverTemplate) instance).BusinessCategoryTemplate = (global::Windows.UI.Xaml.DataTemplate) Value;
        }
        private
 object get_249_CategoryToDiscoverTemplate_HomeCategoryTemplate (object
 instance)
        {
            return ((global::Solridex.Views.Pages.Discover.CategoryToDiscoverTemplate) instance).HomeCategoryTemplate;
        }
        private void set_249_CategoryToDiscoverTemplate_HomeCategoryTemplate (object
 instance, object Value)
        {
            ((global::Solridex.Views.Pages.Discover.CategoryToDiscoverTemplate) instance).HomeCategoryTemplate = (global::Windows.UI.Xaml.DataTemplate) Value;
        }
        private
 object get_250_ItemsWrapGridAdaptiveItemWidthBehavior_ItemMinWidth (object
 instance)
        {
            return ((global::ApplicationFramework.Behaviors.ItemsWrapGridAdaptiveItemWidthBehavior) instance).ItemMinWidth;
        }
        private void set_250_ItemsWrapGridAdaptiveItemWidthBehavior_ItemMinWidth (object
 instance, object Value)
        {
            ((global::ApplicationFramework.Behaviors.ItemsWrapGridAdaptiveItemWidthBehavior) instance).ItemMinWidth = (double) Value;
        }
        private
 object get_251_ItemsWrapGridAdaptiveItemWidthBehavior_ColumnCount (object
 instance)
        {
            return ((global::ApplicationFramework.Behaviors.ItemsWrapGridAdaptiveItemWidthBehavior) instance).ColumnCount;
        }
        private void set_251_ItemsWrapGridAdaptiveItemWidthBehavior_ColumnCount (object
 instance, object Value)
        {
            ((global::ApplicationFramework.Behaviors.ItemsWrapGridAdaptiveItemWidthBehavior) instance).ColumnCount = (int) Value;
        }
        private
 object get_252_ItemsWrapGridAdaptiveItemWidthBehavior_Mode (object
 instance)
        {
            return ((global::ApplicationFramework.Behaviors.ItemsWrapGridAdaptiveItemWidthBehavior) instance).Mode;
        }
        private void set_252_ItemsWrapGridAdaptiveItemWidthBehavior_Mode (object
 instance, object Value)
        {
            ((global::ApplicationFramework.Behaviors.ItemsWrapGridAdaptiveItemWidthBehavior) instance).Mode = (global::ApplicationFramework.Behaviors.WrapGridAdaptativeItemWidthMode) Value;
        }
        private
 object get_253_ItemsWrapGridAdaptiveItemWidthBehavior_ItemsAspectRatio (object
 instance)
        {
            return ((global::ApplicationFramework.Behaviors.ItemsWrapGridAdaptiveItemWidthBehavior) instance).ItemsAspectRatio;
        }
        private void set_253_ItemsWrapGridAdaptiveItemWidthBehavior_ItemsAspectRatio (object
 instance, object Value)
        {
            ((global::ApplicationFramework.Behaviors.ItemsWrapGridAdaptiveItemWidthBehavior) instance).ItemsAspectRatio = (double) Value;
        }
        private
 object get_254_RoundAdorner_Size (object
 instance)
        {
            return ((global::ApplicationFramework.Views.Controls.RoundAdorner) instance).Size;
        }
        private void set_254_RoundAdorner_Size (object
 instance, object Value)
        {
            ((global::ApplicationFramework.Views.Controls.RoundAdorner) instance).Size = (double) Value;
        }
        private
 object get_255_LoadingIndicatorTextBox_IsLoading (object
 instance)
        {
            return ((global::ApplicationFramework.Views.Controls.LoadingIndicatorTextBox) instance).IsLoading;
        }
        private void set_255_LoadingIndicatorTextBox_IsLoading (object
 instance, object Value)
        {
            ((global::ApplicationFramework.Views.Controls.LoadingIndicatorTextBox) instance).IsLoading = (bool) Value;
        }
        private
 object get_256_LibraryTabControlSelectedItemConverter_DefaultLibraryMode (object
 instance)
        {
            return ((global::Solridex.Views.Converters.LibraryTabControlSelectedItemConverter) instance).DefaultLibraryMode;
        }
        private void set_256_LibraryTabControlSelectedItemConverter_DefaultLibraryMode (object
 instance, object Value)
        {
            ((global::Solridex.Views.Converters.LibraryTabControlSelectedItemConverter) instance).DefaultLibraryMode = (global::Solridex.Presentation.Entities.LibraryMode) Value;
        }
        private
 object get_257_FromNumberRangeToVisibilityConverter_MaxCollapsedValue (object
 instance)
        {
            return ((global::ApplicationFramework.Converters.FromNumberRangeToVisibilityConverter) instance).MaxCollapsedValue;
        }
        private void set_257_FromNumberRangeToVisibilityConverter_MaxCollapsedValue (object
 instance, object Value)
        {
            ((global::ApplicationFramework.Converters.FromNumberRangeToVisibilityConverter) instance).MaxCollapsedValue = (int) Value;
        }
        private
 object get_258_FromNumberRangeToVisibilityConverter_MinVisibleValue (object
 instance)
        {
            return ((global::ApplicationFramework.Converters.FromNumberRangeToVisibilityConverter) instance).MinVisibleValue;
        }
        private void set_258_FromNumberRangeToVisibilityConverter_MinVisibleValue (object
 instance, object Value)
        {
            ((global::ApplicationFramework.Converters.FromNumberRangeToVisibilityConverter) instance).MinVisibleValue = (int) Value;
        }
        private
 object get_259_FromNumberRangeToVisibilityConverter_MaxVisibleValue (object
 instance)
        {
            return ((global::ApplicationFramework.Converters.FromNumberRangeToVisibilityConverter) instance).MaxVisibleValue;
        }
        private void set_259_FromNumberRangeToVisibilityConverter_MaxVisibleValue (object
 instance, object Value)
        {
            ((global::ApplicationFramework.Converters.FromNumberRangeToVisibilityConverter) instance).MaxVisibleValue = (int) Value;
        }
        private
 object get_260_FromNumberRangeToVisibilityConverter_MinCollapsedValue (object
 instance)
        {
            return ((global::ApplicationFramework.Converters.FromNumberRangeToVisibilityConverter) instance).MinCollapsedValue;
        }
        private void set_260_FromNumberRangeToVisibilityConverter_MinCollapsedValue (object
 instance, object Value)
        {
            ((global::ApplicationFramework.Converters.FromNumberRangeToVisibilityConverter) instance).MinCollapsedValue = (int) Value;
        }
        private
 object get_261_MediaItemTemplateSelector_PhotoTemplate (object
 instance)
        {
            return ((global::Solridex.Views.Pages.Media.MediaItemTemplateSelector) instance).PhotoTemplate;
        }
        private void set_261_MediaItemTemplateSelector_PhotoTemplate (object
 instance, object Value)
        {
            ((global::Solridex.Views.Pages.Media.MediaItemTemplateSelector) instance).PhotoTemplate = (global::Windows.UI.Xaml.DataTemplate) Value;
        }
        private
 object get_262_MediaItemTemplateSelector_VideoTemplate (object
 instance)
        {
            return ((global::Solridex.Views.Pages.Media.MediaItemTemplateSelector) instance).VideoTemplate;
        }
        private void set_262_MediaItemTemplateSelector_VideoTemplate (object
 instance, object Value)
        {
            ((global::Solridex.Views.Pages.Media.MediaItemTemplateSelector) instance).VideoTemplate = (global::Windows.UI.Xaml.DataTemplate) Value;
        }
        private
 object get_263_FromIndexWithCountToStringFormatConverter_StringFormat (object
 instance)
        {
            return ((global::ApplicationFramework.Converters.FromIndexWithCountToStringFormatConverter) instance).StringFormat;
        }
        private void set_263_FromIndexWithCountToStringFormatConverter_StringFormat (object
 instance, object Value)
        {
            ((global::ApplicationFramework.Converters.FromIndexWithCountToStringFormatConverter) instance).StringFormat = (string) Value;
        }
        private
 object get_264_MessageRecipientTypeConverter_Following (object
 instance)
        {
            return ((global::Solridex.Views.Pages.Messages.MessageRecipientTypeConverter) instance).Following;
        }
        private void set_264_MessageRecipientTypeConverter_Following (object
 instance, object Value)
        {
            ((global::Solridex.Views.Pages.Messages.MessageRecipientTypeConverter) instance).Following = (string) Value;
        }
        private
 object get_265_MessageRecipientTypeConverter_OtherPeople (object
 instance)
        {
            return ((global::Solridex.Views.Pages.Messages.MessageRecipientTypeConverter) instance).OtherPeople;
        }
        private void set_265_MessageRecipientTypeConverter_OtherPeople (object
 instance, object Value)
        {
            ((global::Solridex.Views.Pages.Messages.MessageRecipientTypeConverter) instance).OtherPeople = (string) Value;
        }
        private
 object get_266_SelectedNewsModeConverter_NewsMode (object
 instance)
        {
            return ((global::Solridex.Views.Pages.News.SelectedNewsModeConverter) instance).NewsMode;
        }
        private void set_266_SelectedNewsModeConverter_NewsMode (object
 instance, object Value)
        {
            ((global::Solridex.Views.Pages.News.SelectedNewsModeConverter) instance).NewsMode = (global::Solridex.Business.Entities.NewsMode) Value;
        }
        private
 object get_267_ConversationDisplayModeToVisiblityConverter_VisibleValue (object
 instance)
        {
            return ((global::Solridex.Views.Pages.News.ConversationDisplayModeToVisiblityConverter) instance).VisibleValue;
        }
        private void set_267_ConversationDisplayModeToVisiblityConverter_VisibleValue (object
 instance, object Value)
        {
            ((global::Solridex.Views.Pages.News.ConversationDisplayModeToVisiblityConverter) instance).VisibleValue = (global::Solridex.Presentation.Entities.ConversationDisplayMode) Value;
        }
        private
 object get_268_ConversationDisplayModeToDefaultValueConverter_EqualValue (object
 instance)
        {
            return ((global::Solridex.Views.Pages.News.ConversationDisplayModeToDefaultValueConverter) instance).EqualValue;
        }
        private void set_268_ConversationDisplayModeToDefaultValueConverter_EqualValue (object
 instance, object Value)
        {
            ((global::Solridex.Views.Pages.News.ConversationDisplayModeToDefaultValueConverter) instance).EqualValue = Value;
        }
        private
 object get_269_ConversationDisplayModeToDefaultValueConverter_NotEqualValue (object
 instance)
        {
            return ((global::Solridex.Views.Pages.News.ConversationDisplayModeToDefaultValueConverter) instance).NotEqualValue;
        }
        private void set_269_ConversationDisplayModeToDefaultValueConverter_NotEqualValue (object
 instance, object Value)
        {
            ((global::Solridex.Views.Pages.News.ConversationDisplayModeToDefaultValueConverter) instance).NotEqualValue = Value;
        }
        private
 object get_270_ConversationDisplayModeToDefaultValueConverter_ValuetoCompare (object
 instance)
        {
            return ((global::Solridex.Views.Pages.News.ConversationDisplayModeToDefaultValueConverter) instance).ValuetoCompare;
        }
        private void set_270_ConversationDisplayModeToDefaultValueConverter_ValuetoCompare (object
 instance, object Value)
        {
            ((global::Solridex.Views.Pages.News.ConversationDisplayModeToDefaultValueConverter) instance).ValuetoCompare = (string) Value;
        }
        private
 object get_271_NewsModeToVisibilityConverter_VisibleValue (object
 instance)
        {
            return ((global::Solridex.Views.Pages.News.NewsModeToVisibilityConverter) instance).VisibleValue;
        }
        private void set_271_NewsModeToVisibilityConverter_VisibleValue (object
 instance, object Value)
        {
            ((global::Solridex.Views.Pages.News.NewsModeToVisibilityConverter) instance).VisibleValue = (global::Solridex.Business.Entities.NewsMode) Value;
        }
        private
 object get_272_NewsModeToBoldConverter_BoldValue (object
 instance)
        {
            return ((global::Solridex.Views.Pages.News.NewsModeToBoldConverter) instance).BoldValue;
        }
        private void set_272_NewsModeToBoldConverter_BoldValue (object
 instance, object Value)
        {
            ((global::Solridex.Views.Pages.News.NewsModeToBoldConverter) instance).BoldValue = (global::Solridex.Business.Entities.NewsMode) Value;
        }
        private
 object get_273_RadioButtonBindingBehaviorBase_ValueWhenChecked (object
 instance)
        {
            return ((global::velneNex.Umbrella.Views.Behaviors.RadioButtonBindingBehaviorBase<global::Solridex.Business.Entities.NewsMode>) instance).ValueWhenChecked;
        }
        private void set_273_RadioButtonBindingBehaviorBase_ValueWhenChecked (object
 instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Behaviors.RadioButtonBindingBehaviorBase<global::Solridex.Business.Entities.NewsMode>) instance).ValueWhenChecked = (global::Solridex.Business.Entities.NewsMode) Value;
        }
        private
 object get_274_RadioButtonBindingBehaviorBase_CurrentValue (object
 instance)
        {
            return ((global::velneNex.Umbrella.Views.Behaviors.RadioButtonBindingBehaviorBase<global::Solridex.Business.Entities.NewsMode>) instance).CurrentValue;
        }
        private void set_274_RadioButtonBindingBehaviorBase_CurrentValue (object
 instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Behaviors.RadioButtonBindingBehaviorBase<global::Solridex.Business.Entities.NewsMode>) instance).CurrentValue = (global::Solridex.Business.Entities.NewsMode) Value;
        }
        private
 object get_275_GiveFocusToOnTappedBehavior_ControlName (object
 instance)
        {
            return ((global::ApplicationFramework.Behaviors.GiveFocusToOnTappedBehavior) instance).ControlName;
        }
        private void set_275_GiveFocusToOnTappedBehavior_ControlName (object
 instance, object Value)
        {
            ((global::ApplicationFramework.Behaviors.GiveFocusToOnTappedBehavior) instance).ControlName = (string) Value;
        }
        private
 object get_276_EmptySearchResultConverter_EmptySearchResult (object
 instance)
        {
            return ((global::Solridex.Views.Pages.Pickers.EmptySearchResultConverter) instance).EmptySearchResult;
        }
        private void set_276_EmptySearchResultConverter_EmptySearchResult (object
 instance, object Value)
        {
            ((global::Solridex.Views.Pages.Pickers.EmptySearchResultConverter) instance).EmptySearchResult = (string) Value;
        }
        private
 object get_277_EmptySearchResultConverter_EmptySearchTerm (object
 instance)
        {
            return ((global::Solridex.Views.Pages.Pickers.EmptySearchResultConverter) instance).EmptySearchTerm;
        }
        private void set_277_EmptySearchResultConverter_EmptySearchTerm (object
 instance, object Value)
        {
            ((global::Solridex.Views.Pages.Pickers.EmptySearchResultConverter) instance).EmptySearchTerm = (string) Value;
        }
        private
 object get_278_TemplatedParent_IsDiscoveryEnabled (object
 instance)
        {
            return (global::velneNex.Umbrella.Components.Search.Views.TemplatedParent.GetIsDiscoveryEnabled((global::Windows.UI.Xaml.FrameworkElement)instance));
        }
        private void set_278_TemplatedParent_IsDiscoveryEnabled (object
 instance, object Value)
        {
            global::velneNex.Umbrella.Components.Search.Views.TemplatedParent.SetIsDiscoveryEnabled((global::Windows.UI.Xaml.FrameworkElement)instance, (bool) Value);
        }
    }
}

#pragma warning disable 1591

namespace Solridex.Solridex_WPA81_XamlTypeInfo
{
    internal partial class XamlTypeInfoProvider
    {

        private object get_356_InitialOffsetBehavior_ReferenceImageName(object instance)
        {
            return ((global::Solridex.Views.Behaviors.InitialOffsetBehavior)instance).ReferenceImageName;
        }
        private void set_356_InitialOffsetBehavior_ReferenceImageName(object instance, object Value)
        {
            ((global::Solridex.Views.Behaviors.InitialOffsetBehavior)instance).ReferenceImageName = (global::System.String)Value;
        }

        private object get_357_ColorPaletteToCustomValueConverter_LightValue(object instance)
        {
            return ((global::Solridex.Views.Pages.Story.ColorPaletteToCustomValueConverter)instance).LightValue;
        }
        private void set_357_ColorPaletteToCustomValueConverter_LightValue(object instance, object Value)
        {
            ((global::Solridex.Views.Pages.Story.ColorPaletteToCustomValueConverter)instance).LightValue = (global::Windows.UI.Xaml.Media.SolidColorBrush)Value;
        }

        private object get_358_ColorPaletteToCustomValueConverter_SepiaValue(object instance)
        {
            return ((global::Solridex.Views.Pages.Story.ColorPaletteToCustomValueConverter)instance).SepiaValue;
        }
        private void set_358_ColorPaletteToCustomValueConverter_SepiaValue(object instance, object Value)
        {
            ((global::Solridex.Views.Pages.Story.ColorPaletteToCustomValueConverter)instance).SepiaValue = (global::Windows.UI.Xaml.Media.SolidColorBrush)Value;
        }

        private object get_359_ColorPaletteToCustomValueConverter_DarkValue(object instance)
        {
            return ((global::Solridex.Views.Pages.Story.ColorPaletteToCustomValueConverter)instance).DarkValue;
        }
        private void set_359_ColorPaletteToCustomValueConverter_DarkValue(object instance, object Value)
        {
            ((global::Solridex.Views.Pages.Story.ColorPaletteToCustomValueConverter)instance).DarkValue = (global::Windows.UI.Xaml.Media.SolidColorBrush)Value;
        }

        private object get_360_ReadingModeToOrientationConverter_PagingValue(object instance)
        {
            return ((global::Solridex.Views.Pages.Story.ReadingModeToOrientationConverter)instance).PagingValue;
        }
        private void set_360_ReadingModeToOrientationConverter_PagingValue(object instance, object Value)
        {
            ((global::Solridex.Views.Pages.Story.ReadingModeToOrientationConverter)instance).PagingValue = (global::Windows.UI.Xaml.Controls.Orientation)Value;
        }

        private object get_361_ReadingModeToOrientationConverter_ScrollingValue(object instance)
        {
            return ((global::Solridex.Views.Pages.Story.ReadingModeToOrientationConverter)instance).ScrollingValue;
        }
        private void set_361_ReadingModeToOrientationConverter_ScrollingValue(object instance, object Value)
        {
            ((global::Solridex.Views.Pages.Story.ReadingModeToOrientationConverter)instance).ScrollingValue = (global::Windows.UI.Xaml.Controls.Orientation)Value;
        }

        private object get_362_ReadingModeToOrientationConverter_DefaultValue(object instance)
        {
            return ((global::Solridex.Views.Pages.Story.ReadingModeToOrientationConverter)instance).DefaultValue;
        }
        private void set_362_ReadingModeToOrientationConverter_DefaultValue(object instance, object Value)
        {
            ((global::Solridex.Views.Pages.Story.ReadingModeToOrientationConverter)instance).DefaultValue = (global::Windows.UI.Xaml.Controls.Orientation)Value;
        }

        private object get_363_FromOrientationToDefaultValueConverter_HorizontalValue(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Converters.FromOrientationToDefaultValueConverter)instance).HorizontalValue;
        }
        private void set_363_FromOrientationToDefaultValueConverter_HorizontalValue(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Converters.FromOrientationToDefaultValueConverter)instance).HorizontalValue = (global::System.Object)Value;
        }

        private object get_364_FromOrientationToDefaultValueConverter_VerticalValue(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Converters.FromOrientationToDefaultValueConverter)instance).VerticalValue;
        }
        private void set_364_FromOrientationToDefaultValueConverter_VerticalValue(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Converters.FromOrientationToDefaultValueConverter)instance).VerticalValue = (global::System.Object)Value;
        }

        private object get_365_RichTextCoverPage_RichTextBlock(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.RichTextCoverPage)instance).RichTextBlock;
        }
        private object get_366_RichTextPage_Orientation(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.RichTextPage)instance).Orientation;
        }

        private object get_367_RichTextPage_PageNumber(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.RichTextPage)instance).PageNumber;
        }
        private void set_367_RichTextPage_PageNumber(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.RichTextPage)instance).PageNumber = (global::System.Int32)Value;
        }

        private object get_368_RichTextPage_PagesRemaining(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.RichTextPage)instance).PagesRemaining;
        }
        private void set_368_RichTextPage_PagesRemaining(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.RichTextPage)instance).PagesRemaining = (global::System.Int32)Value;
        }

        private object get_369_RichTextOverflowPage_Overflow(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.RichTextOverflowPage)instance).Overflow;
        }
        private object get_370_StoryReadingTemplateSelector_Part(object instance)
        {
            return ((global::Solridex.Views.Pages.Story.StoryReadingTemplateSelector)instance).Part;
        }
        private void set_370_StoryReadingTemplateSelector_Part(object instance, object Value)
        {
            ((global::Solridex.Views.Pages.Story.StoryReadingTemplateSelector)instance).Part = (global::Windows.UI.Xaml.DataTemplate)Value;
        }

        private object get_371_StoryReadingTemplateSelector_Interstitial(object instance)
        {
            return ((global::Solridex.Views.Pages.Story.StoryReadingTemplateSelector)instance).Interstitial;
        }
        private void set_371_StoryReadingTemplateSelector_Interstitial(object instance, object Value)
        {
            ((global::Solridex.Views.Pages.Story.StoryReadingTemplateSelector)instance).Interstitial = (global::Windows.UI.Xaml.DataTemplate)Value;
        }

        private object get_372_StoryReadingTemplateSelector_Default(object instance)
        {
            return ((global::Solridex.Views.Pages.Story.StoryReadingTemplateSelector)instance).Default;
        }
        private void set_372_StoryReadingTemplateSelector_Default(object instance, object Value)
        {
            ((global::Solridex.Views.Pages.Story.StoryReadingTemplateSelector)instance).Default = (global::Windows.UI.Xaml.DataTemplate)Value;
        }

        private object get_373_SliderBehavior_IsManuallySliding(object instance)
        {
            return ((global::ApplicationFramework.Views.Behaviors.SliderBehavior)instance).IsManuallySliding;
        }
        private void set_373_SliderBehavior_IsManuallySliding(object instance, object Value)
        {
            ((global::ApplicationFramework.Views.Behaviors.SliderBehavior)instance).IsManuallySliding = (global::System.Boolean)Value;
        }

        private object get_374_RichTextPageList_Orientation(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.RichTextPageList)instance).Orientation;
        }
        private void set_374_RichTextPageList_Orientation(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.RichTextPageList)instance).Orientation = (global::Windows.UI.Xaml.Controls.Orientation)Value;
        }

        private object get_375_RichTextPageList_Position(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.RichTextPageList)instance).Position;
        }
        private void set_375_RichTextPageList_Position(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.RichTextPageList)instance).Position = (global::System.Double)Value;
        }

        private object get_376_RichTextPageList_CoverPageStyle(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.RichTextPageList)instance).CoverPageStyle;
        }
        private void set_376_RichTextPageList_CoverPageStyle(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.RichTextPageList)instance).CoverPageStyle = (global::Windows.UI.Xaml.Style)Value;
        }

        private object get_377_RichTextPageList_OverflowPageStyle(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.RichTextPageList)instance).OverflowPageStyle;
        }
        private void set_377_RichTextPageList_OverflowPageStyle(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.RichTextPageList)instance).OverflowPageStyle = (global::Windows.UI.Xaml.Style)Value;
        }

        private object get_378_RichTextPageList_IsTapped(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.RichTextPageList)instance).IsTapped;
        }
        private void set_378_RichTextPageList_IsTapped(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.RichTextPageList)instance).IsTapped = (global::System.Boolean)Value;
        }

        private object get_379_RichTextPageList_TapPagingArea(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.RichTextPageList)instance).TapPagingArea;
        }
        private void set_379_RichTextPageList_TapPagingArea(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.RichTextPageList)instance).TapPagingArea = (global::System.Double)Value;
        }

        private object get_380_RichTextPageList_FirstPageNumber(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.RichTextPageList)instance).FirstPageNumber;
        }
        private void set_380_RichTextPageList_FirstPageNumber(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.RichTextPageList)instance).FirstPageNumber = (global::System.Int32)Value;
        }

        private object get_381_RichTextPageList_RootPanel(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.RichTextPageList)instance).RootPanel;
        }
        private object get_382_RichTextBlockBehavior_Paragraphs(object instance)
        {
            return ((global::Solridex.Views.Behaviors.RichTextBlockBehavior)instance).Paragraphs;
        }
        private void set_382_RichTextBlockBehavior_Paragraphs(object instance, object Value)
        {
            ((global::Solridex.Views.Behaviors.RichTextBlockBehavior)instance).Paragraphs = (global::ApplicationFramework.Presentation.ParentedItem<global::Solridex.Business.Entities.ParagraphInfo,global::Solridex.Presentation.Content.Story.StoryPartItemViewModel>[])Value;
        }

        private object get_383_ParentedItem_Item(object instance)
        {
            return ((global::ApplicationFramework.Presentation.ParentedItem<global::Solridex.Business.Entities.ParagraphInfo,global::Solridex.Presentation.Content.Story.StoryPartItemViewModel>)instance).Item;
        }
        private object get_384_ParentedItem_Parent(object instance)
        {
            return ((global::ApplicationFramework.Presentation.ParentedItem<global::Solridex.Business.Entities.ParagraphInfo,global::Solridex.Presentation.Content.Story.StoryPartItemViewModel>)instance).Parent;
        }
        private object get_385_RichTextBlockBehavior_ImageButtonStyle(object instance)
        {
            return ((global::Solridex.Views.Behaviors.RichTextBlockBehavior)instance).ImageButtonStyle;
        }
        private void set_385_RichTextBlockBehavior_ImageButtonStyle(object instance, object Value)
        {
            ((global::Solridex.Views.Behaviors.RichTextBlockBehavior)instance).ImageButtonStyle = (global::Windows.UI.Xaml.Style)Value;
        }

        private object get_386_RichTextBlockBehavior_VideoHyperlinkButtonStyle(object instance)
        {
            return ((global::Solridex.Views.Behaviors.RichTextBlockBehavior)instance).VideoHyperlinkButtonStyle;
        }
        private void set_386_RichTextBlockBehavior_VideoHyperlinkButtonStyle(object instance, object Value)
        {
            ((global::Solridex.Views.Behaviors.RichTextBlockBehavior)instance).VideoHyperlinkButtonStyle = (global::Windows.UI.Xaml.Style)Value;
        }

        private object get_387_RichTextBlockBehavior_HyperlinkButtonStyle(object instance)
        {
            return ((global::Solridex.Views.Behaviors.RichTextBlockBehavior)instance).HyperlinkButtonStyle;
        }
        private void set_387_RichTextBlockBehavior_HyperlinkButtonStyle(object instance, object Value)
        {
            ((global::Solridex.Views.Behaviors.RichTextBlockBehavior)instance).HyperlinkButtonStyle = (global::Windows.UI.Xaml.Style)Value;
        }

        private object get_388_RichTextBlockBehavior_ParagraphMargin(object instance)
        {
            return ((global::Solridex.Views.Behaviors.RichTextBlockBehavior)instance).ParagraphMargin;
        }
        private void set_388_RichTextBlockBehavior_ParagraphMargin(object instance, object Value)
        {
            ((global::Solridex.Views.Behaviors.RichTextBlockBehavior)instance).ParagraphMargin = (global::Windows.UI.Xaml.Thickness)Value;
        }

        private object get_389_RichTextBlockBehavior_CommentsTemplate(object instance)
        {
            return ((global::Solridex.Views.Behaviors.RichTextBlockBehavior)instance).CommentsTemplate;
        }
        private void set_389_RichTextBlockBehavior_CommentsTemplate(object instance, object Value)
        {
            ((global::Solridex.Views.Behaviors.RichTextBlockBehavior)instance).CommentsTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }

        private object get_390_RichTextBlockBehavior_ImageClickCommand(object instance)
        {
            return ((global::Solridex.Views.Behaviors.RichTextBlockBehavior)instance).ImageClickCommand;
        }
        private void set_390_RichTextBlockBehavior_ImageClickCommand(object instance, object Value)
        {
            ((global::Solridex.Views.Behaviors.RichTextBlockBehavior)instance).ImageClickCommand = (global::System.Windows.Input.ICommand)Value;
        }

        private object get_391_RichTextBlockBehavior_ParagraphId(object instance)
        {
            return global::Solridex.Views.Behaviors.RichTextBlockBehavior.GetParagraphId((global::Windows.UI.Xaml.DependencyObject)instance);
        }
        private void set_391_RichTextBlockBehavior_ParagraphId(object instance, object Value)
        {
            global::Solridex.Views.Behaviors.RichTextBlockBehavior.SetParagraphId((global::Windows.UI.Xaml.DependencyObject)instance, (global::System.String)Value);
        }

        private object get_392_RichTextBlockSelectionBehavior_SelectedParagraph(object instance)
        {
            return ((global::ApplicationFramework.Behaviors.RichTextBlockSelectionBehavior)instance).SelectedParagraph;
        }
        private void set_392_RichTextBlockSelectionBehavior_SelectedParagraph(object instance, object Value)
        {
            ((global::ApplicationFramework.Behaviors.RichTextBlockSelectionBehavior)instance).SelectedParagraph = (global::Windows.UI.Xaml.Documents.Paragraph)Value;
        }

        private object get_393_RichTextBlockSelectionBehavior_Foreground(object instance)
        {
            return ((global::ApplicationFramework.Behaviors.RichTextBlockSelectionBehavior)instance).Foreground;
        }
        private void set_393_RichTextBlockSelectionBehavior_Foreground(object instance, object Value)
        {
            ((global::ApplicationFramework.Behaviors.RichTextBlockSelectionBehavior)instance).Foreground = (global::Windows.UI.Xaml.Media.Brush)Value;
        }

        private object get_394_RichTextBlockSelectionBehavior_SelectionForeground(object instance)
        {
            return ((global::ApplicationFramework.Behaviors.RichTextBlockSelectionBehavior)instance).SelectionForeground;
        }
        private void set_394_RichTextBlockSelectionBehavior_SelectionForeground(object instance, object Value)
        {
            ((global::ApplicationFramework.Behaviors.RichTextBlockSelectionBehavior)instance).SelectionForeground = (global::Windows.UI.Xaml.Media.Brush)Value;
        }

        private object get_395_OverflowColumn_HasPages(object instance)
        {
            return ((global::Solridex.Views.Controls.OverflowColumn)instance).HasPages;
        }
        private void set_395_OverflowColumn_HasPages(object instance, object Value)
        {
            ((global::Solridex.Views.Controls.OverflowColumn)instance).HasPages = (global::System.Boolean)Value;
        }

        private object get_396_OverflowColumn_RemainingPagesCount(object instance)
        {
            return ((global::Solridex.Views.Controls.OverflowColumn)instance).RemainingPagesCount;
        }
        private void set_396_OverflowColumn_RemainingPagesCount(object instance, object Value)
        {
            ((global::Solridex.Views.Controls.OverflowColumn)instance).RemainingPagesCount = (global::System.Int32)Value;
        }

        private object get_397_OverflowColumn_Overflow(object instance)
        {
            return ((global::Solridex.Views.Controls.OverflowColumn)instance).Overflow;
        }
        private object get_398_ParagraphAnchor_Location(object instance)
        {
            return ((global::Solridex.Views.Controls.ParagraphAnchor)instance).Location;
        }
        private void set_398_ParagraphAnchor_Location(object instance, object Value)
        {
            ((global::Solridex.Views.Controls.ParagraphAnchor)instance).Location = (global::Solridex.Views.Controls.ParagraphAnchorLocation)Value;
        }

        private object get_399_ParagraphAnchor_PopupTarget(object instance)
        {
            return ((global::Solridex.Views.Controls.ParagraphAnchor)instance).PopupTarget;
        }
        private void set_399_ParagraphAnchor_PopupTarget(object instance, object Value)
        {
            ((global::Solridex.Views.Controls.ParagraphAnchor)instance).PopupTarget = (global::Windows.UI.Xaml.Controls.Border)Value;
        }

        private object get_400_NumericComparisonToBooleanConverter_ComparedValue(object instance)
        {
            return ((global::Solridex.Views.Converters.NumericComparisonToBooleanConverter)instance).ComparedValue;
        }
        private void set_400_NumericComparisonToBooleanConverter_ComparedValue(object instance, object Value)
        {
            ((global::Solridex.Views.Converters.NumericComparisonToBooleanConverter)instance).ComparedValue = (global::System.Int32)Value;
        }

        private object get_401_NumericComparisonToBooleanConverter_ComparisonType(object instance)
        {
            return ((global::Solridex.Views.Converters.NumericComparisonToBooleanConverter)instance).ComparisonType;
        }
        private void set_401_NumericComparisonToBooleanConverter_ComparisonType(object instance, object Value)
        {
            ((global::Solridex.Views.Converters.NumericComparisonToBooleanConverter)instance).ComparisonType = (global::Solridex.Views.Converters.NumericComparisonOperator)Value;
        }

        private object get_402_Shell_NavigationFrame(object instance)
        {
            return ((global::Solridex.Views.Shell)instance).NavigationFrame;
        }
        private object get_403_Shell_PopupFrame(object instance)
        {
            return ((global::Solridex.Views.Shell)instance).PopupFrame;
        }
        private object get_404_FromStringToCasedStringConverter_CasingType(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Converters.FromStringToCasedStringConverter)instance).CasingType;
        }
        private void set_404_FromStringToCasedStringConverter_CasingType(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Converters.FromStringToCasedStringConverter)instance).CasingType = (global::velneNex.Umbrella.Views.Converters.CasingType)Value;
        }

        private object get_405_FromNullableBoolToScreenOrientationConverter_TrueValue(object instance)
        {
            return ((global::ApplicationFramework.Converters.FromNullableBoolToScreenOrientationConverter)instance).TrueValue;
        }
        private void set_405_FromNullableBoolToScreenOrientationConverter_TrueValue(object instance, object Value)
        {
            ((global::ApplicationFramework.Converters.FromNullableBoolToScreenOrientationConverter)instance).TrueValue = (global::velneNex.Umbrella.Views.Behaviors.ScreenOrientation)Value;
        }

        private object get_406_FromNullableBoolToScreenOrientationConverter_NullOrFalseValue(object instance)
        {
            return ((global::ApplicationFramework.Converters.FromNullableBoolToScreenOrientationConverter)instance).NullOrFalseValue;
        }
        private void set_406_FromNullableBoolToScreenOrientationConverter_NullOrFalseValue(object instance, object Value)
        {
            ((global::ApplicationFramework.Converters.FromNullableBoolToScreenOrientationConverter)instance).NullOrFalseValue = (global::velneNex.Umbrella.Views.Behaviors.ScreenOrientation)Value;
        }

        private object get_407_FromQuantityToPrettyStringConverter_Formatter(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Converters.FromQuantityToPrettyStringConverter)instance).Formatter;
        }
        private void set_407_FromQuantityToPrettyStringConverter_Formatter(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Converters.FromQuantityToPrettyStringConverter)instance).Formatter = (global::velneNex.Umbrella.Views.Converters.PrettySize.IPrettyQuantityFormatter)Value;
        }

        private object get_408_PrettyNumberFormatterBase_DefaultFormat(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Converters.PrettySize.PrettyNumberFormatterBase)instance).DefaultFormat;
        }
        private void set_408_PrettyNumberFormatterBase_DefaultFormat(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Converters.PrettySize.PrettyNumberFormatterBase)instance).DefaultFormat = (global::System.String)Value;
        }

        private object get_409_PrettyQuantityFormatter_MillionUnitLabel(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Converters.PrettySize.PrettyQuantityFormatter)instance).MillionUnitLabel;
        }
        private void set_409_PrettyQuantityFormatter_MillionUnitLabel(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Converters.PrettySize.PrettyQuantityFormatter)instance).MillionUnitLabel = (global::System.String)Value;
        }

        private object get_410_PrettyQuantityFormatter_ThousandUnitLabel(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Converters.PrettySize.PrettyQuantityFormatter)instance).ThousandUnitLabel;
        }
        private void set_410_PrettyQuantityFormatter_ThousandUnitLabel(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Converters.PrettySize.PrettyQuantityFormatter)instance).ThousandUnitLabel = (global::System.String)Value;
        }

        private object get_411_PrettyQuantityFormatter_ValueFormat(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Converters.PrettySize.PrettyQuantityFormatter)instance).ValueFormat;
        }
        private void set_411_PrettyQuantityFormatter_ValueFormat(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Converters.PrettySize.PrettyQuantityFormatter)instance).ValueFormat = (global::System.String)Value;
        }

        private object get_412_PrettyNumberFormatterBase_DecimalsCount(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Converters.PrettySize.PrettyNumberFormatterBase)instance).DecimalsCount;
        }
        private void set_412_PrettyNumberFormatterBase_DecimalsCount(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Converters.PrettySize.PrettyNumberFormatterBase)instance).DecimalsCount = (global::System.Int32)Value;
        }

        private object get_413_PrettyNumberFormatterBase_RoundingAction(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Converters.PrettySize.PrettyNumberFormatterBase)instance).RoundingAction;
        }
        private void set_413_PrettyNumberFormatterBase_RoundingAction(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Converters.PrettySize.PrettyNumberFormatterBase)instance).RoundingAction = (global::velneNex.Umbrella.Views.Converters.PrettySize.RoundingType)Value;
        }

        private object get_414_Color_A(object instance)
        {
            return ((global::Windows.UI.Color)instance).A;
        }
        private void set_414_Color_A(object instance, object Value)
        {
            global::Windows.UI.Color c = (global::Windows.UI.Color)instance;
            c.A = (global::System.Byte)Value;
        }

        private object get_415_Color_B(object instance)
        {
            return ((global::Windows.UI.Color)instance).B;
        }
        private void set_415_Color_B(object instance, object Value)
        {
            global::Windows.UI.Color c = (global::Windows.UI.Color)instance;
            c.B = (global::System.Byte)Value;
        }

        private object get_416_Color_G(object instance)
        {
            return ((global::Windows.UI.Color)instance).G;
        }
        private void set_416_Color_G(object instance, object Value)
        {
            global::Windows.UI.Color c = (global::Windows.UI.Color)instance;
            c.G = (global::System.Byte)Value;
        }

        private object get_417_Color_R(object instance)
        {
            return ((global::Windows.UI.Color)instance).R;
        }
        private void set_417_Color_R(object instance, object Value)
        {
            global::Windows.UI.Color c = (global::Windows.UI.Color)instance;
            c.R = (global::System.Byte)Value;
        }

        private object get_418_InputValidationStateToVisibility_VisibleState(object instance)
        {
            return ((global::ApplicationFramework.Views.Controls.InputValidationStateToVisibility)instance).VisibleState;
        }
        private void set_418_InputValidationStateToVisibility_VisibleState(object instance, object Value)
        {
            ((global::ApplicationFramework.Views.Controls.InputValidationStateToVisibility)instance).VisibleState = (global::ApplicationFramework.Views.Controls.InputValidationState)Value;
        }

        private object get_419_InputValidationStateToBool_StateToCompare(object instance)
        {
            return ((global::ApplicationFramework.Views.Controls.InputValidationStateToBool)instance).StateToCompare;
        }
        private void set_419_InputValidationStateToBool_StateToCompare(object instance, object Value)
        {
            ((global::ApplicationFramework.Views.Controls.InputValidationStateToBool)instance).StateToCompare = (global::ApplicationFramework.Views.Controls.InputValidationState)Value;
        }

        private object get_420_PullControl_IsPulled(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.PullControl)instance).IsPulled;
        }
        private object get_421_PullControl_PulledContent(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.PullControl)instance).PulledContent;
        }
        private void set_421_PullControl_PulledContent(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.PullControl)instance).PulledContent = (global::System.Object)Value;
        }

        private object get_422_PullControl_PulledContentTemplate(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.PullControl)instance).PulledContentTemplate;
        }
        private void set_422_PullControl_PulledContentTemplate(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.PullControl)instance).PulledContentTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }

        private object get_423_PullControl_PulledContentTemplateSelector(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.PullControl)instance).PulledContentTemplateSelector;
        }
        private void set_423_PullControl_PulledContentTemplateSelector(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.PullControl)instance).PulledContentTemplateSelector = (global::Windows.UI.Xaml.Controls.DataTemplateSelector)Value;
        }

        private object get_424_PullControl_PulledInterval(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.PullControl)instance).PulledInterval;
        }
        private void set_424_PullControl_PulledInterval(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.PullControl)instance).PulledInterval = (global::System.TimeSpan)Value;
        }

        private object get_425_PullControl_PulledCommand(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.PullControl)instance).PulledCommand;
        }
        private void set_425_PullControl_PulledCommand(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.PullControl)instance).PulledCommand = (global::System.Windows.Input.ICommand)Value;
        }

        private object get_426_PullControl_ReleasedCommand(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.PullControl)instance).ReleasedCommand;
        }
        private void set_426_PullControl_ReleasedCommand(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.PullControl)instance).ReleasedCommand = (global::System.Windows.Input.ICommand)Value;
        }

        private object get_427_SnapPanel_Orientation(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.SnapPanel)instance).Orientation;
        }
        private void set_427_SnapPanel_Orientation(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.SnapPanel)instance).Orientation = (global::Windows.UI.Xaml.Controls.Orientation)Value;
        }

        private object get_428_SnapPanel_AreHorizontalSnapPointsRegular(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.SnapPanel)instance).AreHorizontalSnapPointsRegular;
        }
        private object get_429_SnapPanel_AreVerticalSnapPointsRegular(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.SnapPanel)instance).AreVerticalSnapPointsRegular;
        }
        private object get_430_SnapPanel_InitialSnapPoint(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.SnapPanel)instance).InitialSnapPoint;
        }
        private object get_431_SnapPanel_SnapPoints(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.SnapPanel)instance).SnapPoints;
        }
        private object get_432_SnapPanel_Anchor(object instance)
        {
            return global::velneNex.Umbrella.Views.Controls.SnapPanel.GetAnchor((global::Windows.UI.Xaml.DependencyObject)instance);
        }
        private void set_432_SnapPanel_Anchor(object instance, object Value)
        {
            global::velneNex.Umbrella.Views.Controls.SnapPanel.SetAnchor((global::Windows.UI.Xaml.DependencyObject)instance, (global::velneNex.Umbrella.Views.Controls.SnapAnchor)Value);
        }

        private object get_433_SnapPanel_RelativeSize(object instance)
        {
            return global::velneNex.Umbrella.Views.Controls.SnapPanel.GetRelativeSize((global::Windows.UI.Xaml.DependencyObject)instance);
        }
        private void set_433_SnapPanel_RelativeSize(object instance, object Value)
        {
            global::velneNex.Umbrella.Views.Controls.SnapPanel.SetRelativeSize((global::Windows.UI.Xaml.DependencyObject)instance, (global::Windows.UI.Xaml.GridLength)Value);
        }

        private object get_434_SnapPanel_IsInitiallySnapped(object instance)
        {
            return global::velneNex.Umbrella.Views.Controls.SnapPanel.GetIsInitiallySnapped((global::Windows.UI.Xaml.DependencyObject)instance);
        }
        private void set_434_SnapPanel_IsInitiallySnapped(object instance, object Value)
        {
            global::velneNex.Umbrella.Views.Controls.SnapPanel.SetIsInitiallySnapped((global::Windows.UI.Xaml.DependencyObject)instance, (global::System.Boolean)Value);
        }

        private object get_435_RichTextPagePanel_CoverPageStyle(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.RichTextPagePanel)instance).CoverPageStyle;
        }
        private void set_435_RichTextPagePanel_CoverPageStyle(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.RichTextPagePanel)instance).CoverPageStyle = (global::Windows.UI.Xaml.Style)Value;
        }

        private object get_436_RichTextPagePanel_OverflowPageStyle(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.RichTextPagePanel)instance).OverflowPageStyle;
        }
        private void set_436_RichTextPagePanel_OverflowPageStyle(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.RichTextPagePanel)instance).OverflowPageStyle = (global::Windows.UI.Xaml.Style)Value;
        }

        private object get_437_RichTextPagePanel_FirstPageNumber(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.RichTextPagePanel)instance).FirstPageNumber;
        }
    }
}

#pragma warning restore 1591

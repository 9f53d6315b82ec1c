#pragma warning disable 108 // new keyword hiding
#pragma warning disable 114 // new keyword hiding
namespace Solridex.Solridex_WPA81_XamlTypeInfo
{
    using global::System.Diagnostics.CodeAnalysis;
    using global::System.Diagnostics;
    using global::System.Runtime.CompilerServices;
    using global::System.CodeDom.Compiler;
    using global::System;

    internal partial class XamlTypeInfoProvider
    {
        private void set_437_RichTextPagePanel_FirstPageNumber(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.RichTextPagePanel)instance).FirstPageNumber = (int)Value;
        }
        private object get_438_RichTextPagePanel_VerticalBottomPadding(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.RichTextPagePanel)instance).VerticalBottomPadding;
        }
        private void set_438_RichTextPagePanel_VerticalBottomPadding(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.RichTextPagePanel)instance).VerticalBottomPadding = (double)Value;
        }
        private object get_439_RichTextPagePanel_IsFontInheritanceEnforced(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.RichTextPagePanel)instance).IsFontInheritanceEnforced;
        }
        private void set_439_RichTextPagePanel_IsFontInheritanceEnforced(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.RichTextPagePanel)instance).IsFontInheritanceEnforced = (bool)Value;
        }
        private object get_440_RichTextPagePanel_CoverPage(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.RichTextPagePanel)instance).CoverPage;
        }
        private object get_441_RichTextPagePanel_IsOverflowingVertically(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.RichTextPagePanel)instance).IsOverflowingVertically;
        }
        private void set_441_RichTextPagePanel_IsOverflowingVertically(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.RichTextPagePanel)instance).IsOverflowingVertically = (bool)Value;
        }
        private object get_442_PagePanel_FixedFirstItemSize(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.PagePanel)instance).FixedFirstItemSize;
        }
        private void set_442_PagePanel_FixedFirstItemSize(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.PagePanel)instance).FixedFirstItemSize = (double)Value;
        }
        private object get_443_PagePanel_IsScrollAnimationEnabled(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.PagePanel)instance).IsScrollAnimationEnabled;
        }
        private void set_443_PagePanel_IsScrollAnimationEnabled(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.PagePanel)instance).IsScrollAnimationEnabled = (bool)Value;
        }
        private object get_444_PagePanel_IsTapped(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.PagePanel)instance).IsTapped;
        }
        private void set_444_PagePanel_IsTapped(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.PagePanel)instance).IsTapped = (bool)Value;
        }
        private object get_445_PagePanel_IsSnappingVertically(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.PagePanel)instance).IsSnappingVertically;
        }
        private void set_445_PagePanel_IsSnappingVertically(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.PagePanel)instance).IsSnappingVertically = (bool)Value;
        }
        private object get_446_PagePanel_Orientation(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.PagePanel)instance).Orientation;
        }
        private void set_446_PagePanel_Orientation(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.PagePanel)instance).Orientation = (global::Windows.UI.Xaml.Controls.Orientation)Value;
        }
        private object get_447_PagePanel_Position(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.PagePanel)instance).Position;
        }
        private void set_447_PagePanel_Position(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.PagePanel)instance).Position = (double)Value;
        }
        private object get_448_PagePanel_TapPagingArea(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.PagePanel)instance).TapPagingArea;
        }
        private void set_448_PagePanel_TapPagingArea(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.PagePanel)instance).TapPagingArea = (double)Value;
        }
        private object get_449_PagePanel_AreHorizontalSnapPointsRegular(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.PagePanel)instance).AreHorizontalSnapPointsRegular;
        }
        private object get_450_PagePanel_AreVerticalSnapPointsRegular(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.PagePanel)instance).AreVerticalSnapPointsRegular;
        }
        private object get_451_FromDoubleToDoubleConverter_StartSource(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Converters.FromDoubleToDoubleConverter)instance).StartSource;
        }
        private void set_451_FromDoubleToDoubleConverter_StartSource(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Converters.FromDoubleToDoubleConverter)instance).StartSource = (double)Value;
        }
        private object get_452_FromDoubleToDoubleConverter_EndSource(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Converters.FromDoubleToDoubleConverter)instance).EndSource;
        }
        private void set_452_FromDoubleToDoubleConverter_EndSource(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Converters.FromDoubleToDoubleConverter)instance).EndSource = (double)Value;
        }
        private object get_453_FromDoubleToDoubleConverter_UnderflowTarget(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Converters.FromDoubleToDoubleConverter)instance).UnderflowTarget;
        }
        private void set_453_FromDoubleToDoubleConverter_UnderflowTarget(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Converters.FromDoubleToDoubleConverter)instance).UnderflowTarget = (double)Value;
        }
        private object get_454_FromDoubleToDoubleConverter_OverflowTarget(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Converters.FromDoubleToDoubleConverter)instance).OverflowTarget;
        }
        private void set_454_FromDoubleToDoubleConverter_OverflowTarget(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Converters.FromDoubleToDoubleConverter)instance).OverflowTarget = (double)Value;
        }
        private object get_455_FromDoubleToDoubleConverter_StartTarget(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Converters.FromDoubleToDoubleConverter)instance).StartTarget;
        }
        private void set_455_FromDoubleToDoubleConverter_StartTarget(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Converters.FromDoubleToDoubleConverter)instance).StartTarget = (double)Value;
        }
        private object get_456_FromDoubleToDoubleConverter_EndTarget(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Converters.FromDoubleToDoubleConverter)instance).EndTarget;
        }
        private void set_456_FromDoubleToDoubleConverter_EndTarget(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Converters.FromDoubleToDoubleConverter)instance).EndTarget = (double)Value;
        }
        private object get_457_SolridexClientExceptionTemplateSelector_DefaultTemplate(object instance)
        {
            return ((global::Solridex.Views.TemplateSelectors.SolridexClientExceptionTemplateSelector)instance).DefaultTemplate;
        }
        private void set_457_SolridexClientExceptionTemplateSelector_DefaultTemplate(object instance, object Value)
        {
            ((global::Solridex.Views.TemplateSelectors.SolridexClientExceptionTemplateSelector)instance).DefaultTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_458_SolridexClientExceptionTemplateSelector_HandledClientErrorTemplate(object instance)
        {
            return ((global::Solridex.Views.TemplateSelectors.SolridexClientExceptionTemplateSelector)instance).HandledClientErrorTemplate;
        }
        private void set_458_SolridexClientExceptionTemplateSelector_HandledClientErrorTemplate(object instance, object Value)
        {
            ((global::Solridex.Views.TemplateSelectors.SolridexClientExceptionTemplateSelector)instance).HandledClientErrorTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_459_MatchType_DataTemplate(object instance)
        {
            return ((global::velneNex.Umbrella.Views.MatchType)instance).DataTemplate;
        }
        private void set_459_MatchType_DataTemplate(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.MatchType)instance).DataTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_460_MatchType_Types(object instance)
        {
            return ((global::velneNex.Umbrella.Views.MatchType)instance).Types;
        }
        private void set_460_MatchType_Types(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.MatchType)instance).Types = (string)Value;
        }
        private object get_461_TypesDataTemplateSelector_DefaultTemplate(object instance)
        {
            return ((global::velneNex.Umbrella.Views.TypesDataTemplateSelector)instance).DefaultTemplate;
        }
        private void set_461_TypesDataTemplateSelector_DefaultTemplate(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.TypesDataTemplateSelector)instance).DefaultTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_462_TypesDataTemplateSelector_Count(object instance)
        {
            return ((global::velneNex.Umbrella.Views.TypesDataTemplateSelector)instance).Count;
        }
        private object get_463_TypesDataTemplateSelector_IsReadOnly(object instance)
        {
            return ((global::velneNex.Umbrella.Views.TypesDataTemplateSelector)instance).IsReadOnly;
        }
        private object get_464_ScrollWithButtonsScrollViewerBehavior_ItemWidth(object instance)
        {
            return ((global::ApplicationFramework.Behaviors.ScrollWithButtonsScrollViewerBehavior)instance).ItemWidth;
        }
        private void set_464_ScrollWithButtonsScrollViewerBehavior_ItemWidth(object instance, object Value)
        {
            ((global::ApplicationFramework.Behaviors.ScrollWithButtonsScrollViewerBehavior)instance).ItemWidth = (double)Value;
        }
        private object get_465_ScrollWithButtonsScrollViewerBehavior_ItemMargin(object instance)
        {
            return ((global::ApplicationFramework.Behaviors.ScrollWithButtonsScrollViewerBehavior)instance).ItemMargin;
        }
        private void set_465_ScrollWithButtonsScrollViewerBehavior_ItemMargin(object instance, object Value)
        {
            ((global::ApplicationFramework.Behaviors.ScrollWithButtonsScrollViewerBehavior)instance).ItemMargin = (global::Windows.UI.Xaml.Thickness)Value;
        }
        private object get_466_ScrollWithButtonsScrollViewerBehavior_AreButtonsVisible(object instance)
        {
            return ((global::ApplicationFramework.Behaviors.ScrollWithButtonsScrollViewerBehavior)instance).AreButtonsVisible;
        }
        private void set_466_ScrollWithButtonsScrollViewerBehavior_AreButtonsVisible(object instance, object Value)
        {
            ((global::ApplicationFramework.Behaviors.ScrollWithButtonsScrollViewerBehavior)instance).AreButtonsVisible = (bool)Value;
        }
        private object get_467_ScrollWithButtonsScrollViewerBehavior_MoveRight(object instance)
        {
            return ((global::ApplicationFramework.Behaviors.ScrollWithButtonsScrollViewerBehavior)instance).MoveRight;
        }
        private void set_467_ScrollWithButtonsScrollViewerBehavior_MoveRight(object instance, object Value)
        {
            ((global::ApplicationFramework.Behaviors.ScrollWithButtonsScrollViewerBehavior)instance).MoveRight = (global::System.Windows.Input.ICommand)Value;
        }
        private object get_468_ScrollWithButtonsScrollViewerBehavior_MoveLeft(object instance)
        {
            return ((global::ApplicationFramework.Behaviors.ScrollWithButtonsScrollViewerBehavior)instance).MoveLeft;
        }
        private void set_468_ScrollWithButtonsScrollViewerBehavior_MoveLeft(object instance, object Value)
        {
            ((global::ApplicationFramework.Behaviors.ScrollWithButtonsScrollViewerBehavior)instance).MoveLeft = (global::System.Windows.Input.ICommand)Value;
        }
        private object get_469_ShowControlCommandTemplateSelector_OkTemplate(object instance)
        {
            return ((global::ApplicationFramework.Views.TemplateSelectors.ShowControlCommandTemplateSelector)instance).OkTemplate;
        }
        private void set_469_ShowControlCommandTemplateSelector_OkTemplate(object instance, object Value)
        {
            ((global::ApplicationFramework.Views.TemplateSelectors.ShowControlCommandTemplateSelector)instance).OkTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_470_ShowControlCommandTemplateSelector_CancelTemplate(object instance)
        {
            return ((global::ApplicationFramework.Views.TemplateSelectors.ShowControlCommandTemplateSelector)instance).CancelTemplate;
        }
        private void set_470_ShowControlCommandTemplateSelector_CancelTemplate(object instance, object Value)
        {
            ((global::ApplicationFramework.Views.TemplateSelectors.ShowControlCommandTemplateSelector)instance).CancelTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_471_SideMenuContentControl_IsOpened(object instance)
        {
            return ((global::ApplicationFramework.Views.Controls.SideMenuContentControl)instance).IsOpened;
        }
        private void set_471_SideMenuContentControl_IsOpened(object instance, object Value)
        {
            ((global::ApplicationFramework.Views.Controls.SideMenuContentControl)instance).IsOpened = (bool)Value;
        }
        private object get_472_SideMenuContentControl_IsMenuAvailable(object instance)
        {
            return ((global::ApplicationFramework.Views.Controls.SideMenuContentControl)instance).IsMenuAvailable;
        }
        private void set_472_SideMenuContentControl_IsMenuAvailable(object instance, object Value)
        {
            ((global::ApplicationFramework.Views.Controls.SideMenuContentControl)instance).IsMenuAvailable = (bool)Value;
        }
        private object get_473_SideMenuContentControl_SideMenuContent(object instance)
        {
            return ((global::ApplicationFramework.Views.Controls.SideMenuContentControl)instance).SideMenuContent;
        }
        private void set_473_SideMenuContentControl_SideMenuContent(object instance, object Value)
        {
            ((global::ApplicationFramework.Views.Controls.SideMenuContentControl)instance).SideMenuContent = Value;
        }
        private object get_474_SideMenuContentControl_IsNotificationsMarkerVisible(object instance)
        {
            return ((global::ApplicationFramework.Views.Controls.SideMenuContentControl)instance).IsNotificationsMarkerVisible;
        }
        private void set_474_SideMenuContentControl_IsNotificationsMarkerVisible(object instance, object Value)
        {
            ((global::ApplicationFramework.Views.Controls.SideMenuContentControl)instance).IsNotificationsMarkerVisible = (bool)Value;
        }
        private object get_475_SideMenuContentControl_SideMenuContentTemplate(object instance)
        {
            return ((global::ApplicationFramework.Views.Controls.SideMenuContentControl)instance).SideMenuContentTemplate;
        }
        private void set_475_SideMenuContentControl_SideMenuContentTemplate(object instance, object Value)
        {
            ((global::ApplicationFramework.Views.Controls.SideMenuContentControl)instance).SideMenuContentTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_476_StackedPageControl_ContentWidth(object instance)
        {
            return ((global::ApplicationFramework.Controls.StackedPageControl)instance).ContentWidth;
        }
        private void set_476_StackedPageControl_ContentWidth(object instance, object Value)
        {
            ((global::ApplicationFramework.Controls.StackedPageControl)instance).ContentWidth = (double)Value;
        }
        private object get_477_StackedPageControl_ContentHeader(object instance)
        {
            return ((global::ApplicationFramework.Controls.StackedPageControl)instance).ContentHeader;
        }
        private void set_477_StackedPageControl_ContentHeader(object instance, object Value)
        {
            ((global::ApplicationFramework.Controls.StackedPageControl)instance).ContentHeader = Value;
        }
        private object get_478_StackedPageControl_ContentHeaderTemplateSelector(object instance)
        {
            return ((global::ApplicationFramework.Controls.StackedPageControl)instance).ContentHeaderTemplateSelector;
        }
        private void set_478_StackedPageControl_ContentHeaderTemplateSelector(object instance, object Value)
        {
            ((global::ApplicationFramework.Controls.StackedPageControl)instance).ContentHeaderTemplateSelector = (global::Windows.UI.Xaml.Controls.DataTemplateSelector)Value;
        }
        private object get_479_StackedPageControl_ContentHeaderTemplate(object instance)
        {
            return ((global::ApplicationFramework.Controls.StackedPageControl)instance).ContentHeaderTemplate;
        }
        private void set_479_StackedPageControl_ContentHeaderTemplate(object instance, object Value)
        {
            ((global::ApplicationFramework.Controls.StackedPageControl)instance).ContentHeaderTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_480_IfDataContext_Content(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.IfDataContext)instance).Content;
        }
        private void set_480_IfDataContext_Content(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.IfDataContext)instance).Content = (global::Windows.UI.Xaml.FrameworkElement)Value;
        }
        private object get_481_IfDataContext_RegisterOnGlobalProgress(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.IfDataContext)instance).RegisterOnGlobalProgress;
        }
        private void set_481_IfDataContext_RegisterOnGlobalProgress(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.IfDataContext)instance).RegisterOnGlobalProgress = (bool)Value;
        }
        private object get_482_IfDataContext_WaitingTemplate(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.IfDataContext)instance).WaitingTemplate;
        }
        private void set_482_IfDataContext_WaitingTemplate(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.IfDataContext)instance).WaitingTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_483_IfDataContext_Delay(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.IfDataContext)instance).Delay;
        }
        private void set_483_IfDataContext_Delay(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.IfDataContext)instance).Delay = (global::System.TimeSpan)Value;
        }
        private object get_484_IfDataContext_InvalidateLayoutOnChange(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.IfDataContext)instance).InvalidateLayoutOnChange;
        }
        private void set_484_IfDataContext_InvalidateLayoutOnChange(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.IfDataContext)instance).InvalidateLayoutOnChange = (bool)Value;
        }
        private object get_485_StatusAggregator_Model(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.Status.StatusAggregator)instance).Model;
        }
        private void set_485_StatusAggregator_Model(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.Status.StatusAggregator)instance).Model = Value;
        }
        private object get_486_StatusAggregator_IsBusy(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.Status.StatusAggregator)instance).IsBusy;
        }
        private object get_487_RichTextSelectionBehavior_VerticalPopupOffset(object instance)
        {
            return ((global::Solridex.Views.Behaviors.RichTextSelectionBehavior)instance).VerticalPopupOffset;
        }
        private void set_487_RichTextSelectionBehavior_VerticalPopupOffset(object instance, object Value)
        {
            ((global::Solridex.Views.Behaviors.RichTextSelectionBehavior)instance).VerticalPopupOffset = (double)Value;
        }
        private object get_488_RichTextSelectionBehavior_ParagraphCommentPopupTemplate(object instance)
        {
            return ((global::Solridex.Views.Behaviors.RichTextSelectionBehavior)instance).ParagraphCommentPopupTemplate;
        }
        private void set_488_RichTextSelectionBehavior_ParagraphCommentPopupTemplate(object instance, object Value)
        {
            ((global::Solridex.Views.Behaviors.RichTextSelectionBehavior)instance).ParagraphCommentPopupTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_489_RichTextSelectionBehavior_IsInTextSelectionMode(object instance)
        {
            return ((global::Solridex.Views.Behaviors.RichTextSelectionBehavior)instance).IsInTextSelectionMode;
        }
        private void set_489_RichTextSelectionBehavior_IsInTextSelectionMode(object instance, object Value)
        {
            ((global::Solridex.Views.Behaviors.RichTextSelectionBehavior)instance).IsInTextSelectionMode = (bool)Value;
        }
        private object get_490_TextColumns_IsReading(object instance)
        {
            return ((global::Solridex.Views.Controls.TextColumns)instance).IsReading;
        }
        private void set_490_TextColumns_IsReading(object instance, object Value)
        {
            ((global::Solridex.Views.Controls.TextColumns)instance).IsReading = (bool)Value;
        }
        private object get_491_TextColumns_IsManuallySliding(object instance)
        {
            return ((global::Solridex.Views.Controls.TextColumns)instance).IsManuallySliding;
        }
        private void set_491_TextColumns_IsManuallySliding(object instance, object Value)
        {
            ((global::Solridex.Views.Controls.TextColumns)instance).IsManuallySliding = (bool)Value;
        }
        private object get_492_TextColumns_ReadingPosition(object instance)
        {
            return ((global::Solridex.Views.Controls.TextColumns)instance).ReadingPosition;
        }
        private void set_492_TextColumns_ReadingPosition(object instance, object Value)
        {
            ((global::Solridex.Views.Controls.TextColumns)instance).ReadingPosition = (double)Value;
        }
        private object get_493_TextColumns_HeaderTemplate(object instance)
        {
            return ((global::Solridex.Views.Controls.TextColumns)instance).HeaderTemplate;
        }
        private void set_493_TextColumns_HeaderTemplate(object instance, object Value)
        {
            ((global::Solridex.Views.Controls.TextColumns)instance).HeaderTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_494_TextColumns_InlineCommentCountIndicatorTemplate(object instance)
        {
            return ((global::Solridex.Views.Controls.TextColumns)instance).InlineCommentCountIndicatorTemplate;
        }
        private void set_494_TextColumns_InlineCommentCountIndicatorTemplate(object instance, object Value)
        {
            ((global::Solridex.Views.Controls.TextColumns)instance).InlineCommentCountIndicatorTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_495_TextColumns_RichTextColumnTemplate(object instance)
        {
            return ((global::Solridex.Views.Controls.TextColumns)instance).RichTextColumnTemplate;
        }
        private void set_495_TextColumns_RichTextColumnTemplate(object instance, object Value)
        {
            ((global::Solridex.Views.Controls.TextColumns)instance).RichTextColumnTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_496_TextColumns_ParagraphAnchorTemplate(object instance)
        {
            return ((global::Solridex.Views.Controls.TextColumns)instance).ParagraphAnchorTemplate;
        }
        private void set_496_TextColumns_ParagraphAnchorTemplate(object instance, object Value)
        {
            ((global::Solridex.Views.Controls.TextColumns)instance).ParagraphAnchorTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_497_TextColumns_PageCount(object instance)
        {
            return ((global::Solridex.Views.Controls.TextColumns)instance).PageCount;
        }
        private void set_497_TextColumns_PageCount(object instance, object Value)
        {
            ((global::Solridex.Views.Controls.TextColumns)instance).PageCount = (int)Value;
        }
        private object get_498_TextColumns_Paragraphs(object instance)
        {
            return ((global::Solridex.Views.Controls.TextColumns)instance).Paragraphs;
        }
        private void set_498_TextColumns_Paragraphs(object instance, object Value)
        {
            ((global::Solridex.Views.Controls.TextColumns)instance).Paragraphs = (global::ApplicationFramework.Presentation.ParentedItem<global::Solridex.Business.Entities.ParagraphInfo,global::Solridex.Presentation.Content.Story.StoryPartItemViewModel>[])Value;
        }
        private object get_499_TextColumns_ParagraphMargin(object instance)
        {
            return ((global::Solridex.Views.Controls.TextColumns)instance).ParagraphMargin;
        }
        private void set_499_TextColumns_ParagraphMargin(object instance, object Value)
        {
            ((global::Solridex.Views.Controls.TextColumns)instance).ParagraphMargin = (global::Windows.UI.Xaml.Thickness)Value;
        }
        private object get_500_TextColumns_HasColumns(object instance)
        {
            return ((global::Solridex.Views.Controls.TextColumns)instance).HasColumns;
        }
        private void set_500_TextColumns_HasColumns(object instance, object Value)
        {
            ((global::Solridex.Views.Controls.TextColumns)instance).HasColumns = (bool)Value;
        }
        private object get_501_TextColumns_PagesInItem(object instance)
        {
            return ((global::Solridex.Views.Controls.TextColumns)instance).PagesInItem;
        }
        private void set_501_TextColumns_PagesInItem(object instance, object Value)
        {
            ((global::Solridex.Views.Controls.TextColumns)instance).PagesInItem = (int)Value;
        }
        private object get_502_TextColumns_PagesRemaining(object instance)
        {
            return ((global::Solridex.Views.Controls.TextColumns)instance).PagesRemaining;
        }
        private void set_502_TextColumns_PagesRemaining(object instance, object Value)
        {
            ((global::Solridex.Views.Controls.TextColumns)instance).PagesRemaining = (int)Value;
        }
        private object get_503_RichTextColumns_RichTextContent(object instance)
        {
            return ((global::Solridex.Views.Controls.RichTextColumns)instance).RichTextContent;
        }
        private void set_503_RichTextColumns_RichTextContent(object instance, object Value)
        {
            ((global::Solridex.Views.Controls.RichTextColumns)instance).RichTextContent = (global::Windows.UI.Xaml.Controls.RichTextBlock)Value;
        }
        private object get_504_RichTextColumns_HasColumns(object instance)
        {
            return ((global::Solridex.Views.Controls.RichTextColumns)instance).HasColumns;
        }
        private void set_504_RichTextColumns_HasColumns(object instance, object Value)
        {
            ((global::Solridex.Views.Controls.RichTextColumns)instance).HasColumns = (bool)Value;
        }
        private object get_505_RichTextColumns_ReadingPosition(object instance)
        {
            return ((global::Solridex.Views.Controls.RichTextColumns)instance).ReadingPosition;
        }
        private void set_505_RichTextColumns_ReadingPosition(object instance, object Value)
        {
            ((global::Solridex.Views.Controls.RichTextColumns)instance).ReadingPosition = (double)Value;
        }
        private object get_506_RichTextColumns_ColumnTemplate(object instance)
        {
            return ((global::Solridex.Views.Controls.RichTextColumns)instance).ColumnTemplate;
        }
        private void set_506_RichTextColumns_ColumnTemplate(object instance, object Value)
        {
            ((global::Solridex.Views.Controls.RichTextColumns)instance).ColumnTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_507_RichTextColumns_PagesInItem(object instance)
        {
            return ((global::Solridex.Views.Controls.RichTextColumns)instance).PagesInItem;
        }
        private void set_507_RichTextColumns_PagesInItem(object instance, object Value)
        {
            ((global::Solridex.Views.Controls.RichTextColumns)instance).PagesInItem = (int)Value;
        }
        private object get_508_RichTextColumns_PagesRemaining(object instance)
        {
            return ((global::Solridex.Views.Controls.RichTextColumns)instance).PagesRemaining;
        }
        private void set_508_RichTextColumns_PagesRemaining(object instance, object Value)
        {
            ((global::Solridex.Views.Controls.RichTextColumns)instance).PagesRemaining = (int)Value;
        }
        private object get_509_RichTextColumns_ControlHeight(object instance)
        {
            return ((global::Solridex.Views.Controls.RichTextColumns)instance).ControlHeight;
        }
        private void set_509_RichTextColumns_ControlHeight(object instance, object Value)
        {
            ((global::Solridex.Views.Controls.RichTextColumns)instance).ControlHeight = (double)Value;
        }
        private object get_510_RichTextColumns_ControlWidth(object instance)
        {
            return ((global::Solridex.Views.Controls.RichTextColumns)instance).ControlWidth;
        }
        private void set_510_RichTextColumns_ControlWidth(object instance, object Value)
        {
            ((global::Solridex.Views.Controls.RichTextColumns)instance).ControlWidth = (double)Value;
        }
        private object get_511_RichTextColumns_PageScrollingDelta(object instance)
        {
            return ((global::Solridex.Views.Controls.RichTextColumns)instance).PageScrollingDelta;
        }
        private void set_511_RichTextColumns_PageScrollingDelta(object instance, object Value)
        {
            ((global::Solridex.Views.Controls.RichTextColumns)instance).PageScrollingDelta = (double)Value;
        }
        private object get_512_RichTextColumns_AreHorizontalSnapPointsRegular(object instance)
        {
            return ((global::Solridex.Views.Controls.RichTextColumns)instance).AreHorizontalSnapPointsRegular;
        }
        private object get_513_RichTextColumns_AreVerticalSnapPointsRegular(object instance)
        {
            return ((global::Solridex.Views.Controls.RichTextColumns)instance).AreVerticalSnapPointsRegular;
        }
        private object get_514_TextColumnsTapBehavior_IsReading(object instance)
        {
            return ((global::ApplicationFramework.Behaviors.TextColumnsTapBehavior)instance).IsReading;
        }
        private void set_514_TextColumnsTapBehavior_IsReading(object instance, object Value)
        {
            ((global::ApplicationFramework.Behaviors.TextColumnsTapBehavior)instance).IsReading = (bool)Value;
        }
        private object get_515_TextColumnsTapBehavior_PageSwitchTapAreaRatio(object instance)
        {
            return ((global::ApplicationFramework.Behaviors.TextColumnsTapBehavior)instance).PageSwitchTapAreaRatio;
        }
        private void set_515_TextColumnsTapBehavior_PageSwitchTapAreaRatio(object instance, object Value)
        {
            ((global::ApplicationFramework.Behaviors.TextColumnsTapBehavior)instance).PageSwitchTapAreaRatio = (double)Value;
        }
        private object get_516_MenuPresenter_Child(object instance)
        {
            return ((global::Solridex.Views.Layouting.MenuPresenter)instance).Child;
        }
        private object get_517_AppBarButtonCommand_EnableCanExecuteWorkaround(object instance)
        {
            return global::velneNex.Umbrella.Views.Behaviors.AppBarButtonCommand.GetEnableCanExecuteWorkaround((global::Windows.UI.Xaml.Controls.AppBarButton)instance);
        }
        private void set_517_AppBarButtonCommand_EnableCanExecuteWorkaround(object instance, object Value)
        {
            global::velneNex.Umbrella.Views.Behaviors.AppBarButtonCommand.SetEnableCanExecuteWorkaround((global::Windows.UI.Xaml.Controls.AppBarButton)instance, (bool)Value);
        }
        private object get_518_SearchControlComponentProperties_Component(object instance)
        {
            return ((global::velneNex.Umbrella.Components.Search.Views.SearchControlComponentProperties)instance).Component;
        }
        private void set_518_SearchControlComponentProperties_Component(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Components.Search.Views.SearchControlComponentProperties)instance).Component = (global::velneNex.Umbrella.Components.Search.Presentation.SearchComponent)Value;
        }
    }
}
#pragma warning restore 108
#pragma warning restore 114

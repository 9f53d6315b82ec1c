namespace Solridex.Solridex_WPA81_XamlTypeInfo
{
    internal partial class XamlTypeInfoProvider
    {
        private object get_279_TemplatedParent_InstanceValue(object instance)
        {
            return global::velneNex.Umbrella.Components.Search.Views.TemplatedParent.GetInstanceValue((global::Windows.UI.Xaml.DependencyObject)instance);
        }
        private void set_279_TemplatedParent_InstanceValue(object instance, object Value)
        {
            global::velneNex.Umbrella.Components.Search.Views.TemplatedParent.SetInstanceValue((global::Windows.UI.Xaml.DependencyObject)instance, Value);
        }

        private object get_280_TextBoxWordBehavior_StoryTag(object instance)
        {
            return ((global::ApplicationFramework.Behaviors.TextBoxWordBehavior)instance).StoryTag;
        }
        private void set_280_TextBoxWordBehavior_StoryTag(object instance, object Value)
        {
            ((global::ApplicationFramework.Behaviors.TextBoxWordBehavior)instance).StoryTag = (global::System.String) Value;
        }

        private object get_281_PageList_Items(object instance)
        {
            return (global::System.Collections.ObjectModel.ObservableCollection<object>)((global::velneNex.Umbrella.Views.Controls.PageList)instance).Items;
        }

        private object get_282_PageList_FixedFirstItemSize(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.PageList)instance).FixedFirstItemSize;
        }
        private void set_282_PageList_FixedFirstItemSize(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.PageList)instance).FixedFirstItemSize = (global::System.Double) Value;
        }

        private object get_283_PageList_SelectedIndex(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.PageList)instance).SelectedIndex;
        }
        private void set_283_PageList_SelectedIndex(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.PageList)instance).SelectedIndex = (global::System.Int32) Value;
        }

        private object get_284_PageList_ItemContainerStyle(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.PageList)instance).ItemContainerStyle;
        }
        private void set_284_PageList_ItemContainerStyle(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.PageList)instance).ItemContainerStyle = (global::Windows.UI.Xaml.Style)Value;
        }

        private object get_285_PageList_ItemsSource(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.PageList)instance).ItemsSource;
        }
        private void set_285_PageList_ItemsSource(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.PageList)instance).ItemsSource = Value;
        }

        private object get_286_PageList_ItemTemplate(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.PageList)instance).ItemTemplate;
        }
        private void set_286_PageList_ItemTemplate(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.PageList)instance).ItemTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }

        private object get_287_PageList_ItemTemplateSelector(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.PageList)instance).ItemTemplateSelector;
        }
        private void set_287_PageList_ItemTemplateSelector(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.PageList)instance).ItemTemplateSelector = (global::Windows.UI.Xaml.Controls.DataTemplateSelector)Value;
        }

        private object get_288_PageList_Orientation(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.PageList)instance).Orientation;
        }
        private void set_288_PageList_Orientation(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.PageList)instance).Orientation = (global::Windows.UI.Xaml.Controls.Orientation) Value;
        }

        private object get_289_PageList_SelectedItem(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.PageList)instance).SelectedItem;
        }
        private void set_289_PageList_SelectedItem(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.PageList)instance).SelectedItem = Value;
        }

        private object get_290_PageList_CreateBeforeCount(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.PageList)instance).CreateBeforeCount;
        }
        private void set_290_PageList_CreateBeforeCount(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.PageList)instance).CreateBeforeCount = (global::System.Int32) Value;
        }

        private object get_291_PageList_CreateAfterCount(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.PageList)instance).CreateAfterCount;
        }
        private void set_291_PageList_CreateAfterCount(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.PageList)instance).CreateAfterCount = (global::System.Int32) Value;
        }

        private object get_292_PageList_IsRecyclingEnabled(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.PageList)instance).IsRecyclingEnabled;
        }
        private void set_292_PageList_IsRecyclingEnabled(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.PageList)instance).IsRecyclingEnabled = (global::System.Boolean) Value;
        }

        private object get_293_MultiSelectBehavior_SelectedItems(object instance)
        {
            return ((global::ApplicationFramework.Behaviors.MultiSelectBehavior)instance).SelectedItems;
        }
        private void set_293_MultiSelectBehavior_SelectedItems(object instance, object Value)
        {
            ((global::ApplicationFramework.Behaviors.MultiSelectBehavior)instance).SelectedItems = Value;
        }

        private object get_294_ReadingListItemSelector_ReadingListTemplate(object instance)
        {
            return ((global::Solridex.Views.Pages.ReadingList.ReadingListItemSelector)instance).ReadingListTemplate;
        }
        private void set_294_ReadingListItemSelector_ReadingListTemplate(object instance, object Value)
        {
            ((global::Solridex.Views.Pages.ReadingList.ReadingListItemSelector)instance).ReadingListTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }

        private object get_295_ReadingListItemSelector_LibraryTemplate(object instance)
        {
            return ((global::Solridex.Views.Pages.ReadingList.ReadingListItemSelector)instance).LibraryTemplate;
        }
        private void set_295_ReadingListItemSelector_LibraryTemplate(object instance, object Value)
        {
            ((global::Solridex.Views.Pages.ReadingList.ReadingListItemSelector)instance).LibraryTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }

        private object get_296_SupportNodeSelector_ReportCheckmarkTemplate(object instance)
        {
            return ((global::Solridex.Views.Pages.Report.SupportNodeSelector)instance).ReportCheckmarkTemplate;
        }
        private void set_296_SupportNodeSelector_ReportCheckmarkTemplate(object instance, object Value)
        {
            ((global::Solridex.Views.Pages.Report.SupportNodeSelector)instance).ReportCheckmarkTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }

        private object get_297_SupportNodeSelector_ReportEditTextTemplate(object instance)
        {
            return ((global::Solridex.Views.Pages.Report.SupportNodeSelector)instance).ReportEditTextTemplate;
        }
        private void set_297_SupportNodeSelector_ReportEditTextTemplate(object instance, object Value)
        {
            ((global::Solridex.Views.Pages.Report.SupportNodeSelector)instance).ReportEditTextTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }

        private object get_298_SupportNodeSelector_ReportTextFinalTemplate(object instance)
        {
            return ((global::Solridex.Views.Pages.Report.SupportNodeSelector)instance).ReportTextFinalTemplate;
        }
        private void set_298_SupportNodeSelector_ReportTextFinalTemplate(object instance, object Value)
        {
            ((global::Solridex.Views.Pages.Report.SupportNodeSelector)instance).ReportTextFinalTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }

        private object get_299_SupportNodeSelector_ReportTextWithSubtitleTemplate(object instance)
        {
            return ((global::Solridex.Views.Pages.Report.SupportNodeSelector)instance).ReportTextWithSubtitleTemplate;
        }
        private void set_299_SupportNodeSelector_ReportTextWithSubtitleTemplate(object instance, object Value)
        {
            ((global::Solridex.Views.Pages.Report.SupportNodeSelector)instance).ReportTextWithSubtitleTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }

        private object get_300_SupportNodeSelector_ReportTextTemplate(object instance)
        {
            return ((global::Solridex.Views.Pages.Report.SupportNodeSelector)instance).ReportTextTemplate;
        }
        private void set_300_SupportNodeSelector_ReportTextTemplate(object instance, object Value)
        {
            ((global::Solridex.Views.Pages.Report.SupportNodeSelector)instance).ReportTextTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }

        private object get_301_SupportNodeSelector_ReportUrlTemplate(object instance)
        {
            return ((global::Solridex.Views.Pages.Report.SupportNodeSelector)instance).ReportUrlTemplate;
        }
        private void set_301_SupportNodeSelector_ReportUrlTemplate(object instance, object Value)
        {
            ((global::Solridex.Views.Pages.Report.SupportNodeSelector)instance).ReportUrlTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }

        private object get_302_SupportNodeSelector_ReportButtonTemplate(object instance)
        {
            return ((global::Solridex.Views.Pages.Report.SupportNodeSelector)instance).ReportButtonTemplate;
        }
        private void set_302_SupportNodeSelector_ReportButtonTemplate(object instance, object Value)
        {
            ((global::Solridex.Views.Pages.Report.SupportNodeSelector)instance).ReportButtonTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }

        private object get_303_SearchControl_ViewModel(object instance)
        {
            return ((global::velneNex.Umbrella.Components.Search.Views.SearchControl)instance).ViewModel;
        }
        private void set_303_SearchControl_ViewModel(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Components.Search.Views.SearchControl)instance).ViewModel = (global::velneNex.Umbrella.Presentation.Light.ViewModelBase)Value;
        }

        private object get_304_SearchControl_Watermark(object instance)
        {
            return ((global::velneNex.Umbrella.Components.Search.Views.SearchControl)instance).Watermark;
        }
        private void set_304_SearchControl_Watermark(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Components.Search.Views.SearchControl)instance).Watermark = Value;
        }

        private object get_305_SearchControl_SearchProperties(object instance)
        {
            return ((global::velneNex.Umbrella.Components.Search.Views.SearchControl)instance).SearchProperties;
        }
        private void set_305_SearchControl_SearchProperties(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Components.Search.Views.SearchControl)instance).SearchProperties = (global::velneNex.Umbrella.Components.Search.Views.SearchControlComponentProperties)Value;
        }

        private object get_306_SearchControl_SearchBoxStyle(object instance)
        {
            return ((global::velneNex.Umbrella.Components.Search.Views.SearchControl)instance).SearchBoxStyle;
        }
        private void set_306_SearchControl_SearchBoxStyle(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Components.Search.Views.SearchControl)instance).SearchBoxStyle = (global::Windows.UI.Xaml.Style)Value;
        }

        private object get_307_SearchControl_ResultsPresenterStyle(object instance)
        {
            return ((global::velneNex.Umbrella.Components.Search.Views.SearchControl)instance).ResultsPresenterStyle;
        }
        private void set_307_SearchControl_ResultsPresenterStyle(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Components.Search.Views.SearchControl)instance).ResultsPresenterStyle = (global::Windows.UI.Xaml.Style)Value;
        }

        private object get_308_SearchControl_SuggestionTemplate(object instance)
        {
            return ((global::velneNex.Umbrella.Components.Search.Views.SearchControl)instance).SuggestionTemplate;
        }
        private void set_308_SearchControl_SuggestionTemplate(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Components.Search.Views.SearchControl)instance).SuggestionTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }

        private object get_309_SearchControl_ResultTemplate(object instance)
        {
            return ((global::velneNex.Umbrella.Components.Search.Views.SearchControl)instance).ResultTemplate;
        }
        private void set_309_SearchControl_ResultTemplate(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Components.Search.Views.SearchControl)instance).ResultTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }

        private object get_310_SearchControl_ResultContainerStyle(object instance)
        {
            return ((global::velneNex.Umbrella.Components.Search.Views.SearchControl)instance).ResultContainerStyle;
        }
        private void set_310_SearchControl_ResultContainerStyle(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Components.Search.Views.SearchControl)instance).ResultContainerStyle = (global::Windows.UI.Xaml.Style)Value;
        }

        private object get_311_SearchControl_IsAutoFocus(object instance)
        {
            return ((global::velneNex.Umbrella.Components.Search.Views.SearchControl)instance).IsAutoFocus;
        }
        private void set_311_SearchControl_IsAutoFocus(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Components.Search.Views.SearchControl)instance).IsAutoFocus = (global::System.Boolean) Value;
        }

        private object get_312_QuickSearchResultTypeConverter_DefaultValue(object instance)
        {
            return ((global::Solridex.Views.Pages.Search.QuickSearchResultTypeConverter)instance).DefaultValue;
        }
        private void set_312_QuickSearchResultTypeConverter_DefaultValue(object instance, object Value)
        {
            ((global::Solridex.Views.Pages.Search.QuickSearchResultTypeConverter)instance).DefaultValue = (global::System.String) Value;
        }

        private object get_313_QuickSearchResultTypeConverter_RecentSearchValue(object instance)
        {
            return ((global::Solridex.Views.Pages.Search.QuickSearchResultTypeConverter)instance).RecentSearchValue;
        }
        private void set_313_QuickSearchResultTypeConverter_RecentSearchValue(object instance, object Value)
        {
            ((global::Solridex.Views.Pages.Search.QuickSearchResultTypeConverter)instance).RecentSearchValue = (global::System.String) Value;
        }

        private object get_314_QuickSearchResultTypeConverter_SuggestedSearchValue(object instance)
        {
            return ((global::Solridex.Views.Pages.Search.QuickSearchResultTypeConverter)instance).SuggestedSearchValue;
        }
        private void set_314_QuickSearchResultTypeConverter_SuggestedSearchValue(object instance, object Value)
        {
            ((global::Solridex.Views.Pages.Search.QuickSearchResultTypeConverter)instance).SuggestedSearchValue = (global::System.String) Value;
        }

        private object get_315_QuickSearchResultTypeConverter_AutoCompleteSearchValue(object instance)
        {
            return ((global::Solridex.Views.Pages.Search.QuickSearchResultTypeConverter)instance).AutoCompleteSearchValue;
        }
        private void set_315_QuickSearchResultTypeConverter_AutoCompleteSearchValue(object instance, object Value)
        {
            ((global::Solridex.Views.Pages.Search.QuickSearchResultTypeConverter)instance).AutoCompleteSearchValue = (global::System.String) Value;
        }

        private object get_316_QuickSearchResultTypeConverter_InLibraryValue(object instance)
        {
            return ((global::Solridex.Views.Pages.Search.QuickSearchResultTypeConverter)instance).InLibraryValue;
        }
        private void set_316_QuickSearchResultTypeConverter_InLibraryValue(object instance, object Value)
        {
            ((global::Solridex.Views.Pages.Search.QuickSearchResultTypeConverter)instance).InLibraryValue = (global::System.String) Value;
        }

        private object get_317_QuickSearchGroupHeaderSelector_TextHeaderTemplate(object instance)
        {
            return ((global::Solridex.Views.Pages.Search.QuickSearchGroupHeaderSelector)instance).TextHeaderTemplate;
        }
        private void set_317_QuickSearchGroupHeaderSelector_TextHeaderTemplate(object instance, object Value)
        {
            ((global::Solridex.Views.Pages.Search.QuickSearchGroupHeaderSelector)instance).TextHeaderTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }

        private object get_318_QuickSearchGroupHeaderSelector_EmptyHeaderTemplate(object instance)
        {
            return ((global::Solridex.Views.Pages.Search.QuickSearchGroupHeaderSelector)instance).EmptyHeaderTemplate;
        }
        private void set_318_QuickSearchGroupHeaderSelector_EmptyHeaderTemplate(object instance, object Value)
        {
            ((global::Solridex.Views.Pages.Search.QuickSearchGroupHeaderSelector)instance).EmptyHeaderTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }

        private object get_319_QuickSearchResultSelector_SearchTermTemplate(object instance)
        {
            return ((global::Solridex.Views.Pages.Search.QuickSearchResultSelector)instance).SearchTermTemplate;
        }
        private void set_319_QuickSearchResultSelector_SearchTermTemplate(object instance, object Value)
        {
            ((global::Solridex.Views.Pages.Search.QuickSearchResultSelector)instance).SearchTermTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }

        private object get_320_QuickSearchResultSelector_StoryTemplate(object instance)
        {
            return ((global::Solridex.Views.Pages.Search.QuickSearchResultSelector)instance).StoryTemplate;
        }
        private void set_320_QuickSearchResultSelector_StoryTemplate(object instance, object Value)
        {
            ((global::Solridex.Views.Pages.Search.QuickSearchResultSelector)instance).StoryTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }

        private object get_321_QuickSearchResultSelector_UserTemplate(object instance)
        {
            return ((global::Solridex.Views.Pages.Search.QuickSearchResultSelector)instance).UserTemplate;
        }
        private void set_321_QuickSearchResultSelector_UserTemplate(object instance, object Value)
        {
            ((global::Solridex.Views.Pages.Search.QuickSearchResultSelector)instance).UserTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }

        private object get_322_AnimatedControl_IsAnimating(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.AnimatedControl)instance).IsAnimating;
        }
        private void set_322_AnimatedControl_IsAnimating(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.AnimatedControl)instance).IsAnimating = (global::System.Boolean) Value;
        }

        private object get_323_AnimatedControl_IsAutoAnimating(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.AnimatedControl)instance).IsAutoAnimating;
        }
        private void set_323_AnimatedControl_IsAutoAnimating(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.AnimatedControl)instance).IsAutoAnimating = (global::System.Boolean) Value;
        }

        private object get_324_EditStoriesGroupHeaderSelector_ContinueWritingTemplate(object instance)
        {
            return ((global::Solridex.Views.Pages.StoryEdit.EditStoriesGroupHeaderSelector)instance).ContinueWritingTemplate;
        }
        private void set_324_EditStoriesGroupHeaderSelector_ContinueWritingTemplate(object instance, object Value)
        {
            ((global::Solridex.Views.Pages.StoryEdit.EditStoriesGroupHeaderSelector)instance).ContinueWritingTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }

        private object get_325_EditStoriesGroupHeaderSelector_WorksTemplate(object instance)
        {
            return ((global::Solridex.Views.Pages.StoryEdit.EditStoriesGroupHeaderSelector)instance).WorksTemplate;
        }
        private void set_325_EditStoriesGroupHeaderSelector_WorksTemplate(object instance, object Value)
        {
            ((global::Solridex.Views.Pages.StoryEdit.EditStoriesGroupHeaderSelector)instance).WorksTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }

        private object get_326_EditStoriesItemTemplateSelector_ContinueWritingTemplate(object instance)
        {
            return ((global::Solridex.Views.Pages.StoryEdit.EditStoriesItemTemplateSelector)instance).ContinueWritingTemplate;
        }
        private void set_326_EditStoriesItemTemplateSelector_ContinueWritingTemplate(object instance, object Value)
        {
            ((global::Solridex.Views.Pages.StoryEdit.EditStoriesItemTemplateSelector)instance).ContinueWritingTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }

        private object get_327_EditStoriesItemTemplateSelector_WorksTemplate(object instance)
        {
            return ((global::Solridex.Views.Pages.StoryEdit.EditStoriesItemTemplateSelector)instance).WorksTemplate;
        }
        private void set_327_EditStoriesItemTemplateSelector_WorksTemplate(object instance, object Value)
        {
            ((global::Solridex.Views.Pages.StoryEdit.EditStoriesItemTemplateSelector)instance).WorksTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }

        private object get_328_StoryToEditStoryPageTitleConverter_CreateStory(object instance)
        {
            return ((global::Solridex.Views.Pages.StoryEdit.StoryToEditStoryPageTitleConverter)instance).CreateStory;
        }
        private void set_328_StoryToEditStoryPageTitleConverter_CreateStory(object instance, object Value)
        {
            ((global::Solridex.Views.Pages.StoryEdit.StoryToEditStoryPageTitleConverter)instance).CreateStory = (global::System.String) Value;
        }

        private object get_329_StoryToEditStoryPageTitleConverter_EditStory(object instance)
        {
            return ((global::Solridex.Views.Pages.StoryEdit.StoryToEditStoryPageTitleConverter)instance).EditStory;
        }
        private void set_329_StoryToEditStoryPageTitleConverter_EditStory(object instance, object Value)
        {
            ((global::Solridex.Views.Pages.StoryEdit.StoryToEditStoryPageTitleConverter)instance).EditStory = (global::System.String) Value;
        }

        private object get_330_FromEnumerableHasAnyToVisibilityConverter_VisibilityOnEnumerableHasAny(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Converters.FromEnumerableHasAnyToVisibilityConverter)instance).VisibilityOnEnumerableHasAny;
        }
        private void set_330_FromEnumerableHasAnyToVisibilityConverter_VisibilityOnEnumerableHasAny(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Converters.FromEnumerableHasAnyToVisibilityConverter)instance).VisibilityOnEnumerableHasAny = (global::velneNex.Umbrella.Views.Converters.VisibilityOnEnumerableHasAny) Value;
        }

        private object get_331_EditingControlHeightBehavior_IsEditing(object instance)
        {
            return ((global::ApplicationFramework.Behaviors.EditingControlHeightBehavior)instance).IsEditing;
        }
        private void set_331_EditingControlHeightBehavior_IsEditing(object instance, object Value)
        {
            ((global::ApplicationFramework.Behaviors.EditingControlHeightBehavior)instance).IsEditing = (global::System.Boolean) Value;
        }

        private object get_332_ButtonClickCounterBehavior_ClickCount(object instance)
        {
            return ((global::Solridex.Views.Behaviors.ButtonClickCounterBehavior)instance).ClickCount;
        }
        private void set_332_ButtonClickCounterBehavior_ClickCount(object instance, object Value)
        {
            ((global::Solridex.Views.Behaviors.ButtonClickCounterBehavior)instance).ClickCount = (global::System.Int32) Value;
        }

        private object get_333_RichEditBehavior_InitText(object instance)
        {
            return ((global::ApplicationFramework.Behaviors.RichEditBehavior)instance).InitText;
        }
        private void set_333_RichEditBehavior_InitText(object instance, object Value)
        {
            ((global::ApplicationFramework.Behaviors.RichEditBehavior)instance).InitText = (global::System.String) Value;
        }

        private object get_334_RichEditBehavior_IsFirstLoad(object instance)
        {
            return ((global::ApplicationFramework.Behaviors.RichEditBehavior)instance).IsFirstLoad;
        }
        private void set_334_RichEditBehavior_IsFirstLoad(object instance, object Value)
        {
            ((global::ApplicationFramework.Behaviors.RichEditBehavior)instance).IsFirstLoad = (global::System.Boolean) Value;
        }

        private object get_335_RichEditBehavior_Text(object instance)
        {
            return ((global::ApplicationFramework.Behaviors.RichEditBehavior)instance).Text;
        }
        private void set_335_RichEditBehavior_Text(object instance, object Value)
        {
            ((global::ApplicationFramework.Behaviors.RichEditBehavior)instance).Text = (global::System.String) Value;
        }

        private object get_336_RichEditBehavior_PlainText(object instance)
        {
            return ((global::ApplicationFramework.Behaviors.RichEditBehavior)instance).PlainText;
        }
        private void set_336_RichEditBehavior_PlainText(object instance, object Value)
        {
            ((global::ApplicationFramework.Behaviors.RichEditBehavior)instance).PlainText = (global::System.String) Value;
        }

        private object get_337_RichEditBehavior_CanUndo(object instance)
        {
            return ((global::ApplicationFramework.Behaviors.RichEditBehavior)instance).CanUndo;
        }
        private void set_337_RichEditBehavior_CanUndo(object instance, object Value)
        {
            ((global::ApplicationFramework.Behaviors.RichEditBehavior)instance).CanUndo = (global::System.Boolean) Value;
        }

        private object get_338_RichEditBehavior_CanRedo(object instance)
        {
            return ((global::ApplicationFramework.Behaviors.RichEditBehavior)instance).CanRedo;
        }
        private void set_338_RichEditBehavior_CanRedo(object instance, object Value)
        {
            ((global::ApplicationFramework.Behaviors.RichEditBehavior)instance).CanRedo = (global::System.Boolean) Value;
        }

        private object get_339_RichEditBehavior_UndoCount(object instance)
        {
            return ((global::ApplicationFramework.Behaviors.RichEditBehavior)instance).UndoCount;
        }
        private void set_339_RichEditBehavior_UndoCount(object instance, object Value)
        {
            ((global::ApplicationFramework.Behaviors.RichEditBehavior)instance).UndoCount = (global::System.Int32) Value;
        }

        private object get_340_RichEditBehavior_RedoCount(object instance)
        {
            return ((global::ApplicationFramework.Behaviors.RichEditBehavior)instance).RedoCount;
        }
        private void set_340_RichEditBehavior_RedoCount(object instance, object Value)
        {
            ((global::ApplicationFramework.Behaviors.RichEditBehavior)instance).RedoCount = (global::System.Int32) Value;
        }

        private object get_341_RichEditBehavior_IsBold(object instance)
        {
            return ((global::ApplicationFramework.Behaviors.RichEditBehavior)instance).IsBold;
        }
        private void set_341_RichEditBehavior_IsBold(object instance, object Value)
        {
            ((global::ApplicationFramework.Behaviors.RichEditBehavior)instance).IsBold = (global::System.Boolean) Value;
        }

        private object get_342_RichEditBehavior_IsItalic(object instance)
        {
            return ((global::ApplicationFramework.Behaviors.RichEditBehavior)instance).IsItalic;
        }
        private void set_342_RichEditBehavior_IsItalic(object instance, object Value)
        {
            ((global::ApplicationFramework.Behaviors.RichEditBehavior)instance).IsItalic = (global::System.Boolean) Value;
        }

        private object get_343_RichEditBehavior_IsUnderline(object instance)
        {
            return ((global::ApplicationFramework.Behaviors.RichEditBehavior)instance).IsUnderline;
        }
        private void set_343_RichEditBehavior_IsUnderline(object instance, object Value)
        {
            ((global::ApplicationFramework.Behaviors.RichEditBehavior)instance).IsUnderline = (global::System.Boolean) Value;
        }

        private object get_344_RichEditBehavior_IsEditing(object instance)
        {
            return ((global::ApplicationFramework.Behaviors.RichEditBehavior)instance).IsEditing;
        }
        private void set_344_RichEditBehavior_IsEditing(object instance, object Value)
        {
            ((global::ApplicationFramework.Behaviors.RichEditBehavior)instance).IsEditing = (global::System.Boolean) Value;
        }

        private object get_345_RichEditBehavior_ToggleBoldCommand(object instance)
        {
            return ((global::ApplicationFramework.Behaviors.RichEditBehavior)instance).ToggleBoldCommand;
        }

        private object get_346_RichEditBehavior_ToggleItalicCommand(object instance)
        {
            return ((global::ApplicationFramework.Behaviors.RichEditBehavior)instance).ToggleItalicCommand;
        }

        private object get_347_RichEditBehavior_ToggleUnderlineCommand(object instance)
        {
            return ((global::ApplicationFramework.Behaviors.RichEditBehavior)instance).ToggleUnderlineCommand;
        }

        private object get_348_RichEditBehavior_ParagraphMargin(object instance)
        {
            return ((global::ApplicationFramework.Behaviors.RichEditBehavior)instance).ParagraphMargin;
        }
        private void set_348_RichEditBehavior_ParagraphMargin(object instance, object Value)
        {
            ((global::ApplicationFramework.Behaviors.RichEditBehavior)instance).ParagraphMargin = (global::System.Int32) Value;
        }

        private object get_349_SelectedPartsToPageTitleConverter_HasSelectedParts(object instance)
        {
            return ((global::Solridex.Views.Pages.StoryEdit.SelectedPartsToPageTitleConverter)instance).HasSelectedParts;
        }
        private void set_349_SelectedPartsToPageTitleConverter_HasSelectedParts(object instance, object Value)
        {
            ((global::Solridex.Views.Pages.StoryEdit.SelectedPartsToPageTitleConverter)instance).HasSelectedParts = (global::System.String) Value;
        }

        private object get_350_SelectedPartsToPageTitleConverter_NoSelectedParts(object instance)
        {
            return ((global::Solridex.Views.Pages.StoryEdit.SelectedPartsToPageTitleConverter)instance).NoSelectedParts;
        }
        private void set_350_SelectedPartsToPageTitleConverter_NoSelectedParts(object instance, object Value)
        {
            ((global::Solridex.Views.Pages.StoryEdit.SelectedPartsToPageTitleConverter)instance).NoSelectedParts = (global::System.String) Value;
        }

        private object get_351_ContinueToStoryTextConverter_Read(object instance)
        {
            return ((global::Solridex.Views.Pages.Story.ContinueToStoryTextConverter)instance).Read;
        }
        private void set_351_ContinueToStoryTextConverter_Read(object instance, object Value)
        {
            ((global::Solridex.Views.Pages.Story.ContinueToStoryTextConverter)instance).Read = (global::System.String) Value;
        }

        private object get_352_ContinueToStoryTextConverter_Edit(object instance)
        {
            return ((global::Solridex.Views.Pages.Story.ContinueToStoryTextConverter)instance).Edit;
        }
        private void set_352_ContinueToStoryTextConverter_Edit(object instance, object Value)
        {
            ((global::Solridex.Views.Pages.Story.ContinueToStoryTextConverter)instance).Edit = (global::System.String) Value;
        }

        private object get_353_InitialOffsetBehavior_ScrollingRatio(object instance)
        {
            return ((global::Solridex.Views.Behaviors.InitialOffsetBehavior)instance).ScrollingRatio;
        }
        private void set_353_InitialOffsetBehavior_ScrollingRatio(object instance, object Value)
        {
            ((global::Solridex.Views.Behaviors.InitialOffsetBehavior)instance).ScrollingRatio = (global::System.Double) Value;
        }

        private object get_354_InitialOffsetBehavior_ImageAspectRatio(object instance)
        {
            return ((global::Solridex.Views.Behaviors.InitialOffsetBehavior)instance).ImageAspectRatio;
        }
        private void set_354_InitialOffsetBehavior_ImageAspectRatio(object instance, object Value)
        {
            ((global::Solridex.Views.Behaviors.InitialOffsetBehavior)instance).ImageAspectRatio = (global::System.Double) Value;
        }

        private object get_355_InitialOffsetBehavior_ReferenceImageHeight(object instance)
        {
            return ((global::Solridex.Views.Behaviors.InitialOffsetBehavior)instance).ReferenceImageHeight;
        }
        private void set_355_InitialOffsetBehavior_ReferenceImageHeight(object instance, object Value)
        {
            ((global::Solridex.Views.Behaviors.InitialOffsetBehavior)instance).ReferenceImageHeight = (global::System.Double) Value;
        }
    }
}

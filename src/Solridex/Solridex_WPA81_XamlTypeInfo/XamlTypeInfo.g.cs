namespace Solridex.Solridex_WPA81_XamlTypeInfo
{
    using System;
    using Windows.UI.Xaml.Input;
    using Windows.UI.Xaml.Media;
    using Windows.UI.Xaml.Media.Animation;
    using Windows.UI.Xaml.Markup;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Windows.Foundation;

    internal partial class XamlTypeInfoProvider
    {
        private int LookupTypeIndexByName(string typeName)
        {
            if (this._typeNameTable == null) {
                this.InitTypeTables();
            }
            for (int i = 0; (i < this._typeNameTable.Length); i = (i + 1)) {
                if ((string.CompareOrdinal(this._typeNameTable[i], typeName) == 0)) {
                    return i;
                }
            }
            return -1;
        }

        private int LookupTypeIndexByType(Type type)
        {
            if (this._typeTable == null) {
                this.InitTypeTables();
            }
            for (int i = 0; (i < this._typeTable.Length); i = (i + 1)) {
                if ((object.ReferenceEquals(type, this._typeTable[i]) == true)) {
                    return i;
                }
            }
            return -1;
        }

        private object Activate_0_About()
        {
            return new global::Solridex.Views.Content.About.About() ;
        }

        private object Activate_4_BehaviorCollection()
        {
            return new global::velneNex.Umbrella.Views.Behaviors.BehaviorCollection() ;
        }

        private object Activate_5_ObservableCollection()
        {
            return new global::System.Collections.ObjectModel.ObservableCollection<global::velneNex.Umbrella.Views.Behaviors.IBehavior>() ;
        }

        private object Activate_6_Collection()
        {
            return new global::System.Collections.ObjectModel.Collection<global::velneNex.Umbrella.Views.Behaviors.IBehavior>() ;
        }

        private object Activate_9_LoadingWebViewBehavior()
        {
            return new global::ApplicationFramework.Behaviors.LoadingWebViewBehavior() ;
        }

        private object Activate_13_BrowserView()
        {
            return new global::Solridex.Views.Content.Browser.BrowserView() ;
        }

        private object Activate_14_Diagnostics()
        {
            return new global::Solridex.Views.Content.Diagnostics.Diagnostics() ;
        }

        private object Activate_15_Logging()
        {
            return new global::Solridex.Views.Content.Diagnostics.Logging() ;
        }

        private object Activate_16_Performance()
        {
            return new global::Solridex.Views.Content.Diagnostics.Performance() ;
        }

        private object Activate_17_FromNullableBoolToVisibilityConverter()
        {
            return new global::velneNex.Umbrella.Views.Converters.FromNullableBoolToVisibilityConverter() ;
        }

        private object Activate_22_StarStackPanel()
        {
            return new global::velneNex.Umbrella.Views.Controls.StarStackPanel() ;
        }

        private object Activate_30_ViewActivitiesController()
        {
            return new global::Solridex.Views.Content.Diagnostics.ViewActivitiesController() ;
        }

        private object Activate_31_FromEmptyStringToVisibilityConverter()
        {
            return new global::velneNex.Umbrella.Views.Converters.FromEmptyStringToVisibilityConverter() ;
        }

        private object Activate_33_FromNullableBoolToDefaultValueConverter()
        {
            return new global::velneNex.Umbrella.Views.Converters.FromNullableBoolToDefaultValueConverter() ;
        }

        private object Activate_34_DiscoverSectionsSelector()
        {
            return new global::Solridex.Views.Content.Discover.DiscoverSectionsSelector() ;
        }

        private object Activate_37_AsyncValuePresenter()
        {
            return new global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter() ;
        }

        private object Activate_42_ListViewBaseCommand()
        {
            return new global::velneNex.Umbrella.Views.Controls.ListViewBaseCommand() ;
        }

        private object Activate_45_DiscoverSections()
        {
            return new global::Solridex.Views.Content.Discover.DiscoverSections() ;
        }

        private object Activate_46_ModuleItemsTemplateSelector()
        {
            return new global::Solridex.Views.Content.Discover.ModuleItemsTemplateSelector() ;
        }

        private object Activate_47_ImageEx()
        {
            return new global::velneNex.Umbrella.Views.Controls.ImageEx() ;
        }

        private object Activate_51_PluralityChooser()
        {
            return new global::velneNex.Umbrella.Views.Controls.PluralityChooser() ;
        }

        private object Activate_58_WrappingPanel()
        {
            return new global::ApplicationFramework.Views.Controls.WrappingPanel() ;
        }

        private object Activate_59_HomeModules()
        {
            return new global::Solridex.Views.Content.Discover.HomeModules() ;
        }

        private object Activate_60_FromDateToPrettyStringConverter()
        {
            return new global::ApplicationFramework.Converters.FromDateToPrettyStringConverter() ;
        }

        private object Activate_66_FromObjectToFormattedStringConverter()
        {
            return new global::velneNex.Umbrella.Views.Converters.FromObjectToFormattedStringConverter() ;
        }

        private object Activate_67_FeedsTemplateSelector()
        {
            return new global::Solridex.Views.Content.Feed.FeedsTemplateSelector() ;
        }

        private object Activate_68_FeedsStoryItem()
        {
            return new global::Solridex.Views.Content.Feed.FeedsStoryItem() ;
        }

        private object Activate_69_TextBlockCustomContentFormatBehavior()
        {
            return new global::Solridex.Views.Controls.TextBlockCustomContentFormatBehavior() ;
        }

        private object Activate_71_List()
        {
            return new global::System.Collections.Generic.List<global::Windows.UI.Xaml.Documents.Inline>() ;
        }

        private object Activate_73_FromRootPageToBool()
        {
            return new global::Solridex.Views.Content.Menu.FromRootPageToBool() ;
        }

        private object Activate_75_VisibleBoundsChangedBehavior()
        {
            return new global::ApplicationFramework.Views.Behaviors.VisibleBoundsChangedBehavior() ;
        }

        private object Activate_77_ImageRadioButton()
        {
            return new global::ApplicationFramework.Views.Controls.ImageRadioButton() ;
        }

        private object Activate_80_DismissBurgerMenuOnClickBehavior()
        {
            return new global::ApplicationFramework.Views.Behaviors.DismissBurgerMenuOnClickBehavior() ;
        }

        private object Activate_82_SuperpositionPanel()
        {
            return new global::velneNex.Umbrella.Views.Controls.SuperpositionPanel() ;
        }

        private object Activate_83_Menu()
        {
            return new global::Solridex.Views.Content.Menu.Menu() ;
        }

        private object Activate_89_StatusBarPageStateStyleBehavior()
        {
            return new global::Solridex.Views.Behaviors.StatusBarPageStateStyleBehavior() ;
        }

        private object Activate_90_TextPageHeader()
        {
            return new global::ApplicationFramework.Views.Controls.TextPageHeader() ;
        }

        private object Activate_91_SortLibraryPicker()
        {
            return new global::Solridex.Views.Content.Library.SortLibraryPicker() ;
        }

        private object Activate_92_ConversationItem()
        {
            return new global::Solridex.Views.Content.News.ConversationItem() ;
        }

        private object Activate_93_FromDoubleToReducedDoubleConverter()
        {
            return new global::ApplicationFramework.Converters.FromDoubleToReducedDoubleConverter() ;
        }

        private object Activate_94_ConversationItemTemplateSelector()
        {
            return new global::Solridex.Views.Content.News.ConversationItemTemplateSelector() ;
        }

        private object Activate_95_ConversationBubbleControl()
        {
            return new global::Solridex.Views.Controls.ConversationBubbleControl() ;
        }

        private object Activate_97_MoveWithKeyboardBehavior()
        {
            return new global::ApplicationFramework.Behaviors.MoveWithKeyboardBehavior() ;
        }

        private object Activate_98_TextBoxBehavior()
        {
            return new global::velneNex.Umbrella.Views.Behaviors.TextBoxBehavior() ;
        }

        private object Activate_102_AutoFocusBehavior()
        {
            return new global::ApplicationFramework.Behaviors.AutoFocusBehavior() ;
        }

        private object Activate_105_PhoneGotFocusBehavior()
        {
            return new global::ApplicationFramework.Behaviors.PhoneGotFocusBehavior() ;
        }

        private object Activate_106_MessagingTextBoxBehavior()
        {
            return new global::ApplicationFramework.Behaviors.MessagingTextBoxBehavior() ;
        }

        private object Activate_108_HeightBasedOnPageStateBehavior()
        {
            return new global::Solridex.Views.Behaviors.HeightBasedOnPageStateBehavior() ;
        }

        private object Activate_109_WxgaPaddingControl()
        {
            return new global::Solridex.Views.Controls.WxgaPaddingControl() ;
        }

        private object Activate_110_ReversedPagedCollectionBehavior()
        {
            return new global::ApplicationFramework.Behaviors.ReversedPagedCollectionBehavior() ;
        }

        private object Activate_113_Conversation()
        {
            return new global::Solridex.Views.Content.News.Conversation() ;
        }

        private object Activate_114_Feeds()
        {
            return new global::Solridex.Views.Content.News.Feeds() ;
        }

        private object Activate_115_SwipableControl()
        {
            return new global::velneNex.Umbrella.Views.Controls.SwipableControl() ;
        }

        private object Activate_116_SnapPoint()
        {
            return new global::velneNex.Umbrella.Views.Controls.SnapPoint() ;
        }

        private object Activate_119_Inbox()
        {
            return new global::Solridex.Views.Content.News.Inbox() ;
        }

        private object Activate_120_NotificationTypeToPathDataConverter()
        {
            return new global::Solridex.Views.Content.News.NotificationTypeToPathDataConverter() ;
        }

        private object Activate_121_NotificationToSenderDisplayStringConverter()
        {
            return new global::Solridex.Views.Converters.NotificationToSenderDisplayStringConverter() ;
        }

        private object Activate_122_NotificationMessageTemplateSelector()
        {
            return new global::Solridex.Views.Content.News.NotificationMessageTemplateSelector() ;
        }

        private object Activate_123_NotificationList()
        {
            return new global::Solridex.Views.Content.News.NotificationList() ;
        }

        private object Activate_124_StopTappedEventPropagationBehavior()
        {
            return new global::Solridex.Views.Behaviors.StopTappedEventPropagationBehavior() ;
        }

        private object Activate_125_UserItem()
        {
            return new global::Solridex.Views.Content.Profile.UserItem() ;
        }

        private object Activate_126_FromNullableToDefaultValueConverter()
        {
            return new global::velneNex.Umbrella.Views.Converters.FromNullableToDefaultValueConverter() ;
        }

        private object Activate_127_LockScrollingBehavior()
        {
            return new global::velneNex.Umbrella.Views.Behaviors.LockScrollingBehavior() ;
        }

        private object Activate_128_UserProfileAbout()
        {
            return new global::Solridex.Views.Content.Profile.UserProfileAbout() ;
        }

        private object Activate_129_UserProfileHeader()
        {
            return new global::Solridex.Views.Content.Profile.UserProfileHeader() ;
        }

        private object Activate_130_ReadingListItem()
        {
            return new global::Solridex.Views.Content.ReadingList.ReadingListItem() ;
        }

        private object Activate_131_UserProfileReadingLists()
        {
            return new global::Solridex.Views.Content.Profile.UserProfileReadingLists() ;
        }

        private object Activate_132_StoryPartsToPublishedOrDraftCountConverter()
        {
            return new global::Solridex.Views.Content.Profile.StoryPartsToPublishedOrDraftCountConverter() ;
        }

        private object Activate_133_GroupsToPublishedOrDraftCountConverter()
        {
            return new global::Solridex.Views.Content.Profile.GroupsToPublishedOrDraftCountConverter() ;
        }

        private object Activate_134_ProfileWorksTemplateSelector()
        {
            return new global::Solridex.Views.Content.Profile.ProfileWorksTemplateSelector() ;
        }

        private object Activate_135_ProfileWorksGroupHeaderSelector()
        {
            return new global::Solridex.Views.Content.Profile.ProfileWorksGroupHeaderSelector() ;
        }

        private object Activate_136_GroupedCollectionBehavior()
        {
            return new global::velneNex.Umbrella.Views.Behaviors.GroupedCollectionBehavior() ;
        }

        private object Activate_137_UserProfileWorks()
        {
            return new global::Solridex.Views.Content.Profile.UserProfileWorks() ;
        }

        private object Activate_138_PeopleSearchResults()
        {
            return new global::Solridex.Views.Content.Search.PeopleSearchResults() ;
        }

        private object Activate_139_ReadingListsSearchResults()
        {
            return new global::Solridex.Views.Content.Search.ReadingListsSearchResults() ;
        }

        private object Activate_140_TabControl()
        {
            return new global::velneNex.Umbrella.Views.Controls.TabControl() ;
        }

        private object Activate_141_ObservableCollection()
        {
            return new global::System.Collections.ObjectModel.ObservableCollection<global::velneNex.Umbrella.Views.Controls.TabControlItem>() ;
        }

        private object Activate_142_Collection()
        {
            return new global::System.Collections.ObjectModel.Collection<global::velneNex.Umbrella.Views.Controls.TabControlItem>() ;
        }

        private object Activate_143_TabControlItem()
        {
            return new global::velneNex.Umbrella.Views.Controls.TabControlItem() ;
        }

        private object Activate_145_StoriesSearchResults()
        {
            return new global::Solridex.Views.Content.Search.StoriesSearchResults() ;
        }

        private object Activate_146_SearchResults()
        {
            return new global::Solridex.Views.Content.Search.SearchResults() ;
        }

        private object Activate_147_StoryItem()
        {
            return new global::Solridex.Views.Content.Story.StoryItem() ;
        }

        private object Activate_148_StringToFontFamilyConverter()
        {
            return new global::Solridex.Views.Pages.Story.StringToFontFamilyConverter() ;
        }

        private object Activate_151_RadioButtonReadingModeBindingBehavior()
        {
            return new global::Solridex.Views.Behaviors.RadioButtonReadingModeBindingBehavior() ;
        }

        private object Activate_155_RadioButtonReadingColorPaletteBindingBehavior()
        {
            return new global::Solridex.Views.Behaviors.RadioButtonReadingColorPaletteBindingBehavior() ;
        }

        private object Activate_158_ReadingPreferences()
        {
            return new global::Solridex.Views.Content.Story.ReadingPreferences() ;
        }

        private object Activate_159_CategoryTagList()
        {
            return new global::Solridex.Views.Content.Search.CategoryTagList() ;
        }

        private object Activate_160_ModalPopupPresenter()
        {
            return new global::Solridex.Views.Layouting.ModalPopupPresenter() ;
        }

        private object Activate_161_PopupPresenter()
        {
            return new global::Solridex.Views.Layouting.PopupPresenter() ;
        }

        private object Activate_162_AuthenticationSelectedItemConverter()
        {
            return new global::Solridex.Views.Converters.AuthenticationSelectedItemConverter() ;
        }

        private object Activate_164_LocalStatusAggregatorBehavior()
        {
            return new global::velneNex.Umbrella.Views.Behaviors.LocalStatusAggregatorBehavior() ;
        }

        private object Activate_165_PasswordBoxBehavior()
        {
            return new global::velneNex.Umbrella.Views.Behaviors.PasswordBoxBehavior() ;
        }

        private object Activate_167_PasswordBoxEx()
        {
            return new global::velneNex.Umbrella.Views.Behaviors.PasswordBoxEx() ;
        }

        private object Activate_168_ScrollIntoViewOnFocusBehavior()
        {
            return new global::ApplicationFramework.Views.Behaviors.ScrollIntoViewOnFocusBehavior() ;
        }

        private object Activate_169_InputValidationTextBox()
        {
            return new global::ApplicationFramework.Views.Controls.InputValidationTextBox() ;
        }

        private object Activate_171_InputValidationPasswordBox()
        {
            return new global::ApplicationFramework.Views.Controls.InputValidationPasswordBox() ;
        }

        private object Activate_172_AuthenticationPage()
        {
            return new global::Solridex.Views.Pages.Authentication.AuthenticationPage() ;
        }

        private object Activate_174_MultiConverter()
        {
            return new global::velneNex.Umbrella.Views.Converters.MultiConverter() ;
        }

        private object Activate_175_List()
        {
            return new global::System.Collections.Generic.List<global::Windows.UI.Xaml.Data.IValueConverter>() ;
        }

        private object Activate_177_FromAVPStateToBoolConverter()
        {
            return new global::ApplicationFramework.Converters.FromAVPStateToBoolConverter() ;
        }

        private object Activate_178_CommentReplyPage()
        {
            return new global::Solridex.Views.Pages.Comments.CommentReplyPage() ;
        }

        private object Activate_179_AutoLoadMoreBehavior()
        {
            return new global::velneNex.Umbrella.Views.Controls.AutoLoadMoreBehavior() ;
        }

        private object Activate_181_TextBoxEx()
        {
            return new global::velneNex.Umbrella.Views.Behaviors.TextBoxEx() ;
        }

        private object Activate_182_InlineCommentsPage()
        {
            return new global::Solridex.Views.Pages.Comments.InlineCommentsPage() ;
        }

        private object Activate_183_PartCommentsPage()
        {
            return new global::Solridex.Views.Pages.Comments.PartCommentsPage() ;
        }

        private object Activate_184_DefaultPageLayout()
        {
            return new global::Solridex.Views.Controls.DefaultPageLayout() ;
        }

        private object Activate_185_DiagnosticsPage()
        {
            return new global::Solridex.Views.Pages.Diagnostics.DiagnosticsPage() ;
        }

        private object Activate_186_LoggingPage()
        {
            return new global::Solridex.Views.Pages.Diagnostics.LoggingPage() ;
        }

        private object Activate_187_PerformancePage()
        {
            return new global::Solridex.Views.Pages.Diagnostics.PerformancePage() ;
        }

        private object Activate_188_StyleGuideDiagnosticsPage()
        {
            return new global::Solridex.Views.Pages.Diagnostics.StyleGuideDiagnosticsPage() ;
        }

        private object Activate_189_CategoryNameConverter()
        {
            return new global::Solridex.Views.Pages.Discover.CategoryNameConverter() ;
        }

        private object Activate_190_FromSpecifiedStringToVisibility()
        {
            return new global::ApplicationFramework.Converters.FromSpecifiedStringToVisibility() ;
        }

        private object Activate_191_PickerPageHeader()
        {
            return new global::ApplicationFramework.Views.Controls.PickerPageHeader() ;
        }

        private object Activate_192_DiscoverContextPickerPage()
        {
            return new global::Solridex.Views.Pages.Discover.DiscoverContextPickerPage() ;
        }

        private object Activate_194_CategoryToDiscoverTemplate()
        {
            return new global::Solridex.Views.Pages.Discover.CategoryToDiscoverTemplate() ;
        }

        private object Activate_195_DiscoverCommandBar()
        {
            return new global::Solridex.Views.Content.Discover.DiscoverCommandBar() ;
        }

        private object Activate_196_DiscoverPage()
        {
            return new global::Solridex.Views.Pages.Discover.DiscoverPage() ;
        }

        private object Activate_197_DiscoverSectionDetailsPage()
        {
            return new global::Solridex.Views.Pages.Discover.DiscoverSectionDetailsPage() ;
        }

        private object Activate_198_DiscoverTagPage()
        {
            return new global::Solridex.Views.Pages.Discover.DiscoverTagPage() ;
        }

        private object Activate_199_ItemsWrapGridAdaptiveItemWidthBehavior()
        {
            return new global::ApplicationFramework.Behaviors.ItemsWrapGridAdaptiveItemWidthBehavior() ;
        }

        private object Activate_202_RoundAdorner()
        {
            return new global::ApplicationFramework.Views.Controls.RoundAdorner() ;
        }

        private object Activate_203_LoadingIndicatorTextBox()
        {
            return new global::ApplicationFramework.Views.Controls.LoadingIndicatorTextBox() ;
        }

        private object Activate_204_GetStartedPage()
        {
            return new global::Solridex.Views.Pages.GetStarted.GetStartedPage() ;
        }

        private object Activate_205_LanguagesPickerPage()
        {
            return new global::Solridex.Views.Pages.Languages.LanguagesPickerPage() ;
        }

        private object Activate_206_LibraryTabControlSelectedItemConverter()
        {
            return new global::Solridex.Views.Converters.LibraryTabControlSelectedItemConverter() ;
        }

        private object Activate_208_FromNumberRangeToVisibilityConverter()
        {
            return new global::ApplicationFramework.Converters.FromNumberRangeToVisibilityConverter() ;
        }

        private object Activate_209_LibraryCommandBar()
        {
            return new global::Solridex.Views.Content.Library.LibraryCommandBar() ;
        }

        private object Activate_210_LibraryPage()
        {
            return new global::Solridex.Views.Pages.Library.LibraryPage() ;
        }

        private object Activate_211_MediaItemTemplateSelector()
        {
            return new global::Solridex.Views.Pages.Media.MediaItemTemplateSelector() ;
        }

        private object Activate_212_FromIndexWithCountToStringFormatConverter()
        {
            return new global::ApplicationFramework.Converters.FromIndexWithCountToStringFormatConverter() ;
        }

        private object Activate_213_MediaPage()
        {
            return new global::Solridex.Views.Pages.Media.MediaPage() ;
        }

        private object Activate_214_MediaViewerPage()
        {
            return new global::Solridex.Views.Pages.Media.MediaViewerPage() ;
        }

        private object Activate_215_MessageRecipientTypeConverter()
        {
            return new global::Solridex.Views.Pages.Messages.MessageRecipientTypeConverter() ;
        }

        private object Activate_216_MessageRecipientPickerPage()
        {
            return new global::Solridex.Views.Pages.Messages.MessageRecipientPickerPage() ;
        }

        private object Activate_217_PublicMessageThreadPage()
        {
            return new global::Solridex.Views.Pages.Messages.PublicMessageThreadPage() ;
        }

        private object Activate_218_SelectedNewsModeConverter()
        {
            return new global::Solridex.Views.Pages.News.SelectedNewsModeConverter() ;
        }

        private object Activate_220_ConversationDisplayModeToVisiblityConverter()
        {
            return new global::Solridex.Views.Pages.News.ConversationDisplayModeToVisiblityConverter() ;
        }

        private object Activate_222_ConversationDisplayModeToDefaultValueConverter()
        {
            return new global::Solridex.Views.Pages.News.ConversationDisplayModeToDefaultValueConverter() ;
        }

        private object Activate_223_NewsModeToVisibilityConverter()
        {
            return new global::Solridex.Views.Pages.News.NewsModeToVisibilityConverter() ;
        }

        private object Activate_224_NewsModeToBoldConverter()
        {
            return new global::Solridex.Views.Pages.News.NewsModeToBoldConverter() ;
        }

        private object Activate_225_BringIntoViewOnFocusBehavior()
        {
            return new global::ApplicationFramework.Behaviors.BringIntoViewOnFocusBehavior() ;
        }

        private object Activate_226_RadioButtonNewsModeBindingBehavior()
        {
            return new global::Solridex.Views.Behaviors.RadioButtonNewsModeBindingBehavior() ;
        }

        private object Activate_228_NewsPageCommandBar()
        {
            return new global::Solridex.Views.Content.News.NewsPageCommandBar() ;
        }

        private object Activate_229_NewsPage()
        {
            return new global::Solridex.Views.Pages.News.NewsPage() ;
        }

        private object Activate_230_NotificationDetailsPage()
        {
            return new global::Solridex.Views.Pages.News.NotificationDetailsPage() ;
        }

        private object Activate_231_CategoryPicker()
        {
            return new global::Solridex.Views.Pages.Pickers.CategoryPicker() ;
        }

        private object Activate_232_GiveFocusToOnTappedBehavior()
        {
            return new global::ApplicationFramework.Behaviors.GiveFocusToOnTappedBehavior() ;
        }

        private object Activate_233_AutoFocusBehavior()
        {
            return new global::velneNex.Umbrella.Views.Behaviors.AutoFocusBehavior() ;
        }

        private object Activate_234_EditInformationPickerPage()
        {
            return new global::Solridex.Views.Pages.Pickers.EditInformationPickerPage() ;
        }

        private object Activate_235_StoryLanguageToLanguageNameConverter()
        {
            return new global::Solridex.Views.Pages.Pickers.StoryLanguageToLanguageNameConverter() ;
        }

        private object Activate_236_MoreInfosCommandBar()
        {
            return new global::Solridex.Views.Content.StoryEdit.MoreInfosCommandBar() ;
        }

        private object Activate_237_EditStoryMoreInfoPickerPage()
        {
            return new global::Solridex.Views.Pages.Pickers.EditStoryMoreInfoPickerPage() ;
        }

        private object Activate_238_ReadingListPickerPage()
        {
            return new global::Solridex.Views.Pages.Pickers.ReadingListPickerPage() ;
        }

        private object Activate_239_EmptySearchResultConverter()
        {
            return new global::Solridex.Views.Pages.Pickers.EmptySearchResultConverter() ;
        }

        private object Activate_241_SearchYoutubePickerPage()
        {
            return new global::Solridex.Views.Pages.Pickers.SearchYoutubePickerPage() ;
        }

        private object Activate_242_StoryLicensePickerPage()
        {
            return new global::Solridex.Views.Pages.Pickers.StoryLicensePickerPage() ;
        }

        private object Activate_243_StoryPickerPage()
        {
            return new global::Solridex.Views.Pages.Pickers.StoryPickerPage() ;
        }

        private object Activate_244_TextBoxWordBehavior()
        {
            return new global::ApplicationFramework.Behaviors.TextBoxWordBehavior() ;
        }

        private object Activate_245_StoryTagsPickerPage()
        {
            return new global::Solridex.Views.Pages.Pickers.StoryTagsPickerPage() ;
        }

        private object Activate_246_FollowPage()
        {
            return new global::Solridex.Views.Pages.Profile.FollowPage() ;
        }

        private object Activate_247_ProfileMessagePostPage()
        {
            return new global::Solridex.Views.Pages.Profile.ProfileMessagePostPage() ;
        }

        private object Activate_248_UserProfileCommandBar()
        {
            return new global::Solridex.Views.Content.UserProfile.UserProfileCommandBar() ;
        }

        private object Activate_249_PageList()
        {
            return new global::velneNex.Umbrella.Views.Controls.PageList() ;
        }

        private object Activate_250_ObservableCollection()
        {
            return new global::System.Collections.ObjectModel.ObservableCollection<global::System.Object>() ;
        }

        private object Activate_251_Collection()
        {
            return new global::System.Collections.ObjectModel.Collection<global::System.Object>() ;
        }

        private object Activate_252_PageItem()
        {
            return new global::velneNex.Umbrella.Views.Controls.PageItem() ;
        }

        private object Activate_253_ProfilePage()
        {
            return new global::Solridex.Views.Pages.Profile.ProfilePage() ;
        }

        private object Activate_254_MultiSelectBehavior()
        {
            return new global::ApplicationFramework.Behaviors.MultiSelectBehavior() ;
        }

        private object Activate_255_AddStoriesPage()
        {
            return new global::Solridex.Views.Pages.ReadingList.AddStoriesPage() ;
        }

        private object Activate_256_ReadingListItemSelector()
        {
            return new global::Solridex.Views.Pages.ReadingList.ReadingListItemSelector() ;
        }

        private object Activate_257_ReadingListCommandBar()
        {
            return new global::Solridex.Views.Content.ReadingList.ReadingListCommandBar() ;
        }

        private object Activate_258_AddToReadingListsPage()
        {
            return new global::Solridex.Views.Pages.ReadingList.AddToReadingListsPage() ;
        }

        private object Activate_259_ReadingListDetailsCommandBar()
        {
            return new global::Solridex.Views.Content.ReadingList.ReadingListDetailsCommandBar() ;
        }

        private object Activate_260_ReadingListDetailsPage()
        {
            return new global::Solridex.Views.Pages.ReadingList.ReadingListDetailsPage() ;
        }

        private object Activate_261_SupportNodeSelector()
        {
            return new global::Solridex.Views.Pages.Report.SupportNodeSelector() ;
        }

        private object Activate_262_ReportPageCommandBar()
        {
            return new global::Solridex.Views.Content.Report.ReportPageCommandBar() ;
        }

        private object Activate_263_ReportPage()
        {
            return new global::Solridex.Views.Pages.Report.ReportPage() ;
        }

        private object Activate_264_SearchControl()
        {
            return new global::velneNex.Umbrella.Components.Search.Views.SearchControl() ;
        }

        private object Activate_265_ViewModelBase()
        {
            return new global::velneNex.Umbrella.Presentation.Light.ViewModelBase() ;
        }

        private object Activate_266_Injectable()
        {
            return new global::velneNex.Umbrella.Injectable() ;
        }

        private object Activate_268_QuickSearchPopupPage()
        {
            return new global::Solridex.Views.Pages.Search.QuickSearchPopupPage() ;
        }

        private object Activate_269_SearchPage()
        {
            return new global::Solridex.Views.Pages.Search.SearchPage() ;
        }

        private object Activate_270_QuickSearchResultTypeConverter()
        {
            return new global::Solridex.Views.Pages.Search.QuickSearchResultTypeConverter() ;
        }

        private object Activate_271_QuickSearchGroupHeaderSelector()
        {
            return new global::Solridex.Views.Pages.Search.QuickSearchGroupHeaderSelector() ;
        }

        private object Activate_272_QuickSearchResultSelector()
        {
            return new global::Solridex.Views.Pages.Search.QuickSearchResultSelector() ;
        }

        private object Activate_273_QuickSearchGroupingConverter()
        {
            return new global::Solridex.Views.Pages.Search.QuickSearchGroupingConverter() ;
        }

        private object Activate_274_AboutPage()
        {
            return new global::Solridex.Views.Pages.Settings.AboutPage() ;
        }

        private object Activate_275_AccountSettingsPage()
        {
            return new global::Solridex.Views.Pages.Settings.AccountSettingsPage() ;
        }

        private object Activate_276_ChangeEmailCommandBar()
        {
            return new global::Solridex.Views.Content.UserProfile.ChangeEmailCommandBar() ;
        }

        private object Activate_277_ChangeEmailPage()
        {
            return new global::Solridex.Views.Pages.Settings.ChangeEmailPage() ;
        }

        private object Activate_278_ChangePasswordCommandBar()
        {
            return new global::Solridex.Views.Content.UserProfile.ChangePasswordCommandBar() ;
        }

        private object Activate_279_ChangePasswordPage()
        {
            return new global::Solridex.Views.Pages.Settings.ChangePasswordPage() ;
        }

        private object Activate_280_ChangeUsernameCommandBar()
        {
            return new global::Solridex.Views.Content.UserProfile.ChangeUsernameCommandBar() ;
        }

        private object Activate_281_ChangeUsernamePage()
        {
            return new global::Solridex.Views.Pages.Settings.ChangeUsernamePage() ;
        }

        private object Activate_282_EditProfileCommandBar()
        {
            return new global::Solridex.Views.Content.Settings.EditProfileCommandBar() ;
        }

        private object Activate_283_AnimatedControl()
        {
            return new global::velneNex.Umbrella.Views.Controls.AnimatedControl() ;
        }

        private object Activate_284_EditProfilePage()
        {
            return new global::Solridex.Views.Pages.Settings.EditProfilePage() ;
        }

        private object Activate_285_ReadingPreferencesPage()
        {
            return new global::Solridex.Views.Pages.Settings.ReadingPreferencesPage() ;
        }

        private object Activate_286_SettingsPage()
        {
            return new global::Solridex.Views.Pages.Settings.SettingsPage() ;
        }

        private object Activate_287_StoryPartsToDraftCountConverter()
        {
            return new global::Solridex.Views.Pages.StoryEdit.StoryPartsToDraftCountConverter() ;
        }

        private object Activate_288_StoryPartsToPublishedCountConverter()
        {
            return new global::Solridex.Views.Pages.StoryEdit.StoryPartsToPublishedCountConverter() ;
        }

        private object Activate_289_PartsToSeparatorVisibilityConverter()
        {
            return new global::Solridex.Views.Pages.StoryEdit.PartsToSeparatorVisibilityConverter() ;
        }

        private object Activate_290_EditStoriesGroupHeaderSelector()
        {
            return new global::Solridex.Views.Pages.StoryEdit.EditStoriesGroupHeaderSelector() ;
        }

        private object Activate_291_EditStoriesItemTemplateSelector()
        {
            return new global::Solridex.Views.Pages.StoryEdit.EditStoriesItemTemplateSelector() ;
        }

        private object Activate_292_CreateStoryCommandBar()
        {
            return new global::Solridex.Views.Content.StoryEdit.CreateStoryCommandBar() ;
        }

        private object Activate_293_EditStoriesPage()
        {
            return new global::Solridex.Views.Pages.StoryEdit.EditStoriesPage() ;
        }

        private object Activate_294_SimpleCategoryToCategoryNameConverter()
        {
            return new global::Solridex.Views.Pages.StoryEdit.SimpleCategoryToCategoryNameConverter() ;
        }

        private object Activate_295_StoryTagsToStringConverter()
        {
            return new global::Solridex.Views.Pages.StoryEdit.StoryTagsToStringConverter() ;
        }

        private object Activate_296_StoryTagsToVisibilityConverter()
        {
            return new global::Solridex.Views.Pages.StoryEdit.StoryTagsToVisibilityConverter() ;
        }

        private object Activate_297_MissingInformationCommandBar()
        {
            return new global::Solridex.Views.Content.StoryEdit.MissingInformationCommandBar() ;
        }

        private object Activate_298_EditStoryMissingInformationPage()
        {
            return new global::Solridex.Views.Pages.StoryEdit.EditStoryMissingInformationPage() ;
        }

        private object Activate_299_StoryToEditStoryPageTitleConverter()
        {
            return new global::Solridex.Views.Pages.StoryEdit.StoryToEditStoryPageTitleConverter() ;
        }

        private object Activate_300_EditStoryCommandBar()
        {
            return new global::Solridex.Views.Content.StoryEdit.EditStoryCommandBar() ;
        }

        private object Activate_301_EditStoryPage()
        {
            return new global::Solridex.Views.Pages.StoryEdit.EditStoryPage() ;
        }

        private object Activate_302_FromEnumerableHasAnyToVisibilityConverter()
        {
            return new global::velneNex.Umbrella.Views.Converters.FromEnumerableHasAnyToVisibilityConverter() ;
        }

        private object Activate_304_WindowsPhone8ToVisibilityConverter()
        {
            return new global::Solridex.Views.Pages.StoryEdit.WindowsPhone8ToVisibilityConverter() ;
        }

        private object Activate_305_WindowsPhone8ToStarStackPanelSizeConverter()
        {
            return new global::Solridex.Views.Pages.StoryEdit.WindowsPhone8ToStarStackPanelSizeConverter() ;
        }

        private object Activate_306_EditingControlHeightBehavior()
        {
            return new global::ApplicationFramework.Behaviors.EditingControlHeightBehavior() ;
        }

        private object Activate_307_ButtonClickCounterBehavior()
        {
            return new global::Solridex.Views.Behaviors.ButtonClickCounterBehavior() ;
        }

        private object Activate_309_RichEditBehavior()
        {
            return new global::ApplicationFramework.Behaviors.RichEditBehavior() ;
        }
    }
}

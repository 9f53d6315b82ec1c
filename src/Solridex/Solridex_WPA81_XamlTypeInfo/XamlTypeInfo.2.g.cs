#pragma warning disable 1591

namespace Solridex.Solridex_WPA81_XamlTypeInfo
{
    internal partial class XamlTypeInfoProvider
    {
        private global::System.Collections.Generic.List<global::Windows.UI.Xaml.Markup.IXamlMetadataProvider> OtherProviders
        {
            get
            {
                if (_otherProviders == null)
                {
                    _otherProviders = new global::System.Collections.Generic.List<global::Windows.UI.Xaml.Markup.IXamlMetadataProvider>();
                    global::Windows.UI.Xaml.Markup.IXamlMetadataProvider usercontrolProvider0 = new global::Umbrella.Components.Search.WPA81.Umbrella_Components_Search_WPA81_XamlTypeInfo.XamlMetaDataProvider();
                    _otherProviders.Add(usercontrolProvider0);
                    global::Windows.UI.Xaml.Markup.IXamlMetadataProvider usercontrolProvider1 = new global::velneNex.Umbrella.Views.Umbrella_Views_WPA81_XamlTypeInfo.XamlMetaDataProvider();
                    _otherProviders.Add(usercontrolProvider1);
                }
                return _otherProviders;
            }
        }

        private global::Windows.UI.Xaml.Markup.IXamlType CheckOtherMetadataProvidersForName(string typeName)
        {
            global::Windows.UI.Xaml.Markup.IXamlType xamlType = null;
            global::Windows.UI.Xaml.Markup.IXamlType nonConstructibleType = null;
            foreach (global::Windows.UI.Xaml.Markup.IXamlMetadataProvider provider in OtherProviders)
            {
                xamlType = provider.GetXamlType(typeName);
                if (xamlType != null)
                {
                    if (xamlType.IsConstructible)
                    {
                        return xamlType;
                    }
                     
                    nonConstructibleType = xamlType;
                }
            }
            return nonConstructibleType;
        }

        private global::Windows.UI.Xaml.Markup.IXamlType CheckOtherMetadataProvidersForType(global::System.Type type)
        {
            global::Windows.UI.Xaml.Markup.IXamlType xamlType = null;
            global::Windows.UI.Xaml.Markup.IXamlType nonConstructibleType = null;
            foreach (global::Windows.UI.Xaml.Markup.IXamlMetadataProvider provider in OtherProviders)
            {
                xamlType = provider.GetXamlType(type);
                if (xamlType != null)
                {
                    if (xamlType.IsConstructible)
                    {
                        return xamlType;
                    }

                    nonConstructibleType = xamlType;
                }
            }
            return nonConstructibleType;
        }

        private object get_0_Behaviors_Attach(object instance)
        {
            return global::velneNex.Umbrella.Views.Behaviors.Behaviors.GetAttach((global::Windows.UI.Xaml.FrameworkElement)instance);
        }
        private void set_0_Behaviors_Attach(object instance, object Value)
        {
            global::velneNex.Umbrella.Views.Behaviors.Behaviors.SetAttach((global::Windows.UI.Xaml.FrameworkElement)instance, (global::velneNex.Umbrella.Views.Behaviors.BehaviorCollection)Value);
        }

        private object get_1_LoadingWebViewBehavior_IsLoading(object instance)
        {
            return ((global::ApplicationFramework.Behaviors.LoadingWebViewBehavior)instance).IsLoading;
        }
        private void set_1_LoadingWebViewBehavior_IsLoading(object instance, object Value)
        {
            ((global::ApplicationFramework.Behaviors.LoadingWebViewBehavior)instance).IsLoading = (bool)Value;
        }

        private object get_2_LoadingWebViewBehavior_IsInError(object instance)
        {
            return ((global::ApplicationFramework.Behaviors.LoadingWebViewBehavior)instance).IsInError;
        }
        private void set_2_LoadingWebViewBehavior_IsInError(object instance, object Value)
        {
            ((global::ApplicationFramework.Behaviors.LoadingWebViewBehavior)instance).IsInError = (bool)Value;
        }

        private object get_3_LoadingWebViewBehavior_Source(object instance)
        {
            return ((global::ApplicationFramework.Behaviors.LoadingWebViewBehavior)instance).Source;
        }
        private void set_3_LoadingWebViewBehavior_Source(object instance, object Value)
        {
            ((global::ApplicationFramework.Behaviors.LoadingWebViewBehavior)instance).Source = (global::System.Uri)Value;
        }

        private object get_4_FromNullableBoolToVisibilityConverter_VisibilityIfTrue(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Converters.FromNullableBoolToVisibilityConverter)instance).VisibilityIfTrue;
        }
        private void set_4_FromNullableBoolToVisibilityConverter_VisibilityIfTrue(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Converters.FromNullableBoolToVisibilityConverter)instance).VisibilityIfTrue = (global::velneNex.Umbrella.Views.Converters.VisibilityIfTrue)Value;
        }

        private object get_5_StarStackPanel_Orientation(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.StarStackPanel)instance).Orientation;
        }
        private void set_5_StarStackPanel_Orientation(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.StarStackPanel)instance).Orientation = (global::Windows.UI.Xaml.Controls.Orientation)Value;
        }

        private object get_6_StarStackPanel_Sizes(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.StarStackPanel)instance).Sizes;
        }
        private void set_6_StarStackPanel_Sizes(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.StarStackPanel)instance).Sizes = (string)Value;
        }

        private object get_7_StarStackPanel_InterElementSpacing(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.StarStackPanel)instance).InterElementSpacing;
        }
        private void set_7_StarStackPanel_InterElementSpacing(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.StarStackPanel)instance).InterElementSpacing = (double)Value;
        }

        private object get_8_StarStackPanel_Priority(object instance)
        {
            return global::velneNex.Umbrella.Views.Controls.StarStackPanel.GetPriority((global::Windows.UI.Xaml.DependencyObject)instance);
        }
        private void set_8_StarStackPanel_Priority(object instance, object Value)
        {
            global::velneNex.Umbrella.Views.Controls.StarStackPanel.SetPriority((global::Windows.UI.Xaml.DependencyObject)instance, (int)Value);
        }

        private object get_9_StarStackPanel_Size(object instance)
        {
            return global::velneNex.Umbrella.Views.Controls.StarStackPanel.GetSize((global::Windows.UI.Xaml.DependencyObject)instance);
        }
        private void set_9_StarStackPanel_Size(object instance, object Value)
        {
            global::velneNex.Umbrella.Views.Controls.StarStackPanel.SetSize((global::Windows.UI.Xaml.DependencyObject)instance, (global::Windows.UI.Xaml.GridLength)Value);
        }

        private object get_10_FromEmptyStringToVisibilityConverter_Mode(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Converters.FromEmptyStringToVisibilityConverter)instance).Mode;
        }
        private void set_10_FromEmptyStringToVisibilityConverter_Mode(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Converters.FromEmptyStringToVisibilityConverter)instance).Mode = (global::velneNex.Umbrella.Views.Converters.StringValueToVisibilityConverterMode)Value;
        }

        private object get_11_FromNullableBoolToDefaultValueConverter_TrueValue(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Converters.FromNullableBoolToDefaultValueConverter)instance).TrueValue;
        }
        private void set_11_FromNullableBoolToDefaultValueConverter_TrueValue(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Converters.FromNullableBoolToDefaultValueConverter)instance).TrueValue = Value;
        }

        private object get_12_FromNullableBoolToDefaultValueConverter_NullOrFalseValue(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Converters.FromNullableBoolToDefaultValueConverter)instance).NullOrFalseValue;
        }
        private void set_12_FromNullableBoolToDefaultValueConverter_NullOrFalseValue(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Converters.FromNullableBoolToDefaultValueConverter)instance).NullOrFalseValue = Value;
        }

        private object get_13_DiscoverSectionsSelector_FeaturedStories(object instance)
        {
            return ((global::Solridex.Views.Content.Discover.DiscoverSectionsSelector)instance).FeaturedStories;
        }
        private void set_13_DiscoverSectionsSelector_FeaturedStories(object instance, object Value)
        {
            ((global::Solridex.Views.Content.Discover.DiscoverSectionsSelector)instance).FeaturedStories = (global::Windows.UI.Xaml.DataTemplate)Value;
        }

        private object get_14_DiscoverSectionsSelector_Stories(object instance)
        {
            return ((global::Solridex.Views.Content.Discover.DiscoverSectionsSelector)instance).Stories;
        }
        private void set_14_DiscoverSectionsSelector_Stories(object instance, object Value)
        {
            ((global::Solridex.Views.Content.Discover.DiscoverSectionsSelector)instance).Stories = (global::Windows.UI.Xaml.DataTemplate)Value;
        }

        private object get_15_DiscoverSectionsSelector_Users(object instance)
        {
            return ((global::Solridex.Views.Content.Discover.DiscoverSectionsSelector)instance).Users;
        }
        private void set_15_DiscoverSectionsSelector_Users(object instance, object Value)
        {
            ((global::Solridex.Views.Content.Discover.DiscoverSectionsSelector)instance).Users = (global::Windows.UI.Xaml.DataTemplate)Value;
        }

        private object get_16_DiscoverSectionsSelector_Tags(object instance)
        {
            return ((global::Solridex.Views.Content.Discover.DiscoverSectionsSelector)instance).Tags;
        }
        private void set_16_DiscoverSectionsSelector_Tags(object instance, object Value)
        {
            ((global::Solridex.Views.Content.Discover.DiscoverSectionsSelector)instance).Tags = (global::Windows.UI.Xaml.DataTemplate)Value;
        }

        private object get_17_AsyncValuePresenter_ValueTemplate(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).ValueTemplate;
        }
        private void set_17_AsyncValuePresenter_ValueTemplate(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).ValueTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }

        private object get_18_AsyncValuePresenter_DataSource(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).DataSource;
        }
        private void set_18_AsyncValuePresenter_DataSource(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).DataSource = Value;
        }

        private object get_19_AsyncValuePresenter_UseRefreshingState(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).UseRefreshingState;
        }
        private void set_19_AsyncValuePresenter_UseRefreshingState(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).UseRefreshingState = (bool)Value;
        }

        private object get_20_AsyncValuePresenter_RefreshingTemplate(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).RefreshingTemplate;
        }
        private void set_20_AsyncValuePresenter_RefreshingTemplate(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).RefreshingTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }

        private object get_21_AsyncValuePresenter_WaitingTemplate(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).WaitingTemplate;
        }
        private void set_21_AsyncValuePresenter_WaitingTemplate(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).WaitingTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }

        private object get_22_AsyncValuePresenter_ErrorTemplateSelector(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).ErrorTemplateSelector;
        }
        private void set_22_AsyncValuePresenter_ErrorTemplateSelector(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).ErrorTemplateSelector = (global::Windows.UI.Xaml.Controls.DataTemplateSelector)Value;
        }

        private object get_23_AsyncValuePresenter_EmptyTemplate(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).EmptyTemplate;
        }
        private void set_23_AsyncValuePresenter_EmptyTemplate(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).EmptyTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }

        private object get_24_AsyncValuePresenter_WaitingMessage(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).WaitingMessage;
        }
        private void set_24_AsyncValuePresenter_WaitingMessage(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).WaitingMessage = (string)Value;
        }

        private object get_25_AsyncValuePresenter_RefreshingMessage(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).RefreshingMessage;
        }
        private void set_25_AsyncValuePresenter_RefreshingMessage(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).RefreshingMessage = (string)Value;
        }

        private object get_26_AsyncValuePresenter_ErrorTemplate(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).ErrorTemplate;
        }
        private void set_26_AsyncValuePresenter_ErrorTemplate(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).ErrorTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }

        private object get_27_AsyncValuePresenter_ErrorMessage(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).ErrorMessage;
        }
        private void set_27_AsyncValuePresenter_ErrorMessage(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).ErrorMessage = (string)Value;
        }

        private object get_28_AsyncValuePresenter_ValueTemplateSelector(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).ValueTemplateSelector;
        }
        private void set_28_AsyncValuePresenter_ValueTemplateSelector(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).ValueTemplateSelector = (global::Windows.UI.Xaml.Controls.DataTemplateSelector)Value;
        }

        private object get_29_AsyncValuePresenter_EmptyMessage(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).EmptyMessage;
        }
        private void set_29_AsyncValuePresenter_EmptyMessage(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).EmptyMessage = (string)Value;
        }

        private object get_30_AsyncValuePresenter_LastValue(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).LastValue;
        }
        private void set_30_AsyncValuePresenter_LastValue(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).LastValue = Value;
        }

        private object get_31_AsyncValuePresenter_LastError(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).LastError;
        }
        private void set_31_AsyncValuePresenter_LastError(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).LastError = Value;
        }

        private object get_32_AsyncValuePresenter_DataState(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).DataState;
        }
        private void set_32_AsyncValuePresenter_DataState(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).DataState = (global::velneNex.Umbrella.Presentation.Light.Extensions.AsyncValueDataState)Value;
        }

        private object get_33_AsyncValuePresenter_ShowLoadingOnInit(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).ShowLoadingOnInit;
        }
        private void set_33_AsyncValuePresenter_ShowLoadingOnInit(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).ShowLoadingOnInit = (bool)Value;
        }

        private object get_34_AsyncValuePresenter_BindingPriority(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).BindingPriority;
        }
        private void set_34_AsyncValuePresenter_BindingPriority(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).BindingPriority = (global::Windows.UI.Core.CoreDispatcherPriority)Value;
        }

        private object get_35_AsyncValuePresenter_ValueControlDecorator(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).ValueControlDecorator;
        }
        private void set_35_AsyncValuePresenter_ValueControlDecorator(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).ValueControlDecorator = (global::velneNex.Umbrella.Views.Controls.IControlDecorator)Value;
        }

        private object get_36_AsyncValuePresenter_CanReuseValueTemplateOnDataChanged(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).CanReuseValueTemplateOnDataChanged;
        }
        private void set_36_AsyncValuePresenter_CanReuseValueTemplateOnDataChanged(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).CanReuseValueTemplateOnDataChanged = (bool)Value;
        }

        private object get_37_AsyncValuePresenter_PreserveLastValueWidth(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).PreserveLastValueWidth;
        }
        private void set_37_AsyncValuePresenter_PreserveLastValueWidth(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).PreserveLastValueWidth = (bool)Value;
        }

        private object get_38_AsyncValuePresenter_PreserveLastValueHeight(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).PreserveLastValueHeight;
        }
        private void set_38_AsyncValuePresenter_PreserveLastValueHeight(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).PreserveLastValueHeight = (bool)Value;
        }

        private object get_39_AsyncValuePresenter_InitialWidth(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).InitialWidth;
        }
        private void set_39_AsyncValuePresenter_InitialWidth(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).InitialWidth = (double)Value;
        }

        private object get_40_AsyncValuePresenter_InitialHeight(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).InitialHeight;
        }
        private void set_40_AsyncValuePresenter_InitialHeight(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).InitialHeight = (double)Value;
        }

        private object get_41_AsyncValuePresenter_IsAnimationDisabled(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).IsAnimationDisabled;
        }
        private void set_41_AsyncValuePresenter_IsAnimationDisabled(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter)instance).IsAnimationDisabled = (bool)Value;
        }

        private object get_42_ListViewBaseCommand_Command(object instance)
        {
            return global::velneNex.Umbrella.Views.Controls.ListViewBaseCommand.GetCommand((global::Windows.UI.Xaml.Controls.ListViewBase)instance);
        }
        private void set_42_ListViewBaseCommand_Command(object instance, object Value)
        {
            global::velneNex.Umbrella.Views.Controls.ListViewBaseCommand.SetCommand((global::Windows.UI.Xaml.Controls.ListViewBase)instance, (global::System.Windows.Input.ICommand)Value);
        }

        private object get_43_ListViewBaseCommand_CommandParameter(object instance)
        {
            return global::velneNex.Umbrella.Views.Controls.ListViewBaseCommand.GetCommandParameter((global::Windows.UI.Xaml.Controls.ListViewBase)instance);
        }
        private void set_43_ListViewBaseCommand_CommandParameter(object instance, object Value)
        {
            global::velneNex.Umbrella.Views.Controls.ListViewBaseCommand.SetCommandParameter((global::Windows.UI.Xaml.Controls.ListViewBase)instance, (object)Value);
        }

        private object get_44_ModuleItemsTemplateSelector_Story(object instance)
        {
            return ((global::Solridex.Views.Content.Discover.ModuleItemsTemplateSelector)instance).Story;
        }
        private void set_44_ModuleItemsTemplateSelector_Story(object instance, object Value)
        {
            ((global::Solridex.Views.Content.Discover.ModuleItemsTemplateSelector)instance).Story = (global::Windows.UI.Xaml.DataTemplate)Value;
        }

        private object get_45_ModuleItemsTemplateSelector_ReadingList(object instance)
        {
            return ((global::Solridex.Views.Content.Discover.ModuleItemsTemplateSelector)instance).ReadingList;
        }
        private void set_45_ModuleItemsTemplateSelector_ReadingList(object instance, object Value)
        {
            ((global::Solridex.Views.Content.Discover.ModuleItemsTemplateSelector)instance).ReadingList = (global::Windows.UI.Xaml.DataTemplate)Value;
        }

        private object get_46_ModuleItemsTemplateSelector_User(object instance)
        {
            return ((global::Solridex.Views.Content.Discover.ModuleItemsTemplateSelector)instance).User;
        }
        private void set_46_ModuleItemsTemplateSelector_User(object instance, object Value)
        {
            ((global::Solridex.Views.Content.Discover.ModuleItemsTemplateSelector)instance).User = (global::Windows.UI.Xaml.DataTemplate)Value;
        }

        private object get_47_ModuleItemsTemplateSelector_Default(object instance)
        {
            return ((global::Solridex.Views.Content.Discover.ModuleItemsTemplateSelector)instance).Default;
        }
        private void set_47_ModuleItemsTemplateSelector_Default(object instance, object Value)
        {
            ((global::Solridex.Views.Content.Discover.ModuleItemsTemplateSelector)instance).Default = (global::Windows.UI.Xaml.DataTemplate)Value;
        }

        private object get_48_ImageEx_Source(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.ImageEx)instance).Source;
        }
        private void set_48_ImageEx_Source(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.ImageEx)instance).Source = Value;
        }

        private object get_49_ImageEx_Stretch(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.ImageEx)instance).Stretch;
        }
        private void set_49_ImageEx_Stretch(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.ImageEx)instance).Stretch = (global::Windows.UI.Xaml.Media.Stretch)Value;
        }

        private object get_50_ImageEx_UseTargetSize(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.ImageEx)instance).UseTargetSize;
        }
        private void set_50_ImageEx_UseTargetSize(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.ImageEx)instance).UseTargetSize = (bool)Value;
        }

        private object get_51_ImageEx_UseTranslationAnimation(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.ImageEx)instance).UseTranslationAnimation;
        }
        private void set_51_ImageEx_UseTranslationAnimation(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.ImageEx)instance).UseTranslationAnimation = (bool)Value;
        }

        private object get_52_ImageEx_UseThumbnail(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.ImageEx)instance).UseThumbnail;
        }
        private void set_52_ImageEx_UseThumbnail(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.ImageEx)instance).UseThumbnail = (bool)Value;
        }

        private object get_53_ImageEx_ImageProcessing(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.ImageEx)instance).ImageProcessing;
        }
        private void set_53_ImageEx_ImageProcessing(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.ImageEx)instance).ImageProcessing = (global::velneNex.Umbrella.Views.Contracts.IImageProcessing)Value;
        }

        private object get_54_ImageEx_DefaultImageCreateOptions(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.ImageEx)instance).DefaultImageCreateOptions;
        }
        private void set_54_ImageEx_DefaultImageCreateOptions(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.ImageEx)instance).DefaultImageCreateOptions = (global::Windows.UI.Xaml.Media.Imaging.BitmapCreateOptions)Value;
        }

        private object get_55_ImageEx_ImageCreateOptions(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.ImageEx)instance).ImageCreateOptions;
        }
        private void set_55_ImageEx_ImageCreateOptions(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.ImageEx)instance).ImageCreateOptions = (global::Windows.UI.Xaml.Media.Imaging.BitmapCreateOptions)Value;
        }

        private object get_56_ImageEx_ForceManualDownload(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.ImageEx)instance).ForceManualDownload;
        }
        private void set_56_ImageEx_ForceManualDownload(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.ImageEx)instance).ForceManualDownload = (bool)Value;
        }

        private object get_57_ImageEx_DefaultSource(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.ImageEx)instance).DefaultSource;
        }
        private void set_57_ImageEx_DefaultSource(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.ImageEx)instance).DefaultSource = Value;
        }

        private object get_58_ImageEx_ErrorImageSource(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.ImageEx)instance).ErrorImageSource;
        }
        private void set_58_ImageEx_ErrorImageSource(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.ImageEx)instance).ErrorImageSource = (global::System.Uri)Value;
        }

        private object get_59_ImageEx_DefaultStretch(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.ImageEx)instance).DefaultStretch;
        }
        private void set_59_ImageEx_DefaultStretch(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.ImageEx)instance).DefaultStretch = (global::Windows.UI.Xaml.Media.Stretch)Value;
        }

        private object get_60_ImageEx_UseAnimations(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.ImageEx)instance).UseAnimations;
        }
        private void set_60_ImageEx_UseAnimations(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.ImageEx)instance).UseAnimations = (bool)Value;
        }

        private object get_61_PluralityChooser_PluralValue(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.PluralityChooser)instance).PluralValue;
        }
        private void set_61_PluralityChooser_PluralValue(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.PluralityChooser)instance).PluralValue = (string)Value;
        }

        private object get_62_PluralityChooser_ZeroValue(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.PluralityChooser)instance).ZeroValue;
        }
        private void set_62_PluralityChooser_ZeroValue(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.PluralityChooser)instance).ZeroValue = (string)Value;
        }

        private object get_63_PluralityChooser_SingularValue(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.PluralityChooser)instance).SingularValue;
        }
        private void set_63_PluralityChooser_SingularValue(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.PluralityChooser)instance).SingularValue = (string)Value;
        }

        private object get_64_PluralityChooser_Source(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.PluralityChooser)instance).Source;
        }
        private void set_64_PluralityChooser_Source(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.PluralityChooser)instance).Source = Value;
        }

        private object get_65_PluralityChooser_TextBlockStyle(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.PluralityChooser)instance).TextBlockStyle;
        }
        private void set_65_PluralityChooser_TextBlockStyle(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.PluralityChooser)instance).TextBlockStyle = (global::Windows.UI.Xaml.Style)Value;
        }

        private object get_66_PluralityChooser_TextWrapping(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.PluralityChooser)instance).TextWrapping;
        }
        private void set_66_PluralityChooser_TextWrapping(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.PluralityChooser)instance).TextWrapping = (global::Windows.UI.Xaml.TextWrapping)Value;
        }

        private object get_67_PluralityChooser_TextBlockFontSize(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.PluralityChooser)instance).TextBlockFontSize;
        }
        private void set_67_PluralityChooser_TextBlockFontSize(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.PluralityChooser)instance).TextBlockFontSize = (double)Value;
        }

        private object get_68_PluralityChooser_TextBlockFontWeight(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.PluralityChooser)instance).TextBlockFontWeight;
        }
        private void set_68_PluralityChooser_TextBlockFontWeight(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.PluralityChooser)instance).TextBlockFontWeight = (global::Windows.UI.Text.FontWeight)Value;
        }

        private object get_69_PluralityChooser_TextBlockForeground(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.PluralityChooser)instance).TextBlockForeground;
        }
        private void set_69_PluralityChooser_TextBlockForeground(object instance, object Value)
        {
            ((global::velneNex.Umbrella.Views.Controls.PluralityChooser)instance).TextBlockForeground = (global::Windows.UI.Xaml.Media.Brush)Value;
        }

        private object get_70_PluralityChooser_TextBlockMargin(object instance)
        {
            return ((global::velneNex.Umbrella.Views.Controls.PluralityChooser)instance).TextBlockMargin;
        }
    }
}

#pragma warning restore 1591

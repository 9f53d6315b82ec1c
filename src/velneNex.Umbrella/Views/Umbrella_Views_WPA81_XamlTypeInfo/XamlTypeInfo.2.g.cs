using System;
using System.Collections.ObjectModel;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Markup;

namespace velneNex.Umbrella.Views.Umbrella_Views_WPA81_XamlTypeInfo
{
    internal partial class XamlTypeInfoProvider {
        private void set_164_ImageEx_ErrorImageSource(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.ImageEx)instance).ErrorImageSource = (global::System.Uri)Value;
        }
        private object get_165_ImageEx_Stretch(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.ImageEx)instance).Stretch;
        }
        private void set_165_ImageEx_Stretch(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.ImageEx)instance).Stretch = (global::Windows.UI.Xaml.Media.Stretch)Value;
        }
        private object get_166_ImageEx_DefaultStretch(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.ImageEx)instance).DefaultStretch;
        }
        private void set_166_ImageEx_DefaultStretch(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.ImageEx)instance).DefaultStretch = (global::Windows.UI.Xaml.Media.Stretch)Value;
        }
        private object get_167_MediaItemControl_MediaItem(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.MediaItemControl)instance).MediaItem;
        }
        private void set_167_MediaItemControl_MediaItem(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.MediaItemControl)instance).MediaItem = (global::velneNex.Umbrella.Presentation.Media.IMediaItem)Value;
        }
        private object get_168_MediaItemPreviewControl_MediaItem(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.MediaItemPreviewControl)instance).MediaItem;
        }
        private void set_168_MediaItemPreviewControl_MediaItem(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.MediaItemPreviewControl)instance).MediaItem = (global::velneNex.Umbrella.Presentation.Media.IMediaItem)Value;
        }
        private object get_169_MediaItemPreviewControl_DefaultImage(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.MediaItemPreviewControl)instance).DefaultImage;
        }
        private void set_169_MediaItemPreviewControl_DefaultImage(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.MediaItemPreviewControl)instance).DefaultImage = (global::System.Uri)Value;
        }
        private object get_170_MediaItemsViewerItem_MediaItem(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.MediaItemsViewerItem)instance).MediaItem;
        }
        private void set_170_MediaItemsViewerItem_MediaItem(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.MediaItemsViewerItem)instance).MediaItem = (global::velneNex.Umbrella.Presentation.Media.IMediaItem)Value;
        }
        private object get_171_MediaItemsViewerItem_IsAutoResetScrollEnabled(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.MediaItemsViewerItem)instance).IsAutoResetScrollEnabled;
        }
        private void set_171_MediaItemsViewerItem_IsAutoResetScrollEnabled(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.MediaItemsViewerItem)instance).IsAutoResetScrollEnabled = (bool)Value;
        }
        private object get_172_MediaItemsViewerItem_IsAutoShrinkEnabled(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.MediaItemsViewerItem)instance).IsAutoShrinkEnabled;
        }
        private void set_172_MediaItemsViewerItem_IsAutoShrinkEnabled(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.MediaItemsViewerItem)instance).IsAutoShrinkEnabled = (bool)Value;
        }
        private object get_173_MediaItemsViewerItem_MaxZoomFactor(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.MediaItemsViewerItem)instance).MaxZoomFactor;
        }
        private void set_173_MediaItemsViewerItem_MaxZoomFactor(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.MediaItemsViewerItem)instance).MaxZoomFactor = (float)Value;
        }
        private object get_174_MediaItemsViewerItem_MinZoomFactor(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.MediaItemsViewerItem)instance).MinZoomFactor;
        }
        private void set_174_MediaItemsViewerItem_MinZoomFactor(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.MediaItemsViewerItem)instance).MinZoomFactor = (float)Value;
        }
        private object get_175_MediaItemsViewer_ItemTemplate(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.MediaItemsViewer)instance).ItemTemplate;
        }
        private void set_175_MediaItemsViewer_ItemTemplate(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.MediaItemsViewer)instance).ItemTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_176_MediaItemsViewer_IsAutoFocusEnabled(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.MediaItemsViewer)instance).IsAutoFocusEnabled;
        }
        private void set_176_MediaItemsViewer_IsAutoFocusEnabled(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.MediaItemsViewer)instance).IsAutoFocusEnabled = (bool)Value;
        }
        private object get_177_MediaItemsViewer_ItemsSource(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.MediaItemsViewer)instance).ItemsSource;
        }
        private void set_177_MediaItemsViewer_ItemsSource(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.MediaItemsViewer)instance).ItemsSource = (object)Value;
        }
        private object get_178_MediaItemsViewer_RemainingItems(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.MediaItemsViewer)instance).RemainingItems;
        }
        private void set_178_MediaItemsViewer_RemainingItems(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.MediaItemsViewer)instance).RemainingItems = (int)Value;
        }
        private object get_179_MediaItemsViewer_TapCommand(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.MediaItemsViewer)instance).TapCommand;
        }
        private void set_179_MediaItemsViewer_TapCommand(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.MediaItemsViewer)instance).TapCommand = (global::System.Windows.Input.ICommand)Value;
        }
        private object get_180_MediaItemsViewer_IsSlideShowEnabled(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.MediaItemsViewer)instance).IsSlideShowEnabled;
        }
        private void set_180_MediaItemsViewer_IsSlideShowEnabled(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.MediaItemsViewer)instance).IsSlideShowEnabled = (bool)Value;
        }
        private object get_181_MediaItemsViewer_IsSlideShowRunning(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.MediaItemsViewer)instance).IsSlideShowRunning;
        }
        private void set_181_MediaItemsViewer_IsSlideShowRunning(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.MediaItemsViewer)instance).IsSlideShowRunning = (bool)Value;
        }
        private object get_182_MediaItemsViewer_SlideShowInterval(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.MediaItemsViewer)instance).SlideShowInterval;
        }
        private void set_182_MediaItemsViewer_SlideShowInterval(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.MediaItemsViewer)instance).SlideShowInterval = (global::System.TimeSpan)Value;
        }
        private object get_183_MediaItemsViewer_SlideShowStartDelay(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.MediaItemsViewer)instance).SlideShowStartDelay;
        }
        private void set_183_MediaItemsViewer_SlideShowStartDelay(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.MediaItemsViewer)instance).SlideShowStartDelay = (global::System.TimeSpan)Value;
        }
        private object get_184_MediaItemsViewer_SlideShowInteractionOptions(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.MediaItemsViewer)instance).SlideShowInteractionOptions;
        }
        private void set_184_MediaItemsViewer_SlideShowInteractionOptions(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.MediaItemsViewer)instance).SlideShowInteractionOptions = (global::velneNex.Umbrella.Views.Controls.SlideShowInteractionOptions)Value;
        }
        private object get_185_PageLayout_HeaderBackground(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.PageLayout)instance).HeaderBackground;
        }
        private void set_185_PageLayout_HeaderBackground(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.PageLayout)instance).HeaderBackground = (global::Windows.UI.Xaml.Media.Brush)Value;
        }
        private object get_186_PageLayout_BackButtonVisibility(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.PageLayout)instance).BackButtonVisibility;
        }
        private void set_186_PageLayout_BackButtonVisibility(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.PageLayout)instance).BackButtonVisibility = (global::Windows.UI.Xaml.Visibility)Value;
        }
        private object get_187_PageLayout_BackButtonStyle(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.PageLayout)instance).BackButtonStyle;
        }
        private void set_187_PageLayout_BackButtonStyle(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.PageLayout)instance).BackButtonStyle = (global::Windows.UI.Xaml.Style)Value;
        }
        private object get_188_PageLayout_ScrollViewerStyle(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.PageLayout)instance).ScrollViewerStyle;
        }
        private void set_188_PageLayout_ScrollViewerStyle(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.PageLayout)instance).ScrollViewerStyle = (global::Windows.UI.Xaml.Style)Value;
        }
        private object get_189_PageLayout_NavigateBack(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.PageLayout)instance).NavigateBack;
        }
        private void set_189_PageLayout_NavigateBack(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.PageLayout)instance).NavigateBack = (global::System.Windows.Input.ICommand)Value;
        }
        private object get_190_PageLayout_Header(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.PageLayout)instance).Header;
        }
        private void set_190_PageLayout_Header(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.PageLayout)instance).Header = (object)Value;
        }
        private object get_191_PageLayout_HeaderTemplate(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.PageLayout)instance).HeaderTemplate;
        }
        private void set_191_PageLayout_HeaderTemplate(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.PageLayout)instance).HeaderTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_192_PageLayout_LogoTemplate(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.PageLayout)instance).LogoTemplate;
        }
        private void set_192_PageLayout_LogoTemplate(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.PageLayout)instance).LogoTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_193_PageLayout_Content(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.PageLayout)instance).Content;
        }
        private void set_193_PageLayout_Content(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.PageLayout)instance).Content = (object)Value;
        }
        private object get_194_PageLayout_ContentTemplate(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.PageLayout)instance).ContentTemplate;
        }
        private void set_194_PageLayout_ContentTemplate(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.PageLayout)instance).ContentTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_195_PluralityChooser_Source(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.PluralityChooser)instance).Source;
        }
        private void set_195_PluralityChooser_Source(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.PluralityChooser)instance).Source = (object)Value;
        }
        private object get_196_PluralityChooser_SingularValue(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.PluralityChooser)instance).SingularValue;
        }
        private void set_196_PluralityChooser_SingularValue(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.PluralityChooser)instance).SingularValue = (string)Value;
        }
        private object get_197_PluralityChooser_PluralValue(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.PluralityChooser)instance).PluralValue;
        }
        private void set_197_PluralityChooser_PluralValue(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.PluralityChooser)instance).PluralValue = (string)Value;
        }
        private object get_198_PluralityChooser_ZeroValue(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.PluralityChooser)instance).ZeroValue;
        }
        private void set_198_PluralityChooser_ZeroValue(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.PluralityChooser)instance).ZeroValue = (string)Value;
        }
        private object get_199_PluralityChooser_TextBlockStyle(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.PluralityChooser)instance).TextBlockStyle;
        }
        private void set_199_PluralityChooser_TextBlockStyle(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.PluralityChooser)instance).TextBlockStyle = (global::Windows.UI.Xaml.Style)Value;
        }
        private object get_200_PluralityChooser_TextWrapping(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.PluralityChooser)instance).TextWrapping;
        }
        private void set_200_PluralityChooser_TextWrapping(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.PluralityChooser)instance).TextWrapping = (global::Windows.UI.Xaml.TextWrapping)Value;
        }
        private object get_201_PluralityChooser_TextBlockFontSize(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.PluralityChooser)instance).TextBlockFontSize;
        }
        private void set_201_PluralityChooser_TextBlockFontSize(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.PluralityChooser)instance).TextBlockFontSize = (double)Value;
        }
        private object get_202_PluralityChooser_TextBlockFontWeight(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.PluralityChooser)instance).TextBlockFontWeight;
        }
        private void set_202_PluralityChooser_TextBlockFontWeight(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.PluralityChooser)instance).TextBlockFontWeight = (global::Windows.UI.Text.FontWeight)Value;
        }
        private object get_203_PluralityChooser_TextBlockForeground(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.PluralityChooser)instance).TextBlockForeground;
        }
        private void set_203_PluralityChooser_TextBlockForeground(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.PluralityChooser)instance).TextBlockForeground = (global::Windows.UI.Xaml.Media.Brush)Value;
        }
        private object get_204_PluralityChooser_TextBlockMargin(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.PluralityChooser)instance).TextBlockMargin;
        }
        private void set_204_PluralityChooser_TextBlockMargin(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.PluralityChooser)instance).TextBlockMargin = (global::Windows.UI.Xaml.Thickness)Value;
        }
        private object get_205_PluralityChooser_TextBlockPadding(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.PluralityChooser)instance).TextBlockPadding;
        }
        private void set_205_PluralityChooser_TextBlockPadding(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.PluralityChooser)instance).TextBlockPadding = (global::Windows.UI.Xaml.Thickness)Value;
        }
        private object get_206_PluralityChooser_TextTrimming(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.PluralityChooser)instance).TextTrimming;
        }
        private void set_206_PluralityChooser_TextTrimming(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.PluralityChooser)instance).TextTrimming = (global::Windows.UI.Xaml.TextTrimming)Value;
        }
        private object get_207_PopupEx_IsOpen(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.PopupEx)instance).IsOpen;
        }
        private void set_207_PopupEx_IsOpen(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.PopupEx)instance).IsOpen = (bool)Value;
        }
        private object get_208_SemanticZoomEx_ZoomedOutView(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.SemanticZoomEx)instance).ZoomedOutView;
        }
        private void set_208_SemanticZoomEx_ZoomedOutView(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.SemanticZoomEx)instance).ZoomedOutView = (global::Windows.UI.Xaml.UIElement)Value;
        }
        private object get_209_SemanticZoomEx_ZoomedInView(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.SemanticZoomEx)instance).ZoomedInView;
        }
        private void set_209_SemanticZoomEx_ZoomedInView(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.SemanticZoomEx)instance).ZoomedInView = (global::Windows.UI.Xaml.UIElement)Value;
        }
        private object get_210_SemanticZoomEx_ZoomingScrollViewerName(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.SemanticZoomEx)instance).ZoomingScrollViewerName;
        }
        private void set_210_SemanticZoomEx_ZoomingScrollViewerName(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.SemanticZoomEx)instance).ZoomingScrollViewerName = (string)Value;
        }
        private object get_211_ZoomOutViewEx_ListViewBaseToBeUsed(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.ZoomOutViewEx)instance).ListViewBaseToBeUsed;
        }
        private void set_211_ZoomOutViewEx_ListViewBaseToBeUsed(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.ZoomOutViewEx)instance).ListViewBaseToBeUsed = (global::Windows.UI.Xaml.Controls.ListViewBase)Value;
        }
        private object get_212_ZoomViewExBase_IsActiveView(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.ZoomViewExBase)instance).IsActiveView;
        }
        private void set_212_ZoomViewExBase_IsActiveView(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.ZoomViewExBase)instance).IsActiveView = (bool)Value;
        }
        private object get_213_ZoomViewExBase_IsZoomedInView(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.ZoomViewExBase)instance).IsZoomedInView;
        }
        private void set_213_ZoomViewExBase_IsZoomedInView(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.ZoomViewExBase)instance).IsZoomedInView = (bool)Value;
        }
        private object get_214_ZoomViewExBase_SemanticZoomOwner(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.ZoomViewExBase)instance).SemanticZoomOwner;
        }
        private void set_214_ZoomViewExBase_SemanticZoomOwner(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.ZoomViewExBase)instance).SemanticZoomOwner = (global::Windows.UI.Xaml.Controls.SemanticZoom)Value;
        }
        private object get_215_ZoomInViewEx_ZoomingScrollViewerName(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.ZoomInViewEx)instance).ZoomingScrollViewerName;
        }
        private void set_215_ZoomInViewEx_ZoomingScrollViewerName(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.ZoomInViewEx)instance).ZoomingScrollViewerName = (string)Value;
        }
        private object get_216_ZoomViewExBase_ListViewBaseToBeUsed(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.ZoomViewExBase)instance).ListViewBaseToBeUsed;
        }
        private void set_216_ZoomViewExBase_ListViewBaseToBeUsed(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.ZoomViewExBase)instance).ListViewBaseToBeUsed = (global::Windows.UI.Xaml.Controls.ListViewBase)Value;
        }
        private object get_217_SettingsPanel_SettingsCharmService(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.Settings.SettingsPanel)instance).SettingsCharmService;
        }
        private void set_217_SettingsPanel_SettingsCharmService(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.Settings.SettingsPanel)instance).SettingsCharmService = (global::velneNex.Umbrella.WinRT.Utilities.Services.SettingsCharm.ISettingsCharmService)Value;
        }
        private object get_218_SettingsPanel_ContentTemplate(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.Settings.SettingsPanel)instance).ContentTemplate;
        }
        private void set_218_SettingsPanel_ContentTemplate(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.Settings.SettingsPanel)instance).ContentTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_219_StatusAggregator_Model(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.Status.StatusAggregator)instance).Model;
        }
        private void set_219_StatusAggregator_Model(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.Status.StatusAggregator)instance).Model = (object)Value;
        }
        private object get_220_StatusAggregator_IsBusy(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.Status.StatusAggregator)instance).IsBusy;
        }
        private object get_221_FromNullableBoolToVisibilityConverter_VisibilityIfTrue(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Converters.FromNullableBoolToVisibilityConverter)instance).VisibilityIfTrue;
        }
        private void set_221_FromNullableBoolToVisibilityConverter_VisibilityIfTrue(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Converters.FromNullableBoolToVisibilityConverter)instance).VisibilityIfTrue = (global::velneNex.Umbrella.Views.Converters.VisibilityIfTrue)Value;
        }
        private object get_222_StructuredContentPresenter_Source(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.StructuredContentPresenter)instance).Source;
        }
        private void set_222_StructuredContentPresenter_Source(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.StructuredContentPresenter)instance).Source = (global::velneNex.Umbrella.Presentation.StructuredContent.IStructuredContentSource)Value;
        }
        private object get_223_StructuredContentPresenter_PoolingEnabled(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.StructuredContentPresenter)instance).PoolingEnabled;
        }
        private void set_223_StructuredContentPresenter_PoolingEnabled(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.StructuredContentPresenter)instance).PoolingEnabled = (bool)Value;
        }
        private object get_224_StructuredContentPresenter_TemplatesFile(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.StructuredContentPresenter)instance).TemplatesFile;
        }
        private void set_224_StructuredContentPresenter_TemplatesFile(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.StructuredContentPresenter)instance).TemplatesFile = (global::System.Uri)Value;
        }
        private object get_225_StructuredContentPresenter_ContentPresenterControl(object instance) {
            return (object)(global::velneNex.Umbrella.Views.Controls.StructuredContentPresenter.GetContentPresenterControl((global::Windows.UI.Xaml.DependencyObject)instance));
        }
        private void set_225_StructuredContentPresenter_ContentPresenterControl(object instance, object Value) {
            global::velneNex.Umbrella.Views.Controls.StructuredContentPresenter.SetContentPresenterControl((global::Windows.UI.Xaml.DependencyObject)instance, (bool)Value);
        }
        private object get_226_StructuredContentPresenter_ControlsAsValue(object instance) {
            return (object)(global::velneNex.Umbrella.Views.Controls.StructuredContentPresenter.GetControlsAsValue((global::Windows.UI.Xaml.DependencyObject)instance));
        }
        private void set_226_StructuredContentPresenter_ControlsAsValue(object instance, object Value) {
            global::velneNex.Umbrella.Views.Controls.StructuredContentPresenter.SetControlsAsValue((global::Windows.UI.Xaml.DependencyObject)instance, (bool)Value);
        }
        private object get_227_TabControl_Items(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.TabControl)instance).Items;
        }
        private void set_227_TabControl_Items(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.TabControl)instance).Items = (global::System.Collections.ObjectModel.ObservableCollection<global::velneNex.Umbrella.Views.Controls.TabControlItem>)Value;
        }
        private object get_228_TabControlItem_ContentTemplate(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.TabControlItem)instance).ContentTemplate;
        }
        private void set_228_TabControlItem_ContentTemplate(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.TabControlItem)instance).ContentTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_229_TabControlItem_Content(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.TabControlItem)instance).Content;
        }
        private void set_229_TabControlItem_Content(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.TabControlItem)instance).Content = (object)Value;
        }
        private object get_230_TabControlItem_Header(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.TabControlItem)instance).Header;
        }
        private void set_230_TabControlItem_Header(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.TabControlItem)instance).Header = (object)Value;
        }
        private object get_231_TabControlItem_HeaderTemplate(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.TabControlItem)instance).HeaderTemplate;
        }
        private void set_231_TabControlItem_HeaderTemplate(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.TabControlItem)instance).HeaderTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_232_TabControlItem_Visibility(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.TabControlItem)instance).Visibility;
        }
        private void set_232_TabControlItem_Visibility(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.TabControlItem)instance).Visibility = (global::Windows.UI.Xaml.Visibility)Value;
        }
        private object get_233_TabControl_ItemHeaderContainerStyle(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.TabControl)instance).ItemHeaderContainerStyle;
        }
        private void set_233_TabControl_ItemHeaderContainerStyle(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.TabControl)instance).ItemHeaderContainerStyle = (global::Windows.UI.Xaml.Style)Value;
        }
        private object get_234_TabControl_SelectedIndex(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.TabControl)instance).SelectedIndex;
        }
        private void set_234_TabControl_SelectedIndex(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.TabControl)instance).SelectedIndex = (int)Value;
        }
        private object get_235_TabControl_SelectedItem(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.TabControl)instance).SelectedItem;
        }
        private void set_235_TabControl_SelectedItem(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.TabControl)instance).SelectedItem = (global::velneNex.Umbrella.Views.Controls.TabControlItem)Value;
        }
        private object get_236_WatermarkedTextBox_WatermarkStyle(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.WatermarkedTextBox)instance).WatermarkStyle;
        }
        private void set_236_WatermarkedTextBox_WatermarkStyle(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.WatermarkedTextBox)instance).WatermarkStyle = (global::Windows.UI.Xaml.Style)Value;
        }
        private object get_237_WatermarkedTextBox_Watermark(object instance) {
            return (object)((global::velneNex.Umbrella.Views.Controls.WatermarkedTextBox)instance).Watermark;
        }
        private void set_237_WatermarkedTextBox_Watermark(object instance, object Value) {
            ((global::velneNex.Umbrella.Views.Controls.WatermarkedTextBox)instance).Watermark = (object)Value;
        }
        private object get_238_ViewModelBase_View(object instance) {
            return (object)((global::velneNex.Umbrella.Presentation.Light.ViewModelBase)instance).View;
        }
        private object get_239_ViewModelBase_Subscriptions(object instance) {
            return (object)((global::velneNex.Umbrella.Presentation.Light.ViewModelBase)instance).Subscriptions;
        }
        private object get_240_ViewModelBase_CancellationToken(object instance) {
            return (object)((global::velneNex.Umbrella.Presentation.Light.ViewModelBase)instance).CancellationToken;
        }
        private object get_241_ViewModelBase_ServiceLocator(object instance) {
            return (object)((Injectable)((global::velneNex.Umbrella.Presentation.Light.ViewModelBase)instance)).ServiceLocator;
        }
        private void set_241_ViewModelBase_ServiceLocator(object instance, object Value) {
            ((Injectable)((global::velneNex.Umbrella.Presentation.Light.ViewModelBase)instance)).ServiceLocator = (global::Microsoft.Practices.ServiceLocation.IServiceLocator)Value;
        }
        private object get_242_ViewModelBase_ThreadPoolScheduler(object instance) {
            return (object)((global::velneNex.Umbrella.Presentation.Light.ViewModelBase)instance).ThreadPoolScheduler;
        }
    }
}

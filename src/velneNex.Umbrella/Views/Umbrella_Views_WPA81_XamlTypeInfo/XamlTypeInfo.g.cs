#pragma warning disable 1591

namespace velneNex.Umbrella.Views.Umbrella_Views_WPA81_XamlTypeInfo
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks","4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal partial class XamlTypeInfoProvider
    {
        private string[] _typeNameTable;
        private global::System.Type[] _typeTable;

        public global::Windows.UI.Xaml.Markup.IXamlType GetXamlTypeByType(global::System.Type type)
        {
            global::Windows.UI.Xaml.Markup.IXamlType xamlType;
            if (_xamlTypeCacheByType.TryGetValue(type, out xamlType))
            {
                return xamlType;
            }

            int typeIndex = LookupTypeIndexByType(type);
            if(typeIndex != -1)
            {
                xamlType = CreateXamlType(typeIndex);
            }

            if(xamlType != null)
            {
                _xamlTypeCacheByName.Add(xamlType.FullName, xamlType);
                _xamlTypeCacheByType.Add(xamlType.UnderlyingType, xamlType);
            }

            
            return xamlType;
        }

        public global::Windows.UI.Xaml.Markup.IXamlType GetXamlTypeByName(string typeName)
        {
            if (string.IsNullOrEmpty(typeName))
            {
                return null;
            }

            global::Windows.UI.Xaml.Markup.IXamlType xamlType;
            if (_xamlTypeCacheByName.TryGetValue(typeName, out xamlType))
            {
                return xamlType;
            }

            int typeIndex = LookupTypeIndexByName(typeName);
            if(typeIndex != -1)
            {
                xamlType = CreateXamlType(typeIndex);
            }

            if(xamlType != null)
            {
                _xamlTypeCacheByName.Add(xamlType.FullName, xamlType);
                _xamlTypeCacheByType.Add(xamlType.UnderlyingType, xamlType);
            }

            return xamlType;
        }

        public global::Windows.UI.Xaml.Markup.IXamlMember GetMemberByLongName(string longMemberName)
        {
            if (string.IsNullOrEmpty(longMemberName))
            {
                return null;
            }

            global::Windows.UI.Xaml.Markup.IXamlMember xamlMember;
            if(_xamlMembers.TryGetValue(longMemberName, out xamlMember))
            {
                return xamlMember;
            }

            xamlMember = CreateXamlMember(longMemberName);
            if(xamlMember != null)
            {
                _xamlMembers.Add(longMemberName, xamlMember);
            }

            return xamlMember;
        }

        private void InitTypeTables()
        {
            _typeNameTable = new string[131];
            _typeNameTable[0] = "velneNex.Umbrella.Views.Controls.PageItem";
            _typeNameTable[1] = "Windows.UI.Xaml.Controls.ContentControl";
            _typeNameTable[2] = "velneNex.Umbrella.Views.Controls.PageList";
            _typeNameTable[3] = "Windows.UI.Xaml.Controls.Control";
            _typeNameTable[4] = "System.Collections.ObjectModel.ObservableCollection`1<Object>";
            _typeNameTable[5] = "System.Collections.ObjectModel.Collection`1<Object>";
            _typeNameTable[6] = "Object";
            _typeNameTable[7] = "Windows.UI.Xaml.DataTemplate";
            _typeNameTable[8] = "Double";
            _typeNameTable[9] = "Windows.UI.Xaml.Style";
            _typeNameTable[10] = "Windows.UI.Xaml.Controls.DataTemplateSelector";
            _typeNameTable[11] = "Windows.UI.Xaml.Controls.Orientation";
            _typeNameTable[12] = "Int32";
            _typeNameTable[13] = "Boolean";
            _typeNameTable[14] = "velneNex.Umbrella.Views.Controls.PagePanel";
            _typeNameTable[15] = "velneNex.Umbrella.Views.Controls.ParentSizeAwarePanel";
            _typeNameTable[16] = "Windows.UI.Xaml.Controls.Panel";
            _typeNameTable[17] = "velneNex.Umbrella.Views.Controls.RichTextCoverPage";
            _typeNameTable[18] = "velneNex.Umbrella.Views.Controls.RichTextPage";
            _typeNameTable[19] = "Windows.UI.Xaml.Controls.RichTextBlock";
            _typeNameTable[20] = "velneNex.Umbrella.Views.Controls.RichTextOverflowPage";
            _typeNameTable[21] = "Windows.UI.Xaml.Controls.RichTextBlockOverflow";
            _typeNameTable[22] = "velneNex.Umbrella.Views.Controls.RichTextPageList";
            _typeNameTable[23] = "velneNex.Umbrella.Views.Controls.RichTextPagePanel";
            _typeNameTable[24] = "velneNex.Umbrella.Views.Controls.PullControl";
            _typeNameTable[25] = "TimeSpan";
            _typeNameTable[26] = "System.ValueType";
            _typeNameTable[27] = "System.Windows.Input.ICommand";
            _typeNameTable[28] = "velneNex.Umbrella.Views.Controls.SnapPanel";
            _typeNameTable[29] = "Single";
            _typeNameTable[30] = "System.Collections.Generic.List`1<Single>";
            _typeNameTable[31] = "velneNex.Umbrella.Views.Controls.SnapAnchor";
            _typeNameTable[32] = "System.Enum";
            _typeNameTable[33] = "Windows.UI.Xaml.DependencyObject";
            _typeNameTable[34] = "Windows.UI.Xaml.GridLength";
            _typeNameTable[35] = "velneNex.Umbrella.Views.Converters.FromDoubleToDoubleConverter";
            _typeNameTable[36] = "velneNex.Umbrella.Views.Converters.ConverterBase";
            _typeNameTable[37] = "velneNex.Umbrella.Views.Controls.SwipableControl";
            _typeNameTable[38] = "velneNex.Umbrella.Views.Controls.SnapPoint";
            _typeNameTable[39] = "velneNex.Umbrella.Views.Controls.SwipingState";
            _typeNameTable[40] = "velneNex.Umbrella.Views.Controls.ViewActivityButton";
            _typeNameTable[41] = "Windows.UI.Xaml.Controls.Primitives.ButtonBase";
            _typeNameTable[42] = "String";
            _typeNameTable[43] = "velneNex.Umbrella.Views.Converters.Legacy.NullorBoolToCustomValueConverter";
            _typeNameTable[44] = "velneNex.Umbrella.Views.Controls.ExpandableContent";
            _typeNameTable[45] = "velneNex.Umbrella.Views.Controls.SuperpositionPanel";
            _typeNameTable[46] = "velneNex.Umbrella.Views.Controls.AsyncValuePresenter";
            _typeNameTable[47] = "velneNex.Umbrella.Presentation.Light.Extensions.AsyncValueDataState";
            _typeNameTable[48] = "Windows.UI.Core.CoreDispatcherPriority";
            _typeNameTable[49] = "velneNex.Umbrella.Views.Controls.IControlDecorator";
            _typeNameTable[50] = "velneNex.Umbrella.Views.Controls.Expander";
            _typeNameTable[51] = "velneNex.Umbrella.Views.Controls.Legacy.Expander";
            _typeNameTable[52] = "velneNex.Umbrella.Views.Controls.Legacy.ExpanderContent";
            _typeNameTable[53] = "velneNex.Umbrella.Views.Controls.LoadingIndicator";
            _typeNameTable[54] = "velneNex.Umbrella.Views.Controls.CharacterEllipsisTextBlock";
            _typeNameTable[55] = "Windows.UI.Xaml.LineStackingStrategy";
            _typeNameTable[56] = "velneNex.Umbrella.Views.Controls.ContentSwitcher";
            _typeNameTable[57] = "velneNex.Umbrella.Views.Controls.IfDataContext";
            _typeNameTable[58] = "Windows.UI.Xaml.FrameworkElement";
            _typeNameTable[59] = "velneNex.Umbrella.Views.Controls.Diagnostics.ExceptionCounterLogger";
            _typeNameTable[60] = "Windows.UI.Xaml.Controls.Grid";
            _typeNameTable[61] = "Windows.UI.Xaml.Controls.TextBlock";
            _typeNameTable[62] = "velneNex.Umbrella.Views.Controls.ImageEx";
            _typeNameTable[63] = "velneNex.Umbrella.Views.Contracts.IImageProcessing";
            _typeNameTable[64] = "Windows.UI.Xaml.Media.Imaging.BitmapCreateOptions";
            _typeNameTable[65] = "System.Uri";
            _typeNameTable[66] = "Windows.UI.Xaml.Media.Stretch";
            _typeNameTable[67] = "velneNex.Umbrella.Views.Controls.MediaItemControl";
            _typeNameTable[68] = "velneNex.Umbrella.Presentation.Media.IMediaItem";
            _typeNameTable[69] = "velneNex.Umbrella.Views.Controls.NullVideoPlayer";
            _typeNameTable[70] = "velneNex.Umbrella.Views.Controls.MediaItemPreviewControl";
            _typeNameTable[71] = "velneNex.Umbrella.Views.Controls.MediaItemsViewerItem";
            _typeNameTable[72] = "velneNex.Umbrella.Views.Controls.MediaItemsViewer";
            _typeNameTable[73] = "velneNex.Umbrella.Views.Controls.SlideShowInteractionOptions";
            _typeNameTable[74] = "velneNex.Umbrella.Views.Controls.PageLayout";
            _typeNameTable[75] = "Windows.UI.Xaml.Media.Brush";
            _typeNameTable[76] = "Windows.UI.Xaml.Visibility";
            _typeNameTable[77] = "velneNex.Umbrella.Views.Controls.PluralityChooser";
            _typeNameTable[78] = "Windows.UI.Xaml.TextWrapping";
            _typeNameTable[79] = "Windows.UI.Text.FontWeight";
            _typeNameTable[80] = "Windows.UI.Xaml.Thickness";
            _typeNameTable[81] = "Windows.UI.Xaml.TextTrimming";
            _typeNameTable[82] = "velneNex.Umbrella.Views.Controls.PopupEx";
            _typeNameTable[83] = "velneNex.Umbrella.Views.Controls.SemanticZoomEx";
            _typeNameTable[84] = "Windows.UI.Xaml.UIElement";
            _typeNameTable[85] = "velneNex.Umbrella.Views.Controls.ZoomOutViewEx";
            _typeNameTable[86] = "velneNex.Umbrella.Views.Controls.ZoomViewExBase";
            _typeNameTable[87] = "Windows.UI.Xaml.Controls.ListViewBase";
            _typeNameTable[88] = "Windows.UI.Xaml.Controls.SemanticZoom";
            _typeNameTable[89] = "velneNex.Umbrella.Views.Controls.ZoomInViewEx";
            _typeNameTable[90] = "velneNex.Umbrella.Views.Controls.Settings.SettingsPanel";
            _typeNameTable[91] = "velneNex.Umbrella.WinRT.Utilities.Services.SettingsCharm.ISettingsCharmService";
            _typeNameTable[92] = "velneNex.Umbrella.Views.Controls.Status.StatusAggregator";
            _typeNameTable[93] = "velneNex.Umbrella.Views.Converters.FromNullableBoolToVisibilityConverter";
            _typeNameTable[94] = "velneNex.Umbrella.Views.Converters.VisibilityIfTrue";
            _typeNameTable[95] = "velneNex.Umbrella.Views.Controls.StructuredContentPresenter";
            _typeNameTable[96] = "velneNex.Umbrella.Presentation.StructuredContent.IStructuredContentSource";
            _typeNameTable[97] = "velneNex.Umbrella.Views.Controls.TabControl";
            _typeNameTable[98] = "System.Collections.ObjectModel.ObservableCollection`1<velneNex.Umbrella.Views.Controls.TabControlItem>";
            _typeNameTable[99] = "System.Collections.ObjectModel.Collection`1<velneNex.Umbrella.Views.Controls.TabControlItem>";
            _typeNameTable[100] = "velneNex.Umbrella.Views.Controls.TabControlItem";
            _typeNameTable[101] = "velneNex.Umbrella.Views.Controls.WatermarkedTextBox";
            _typeNameTable[102] = "Windows.UI.Xaml.Controls.TextBox";
            _typeNameTable[103] = "velneNex.Umbrella.Views.Messaging.Prompt.PromptControl";
            _typeNameTable[104] = "velneNex.Umbrella.Presentation.Light.ViewModelBase";
            _typeNameTable[105] = "velneNex.Umbrella.Injectable";
            _typeNameTable[106] = "System.Threading.Tasks.Task`1<velneNex.Umbrella.Presentation.Light.IView>";
            _typeNameTable[107] = "System.Threading.Tasks.Task";
            _typeNameTable[108] = "System.Reactive.Disposables.CompositeDisposable";
            _typeNameTable[109] = "System.IDisposable";
            _typeNameTable[110] = "System.Threading.CancellationToken";
            _typeNameTable[111] = "Microsoft.Practices.ServiceLocation.IServiceLocator";
            _typeNameTable[112] = "System.Reactive.Concurrency.IScheduler";
            _typeNameTable[113] = "velneNex.Umbrella.Views.UI.Xaml.GenericContainer";
            _typeNameTable[114] = "velneNex.Umbrella.Views.Panels.StrategyRegistration";
            _typeNameTable[115] = "velneNex.Umbrella.Views.Panels.Strategies.LayoutStrategyBase";
            _typeNameTable[116] = "velneNex.Umbrella.Views.Controls.DataContextValue";
            _typeNameTable[117] = "velneNex.Umbrella.Views.Controls.StructuredContentDataContext";
            _typeNameTable[118] = "String[]";
            _typeNameTable[119] = "System.Array";
            _typeNameTable[120] = "velneNex.Umbrella.Presentation.StructuredContent.Fields.IContentFieldBase";
            _typeNameTable[121] = "velneNex.Umbrella.Presentation.PageState.IEnumObservableSource";
            _typeNameTable[122] = "velneNex.Umbrella.Views.Controls.VirtualizingPanel.ItemsControlRecyclingPresenter";
            _typeNameTable[123] = "Windows.UI.Xaml.Controls.ContentPresenter";
            _typeNameTable[124] = "velneNex.Umbrella.Views.Controls.VirtualizingPanel.RecyclingManager";
            _typeNameTable[125] = "velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.StackStrategy";
            _typeNameTable[126] = "velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.Wrap.IItemLengthProvider";
            _typeNameTable[127] = "velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.WrapStrategy";
            _typeNameTable[128] = "velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.Wrap.IItemsLineProvider";
            _typeNameTable[129] = "velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.Wrap.SimpleItemsLineProvider";
            _typeNameTable[130] = "velneNex.Umbrella.Views.Behaviors.MultiSources.InjectedItemInfo";

            _typeTable = new global::System.Type[131];
            _typeTable[0] = typeof(global::velneNex.Umbrella.Views.Controls.PageItem);
            _typeTable[1] = typeof(global::Windows.UI.Xaml.Controls.ContentControl);
            _typeTable[2] = typeof(global::velneNex.Umbrella.Views.Controls.PageList);
            _typeTable[3] = typeof(global::Windows.UI.Xaml.Controls.Control);
            _typeTable[4] = typeof(global::System.Collections.ObjectModel.ObservableCollection<global::System.Object>);
            _typeTable[5] = typeof(global::System.Collections.ObjectModel.Collection<global::System.Object>);
            _typeTable[6] = typeof(global::System.Object);
            _typeTable[7] = typeof(global::Windows.UI.Xaml.DataTemplate);
            _typeTable[8] = typeof(global::System.Double);
            _typeTable[9] = typeof(global::Windows.UI.Xaml.Style);
            _typeTable[10] = typeof(global::Windows.UI.Xaml.Controls.DataTemplateSelector);
            _typeTable[11] = typeof(global::Windows.UI.Xaml.Controls.Orientation);
            _typeTable[12] = typeof(global::System.Int32);
            _typeTable[13] = typeof(global::System.Boolean);
            _typeTable[14] = typeof(global::velneNex.Umbrella.Views.Controls.PagePanel);
            _typeTable[15] = typeof(global::velneNex.Umbrella.Views.Controls.ParentSizeAwarePanel);
            _typeTable[16] = typeof(global::Windows.UI.Xaml.Controls.Panel);
            _typeTable[17] = typeof(global::velneNex.Umbrella.Views.Controls.RichTextCoverPage);
            _typeTable[18] = typeof(global::velneNex.Umbrella.Views.Controls.RichTextPage);
            _typeTable[19] = typeof(global::Windows.UI.Xaml.Controls.RichTextBlock);
            _typeTable[20] = typeof(global::velneNex.Umbrella.Views.Controls.RichTextOverflowPage);
            _typeTable[21] = typeof(global::Windows.UI.Xaml.Controls.RichTextBlockOverflow);
            _typeTable[22] = typeof(global::velneNex.Umbrella.Views.Controls.RichTextPageList);
            _typeTable[23] = typeof(global::velneNex.Umbrella.Views.Controls.RichTextPagePanel);
            _typeTable[24] = typeof(global::velneNex.Umbrella.Views.Controls.PullControl);
            _typeTable[25] = typeof(global::System.TimeSpan);
            _typeTable[26] = typeof(global::System.ValueType);
            _typeTable[27] = typeof(global::System.Windows.Input.ICommand);
            _typeTable[28] = typeof(global::velneNex.Umbrella.Views.Controls.SnapPanel);
            _typeTable[29] = typeof(global::System.Single);
            _typeTable[30] = typeof(global::System.Collections.Generic.List<global::System.Single>);
            _typeTable[31] = typeof(global::velneNex.Umbrella.Views.Controls.SnapAnchor);
            _typeTable[32] = typeof(global::System.Enum);
            _typeTable[33] = typeof(global::Windows.UI.Xaml.DependencyObject);
            _typeTable[34] = typeof(global::Windows.UI.Xaml.GridLength);
            _typeTable[35] = typeof(global::velneNex.Umbrella.Views.Converters.FromDoubleToDoubleConverter);
            _typeTable[36] = typeof(global::velneNex.Umbrella.Views.Converters.ConverterBase);
            _typeTable[37] = typeof(global::velneNex.Umbrella.Views.Controls.SwipableControl);
            _typeTable[38] = typeof(global::velneNex.Umbrella.Views.Controls.SnapPoint);
            _typeTable[39] = typeof(global::velneNex.Umbrella.Views.Controls.SwipingState);
            _typeTable[40] = typeof(global::velneNex.Umbrella.Views.Controls.ViewActivityButton);
            _typeTable[41] = typeof(global::Windows.UI.Xaml.Controls.Primitives.ButtonBase);
            _typeTable[42] = typeof(global::System.String);
            _typeTable[43] = typeof(global::velneNex.Umbrella.Views.Converters.Legacy.NullorBoolToCustomValueConverter);
            _typeTable[44] = typeof(global::velneNex.Umbrella.Views.Controls.ExpandableContent);
            _typeTable[45] = typeof(global::velneNex.Umbrella.Views.Controls.SuperpositionPanel);
            _typeTable[46] = typeof(global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter);
            _typeTable[47] = typeof(global::velneNex.Umbrella.Presentation.Light.Extensions.AsyncValueDataState);
            _typeTable[48] = typeof(global::Windows.UI.Core.CoreDispatcherPriority);
            _typeTable[49] = typeof(global::velneNex.Umbrella.Views.Controls.IControlDecorator);
            _typeTable[50] = typeof(global::velneNex.Umbrella.Views.Controls.Expander);
            _typeTable[51] = typeof(global::velneNex.Umbrella.Views.Controls.Legacy.Expander);
            _typeTable[52] = typeof(global::velneNex.Umbrella.Views.Controls.Legacy.ExpanderContent);
            _typeTable[53] = typeof(global::velneNex.Umbrella.Views.Controls.LoadingIndicator);
            _typeTable[54] = typeof(global::velneNex.Umbrella.Views.Controls.CharacterEllipsisTextBlock);
            _typeTable[55] = typeof(global::Windows.UI.Xaml.LineStackingStrategy);
            _typeTable[56] = typeof(global::velneNex.Umbrella.Views.Controls.ContentSwitcher);
            _typeTable[57] = typeof(global::velneNex.Umbrella.Views.Controls.IfDataContext);
            _typeTable[58] = typeof(global::Windows.UI.Xaml.FrameworkElement);
            _typeTable[59] = typeof(global::velneNex.Umbrella.Views.Controls.Diagnostics.ExceptionCounterLogger);
            _typeTable[60] = typeof(global::Windows.UI.Xaml.Controls.Grid);
            _typeTable[61] = typeof(global::Windows.UI.Xaml.Controls.TextBlock);
            _typeTable[62] = typeof(global::velneNex.Umbrella.Views.Controls.ImageEx);
            _typeTable[63] = typeof(global::velneNex.Umbrella.Views.Contracts.IImageProcessing);
            _typeTable[64] = typeof(global::Windows.UI.Xaml.Media.Imaging.BitmapCreateOptions);
            _typeTable[65] = typeof(global::System.Uri);
            _typeTable[66] = typeof(global::Windows.UI.Xaml.Media.Stretch);
            _typeTable[67] = typeof(global::velneNex.Umbrella.Views.Controls.MediaItemControl);
            _typeTable[68] = typeof(global::velneNex.Umbrella.Presentation.Media.IMediaItem);
            _typeTable[69] = typeof(global::velneNex.Umbrella.Views.Controls.NullVideoPlayer);
            _typeTable[70] = typeof(global::velneNex.Umbrella.Views.Controls.MediaItemPreviewControl);
            _typeTable[71] = typeof(global::velneNex.Umbrella.Views.Controls.MediaItemsViewerItem);
            _typeTable[72] = typeof(global::velneNex.Umbrella.Views.Controls.MediaItemsViewer);
            _typeTable[73] = typeof(global::velneNex.Umbrella.Views.Controls.SlideShowInteractionOptions);
            _typeTable[74] = typeof(global::velneNex.Umbrella.Views.Controls.PageLayout);
            _typeTable[75] = typeof(global::Windows.UI.Xaml.Media.Brush);
            _typeTable[76] = typeof(global::Windows.UI.Xaml.Visibility);
            _typeTable[77] = typeof(global::velneNex.Umbrella.Views.Controls.PluralityChooser);
            _typeTable[78] = typeof(global::Windows.UI.Xaml.TextWrapping);
            _typeTable[79] = typeof(global::Windows.UI.Text.FontWeight);
            _typeTable[80] = typeof(global::Windows.UI.Xaml.Thickness);
            _typeTable[81] = typeof(global::Windows.UI.Xaml.TextTrimming);
            _typeTable[82] = typeof(global::velneNex.Umbrella.Views.Controls.PopupEx);
            _typeTable[83] = typeof(global::velneNex.Umbrella.Views.Controls.SemanticZoomEx);
            _typeTable[84] = typeof(global::Windows.UI.Xaml.UIElement);
            _typeTable[85] = typeof(global::velneNex.Umbrella.Views.Controls.ZoomOutViewEx);
            _typeTable[86] = typeof(global::velneNex.Umbrella.Views.Controls.ZoomViewExBase);
            _typeTable[87] = typeof(global::Windows.UI.Xaml.Controls.ListViewBase);
            _typeTable[88] = typeof(global::Windows.UI.Xaml.Controls.SemanticZoom);
            _typeTable[89] = typeof(global::velneNex.Umbrella.Views.Controls.ZoomInViewEx);
            _typeTable[90] = typeof(global::velneNex.Umbrella.Views.Controls.Settings.SettingsPanel);
            _typeTable[91] = typeof(global::velneNex.Umbrella.WinRT.Utilities.Services.SettingsCharm.ISettingsCharmService);
            _typeTable[92] = typeof(global::velneNex.Umbrella.Views.Controls.Status.StatusAggregator);
            _typeTable[93] = typeof(global::velneNex.Umbrella.Views.Converters.FromNullableBoolToVisibilityConverter);
            _typeTable[94] = typeof(global::velneNex.Umbrella.Views.Converters.VisibilityIfTrue);
            _typeTable[95] = typeof(global::velneNex.Umbrella.Views.Controls.StructuredContentPresenter);
            _typeTable[96] = typeof(global::velneNex.Umbrella.Presentation.StructuredContent.IStructuredContentSource);
            _typeTable[97] = typeof(global::velneNex.Umbrella.Views.Controls.TabControl);
            _typeTable[98] = typeof(global::System.Collections.ObjectModel.ObservableCollection<global::velneNex.Umbrella.Views.Controls.TabControlItem>);
            _typeTable[99] = typeof(global::System.Collections.ObjectModel.Collection<global::velneNex.Umbrella.Views.Controls.TabControlItem>);
            _typeTable[100] = typeof(global::velneNex.Umbrella.Views.Controls.TabControlItem);
            _typeTable[101] = typeof(global::velneNex.Umbrella.Views.Controls.WatermarkedTextBox);
            _typeTable[102] = typeof(global::Windows.UI.Xaml.Controls.TextBox);
            _typeTable[103] = typeof(global::velneNex.Umbrella.Views.Messaging.Prompt.PromptControl);
            _typeTable[104] = typeof(global::velneNex.Umbrella.Presentation.Light.ViewModelBase);
            _typeTable[105] = typeof(global::velneNex.Umbrella.Injectable);
            _typeTable[106] = typeof(global::System.Threading.Tasks.Task<global::velneNex.Umbrella.Presentation.Light.IView>);
            _typeTable[107] = typeof(global::System.Threading.Tasks.Task);
            _typeTable[108] = typeof(global::System.Reactive.Disposables.CompositeDisposable);
            _typeTable[109] = typeof(global::System.IDisposable);
            _typeTable[110] = typeof(global::System.Threading.CancellationToken);
            _typeTable[111] = typeof(global::Microsoft.Practices.ServiceLocation.IServiceLocator);
            _typeTable[112] = typeof(global::System.Reactive.Concurrency.IScheduler);
            _typeTable[113] = typeof(global::velneNex.Umbrella.Views.UI.Xaml.GenericContainer);
            _typeTable[114] = typeof(global::velneNex.Umbrella.Views.Panels.StrategyRegistration);
            _typeTable[115] = typeof(global::velneNex.Umbrella.Views.Panels.Strategies.LayoutStrategyBase);
            _typeTable[116] = typeof(global::velneNex.Umbrella.Views.Controls.DataContextValue);
            _typeTable[117] = typeof(global::velneNex.Umbrella.Views.Controls.StructuredContentDataContext);
            _typeTable[118] = typeof(global::System.String[]);
            _typeTable[119] = typeof(global::System.Array);
            _typeTable[120] = typeof(global::velneNex.Umbrella.Presentation.StructuredContent.Fields.IContentFieldBase);
            _typeTable[121] = typeof(global::velneNex.Umbrella.Presentation.PageState.IEnumObservableSource);
            _typeTable[122] = typeof(global::velneNex.Umbrella.Views.Controls.VirtualizingPanel.ItemsControlRecyclingPresenter);
            _typeTable[123] = typeof(global::Windows.UI.Xaml.Controls.ContentPresenter);
            _typeTable[124] = typeof(global::velneNex.Umbrella.Views.Controls.VirtualizingPanel.RecyclingManager);
            _typeTable[125] = typeof(global::velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.StackStrategy);
            _typeTable[126] = typeof(global::velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.Wrap.IItemLengthProvider);
            _typeTable[127] = typeof(global::velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.WrapStrategy);
            _typeTable[128] = typeof(global::velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.Wrap.IItemsLineProvider);
            _typeTable[129] = typeof(global::velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.Wrap.SimpleItemsLineProvider);
            _typeTable[130] = typeof(global::velneNex.Umbrella.Views.Behaviors.MultiSources.InjectedItemInfo);
        }

        private int LookupTypeIndexByName(string typeName)
        {
            if (_typeNameTable == null)
            {
                InitTypeTables();
            }

            for (int i=0; i<_typeNameTable.Length; i++)
            {
                if (0 == string.CompareOrdinal(_typeNameTable[i], typeName))
                {
                    return i;
                }
            }

            return -1;
        }

        private int LookupTypeIndexByType(global::System.Type type)
        {
            if (_typeTable == null)
            {
                InitTypeTables();
            }

            for (int i=0; i<_typeTable.Length; i++)
            {
                if (type == _typeTable[i])
                {
                    return i;
                }
            }

            return -1;
        }

        private object Activate_0_PageItem()
        {
            return new global::velneNex.Umbrella.Views.Controls.PageItem();
        }
        private object Activate_2_PageList()
        {
            return new global::velneNex.Umbrella.Views.Controls.PageList();
        }
        private object Activate_4_ObservableCollection()
        {
            return new global::System.Collections.ObjectModel.ObservableCollection<global::System.Object>();
        }
        private object Activate_5_Collection()
        {
            return new global::System.Collections.ObjectModel.Collection<global::System.Object>();
        }
        private object Activate_14_PagePanel()
        {
            return new global::velneNex.Umbrella.Views.Controls.PagePanel();
        }
        private object Activate_17_RichTextCoverPage()
        {
            return new global::velneNex.Umbrella.Views.Controls.RichTextCoverPage();
        }
        private object Activate_20_RichTextOverflowPage()
        {
            return new global::velneNex.Umbrella.Views.Controls.RichTextOverflowPage();
        }
        private object Activate_22_RichTextPageList()
        {
            return new global::velneNex.Umbrella.Views.Controls.RichTextPageList();
        }
        private object Activate_23_RichTextPagePanel()
        {
            return new global::velneNex.Umbrella.Views.Controls.RichTextPagePanel();
        }
        private object Activate_24_PullControl()
        {
            return new global::velneNex.Umbrella.Views.Controls.PullControl();
        }
        private object Activate_28_SnapPanel()
        {
            return new global::velneNex.Umbrella.Views.Controls.SnapPanel();
        }
        private object Activate_30_List()
        {
            return new global::System.Collections.Generic.List<global::System.Single>();
        }
        private object Activate_35_FromDoubleToDoubleConverter()
        {
            return new global::velneNex.Umbrella.Views.Converters.FromDoubleToDoubleConverter();
        }
        private object Activate_37_SwipableControl()
        {
            return new global::velneNex.Umbrella.Views.Controls.SwipableControl();
        }
        private object Activate_38_SnapPoint()
        {
            return new global::velneNex.Umbrella.Views.Controls.SnapPoint();
        }
        private object Activate_40_ViewActivityButton()
        {
            return new global::velneNex.Umbrella.Views.Controls.ViewActivityButton();
        }
        private object Activate_43_NullorBoolToCustomValueConverter()
        {
            return new global::velneNex.Umbrella.Views.Converters.Legacy.NullorBoolToCustomValueConverter();
        }
        private object Activate_44_ExpandableContent()
        {
            return new global::velneNex.Umbrella.Views.Controls.ExpandableContent();
        }
        private object Activate_45_SuperpositionPanel()
        {
            return new global::velneNex.Umbrella.Views.Controls.SuperpositionPanel();
        }
        private object Activate_46_AsyncValuePresenter()
        {
            return new global::velneNex.Umbrella.Views.Controls.AsyncValuePresenter();
        }
        private object Activate_50_Expander()
        {
            return new global::velneNex.Umbrella.Views.Controls.Expander();
        }
        private object Activate_51_Expander()
        {
            return new global::velneNex.Umbrella.Views.Controls.Legacy.Expander();
        }
        private object Activate_52_ExpanderContent()
        {
            return new global::velneNex.Umbrella.Views.Controls.Legacy.ExpanderContent();
        }
        private object Activate_53_LoadingIndicator()
        {
            return new global::velneNex.Umbrella.Views.Controls.LoadingIndicator();
        }
        private object Activate_54_CharacterEllipsisTextBlock()
        {
            return new global::velneNex.Umbrella.Views.Controls.CharacterEllipsisTextBlock();
        }
        private object Activate_56_ContentSwitcher()
        {
            return new global::velneNex.Umbrella.Views.Controls.ContentSwitcher();
        }
        private object Activate_57_IfDataContext()
        {
            return new global::velneNex.Umbrella.Views.Controls.IfDataContext();
        }
        private object Activate_59_ExceptionCounterLogger()
        {
            return new global::velneNex.Umbrella.Views.Controls.Diagnostics.ExceptionCounterLogger();
        }
        private object Activate_62_ImageEx()
        {
            return new global::velneNex.Umbrella.Views.Controls.ImageEx();
        }
        private object Activate_67_MediaItemControl()
        {
            return new global::velneNex.Umbrella.Views.Controls.MediaItemControl();
        }
        private object Activate_69_NullVideoPlayer()
        {
            return new global::velneNex.Umbrella.Views.Controls.NullVideoPlayer();
        }
        private object Activate_70_MediaItemPreviewControl()
        {
            return new global::velneNex.Umbrella.Views.Controls.MediaItemPreviewControl();
        }
        private object Activate_71_MediaItemsViewerItem()
        {
            return new global::velneNex.Umbrella.Views.Controls.MediaItemsViewerItem();
        }
        private object Activate_72_MediaItemsViewer()
        {
            return new global::velneNex.Umbrella.Views.Controls.MediaItemsViewer();
        }
    }
}

#pragma warning restore 1591

#pragma warning disable 1591

namespace velneNex.Umbrella.Views.Umbrella_Views_WPA81_XamlTypeInfo
{
    internal partial class XamlTypeInfoProvider
    {
        private object get_0_PageList_Items(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PageList)instance;
            return that.Items;
        }
        private object get_1_PageList_ItemTemplate(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PageList)instance;
            return that.ItemTemplate;
        }
        private void set_1_PageList_ItemTemplate(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PageList)instance;
            that.ItemTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_2_PageList_FixedFirstItemSize(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PageList)instance;
            return that.FixedFirstItemSize;
        }
        private void set_2_PageList_FixedFirstItemSize(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PageList)instance;
            that.FixedFirstItemSize = (double)Value;
        }
        private object get_3_PageList_ItemContainerStyle(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PageList)instance;
            return that.ItemContainerStyle;
        }
        private void set_3_PageList_ItemContainerStyle(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PageList)instance;
            that.ItemContainerStyle = (global::Windows.UI.Xaml.Style)Value;
        }
        private object get_4_PageList_ItemsSource(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PageList)instance;
            return that.ItemsSource;
        }
        private void set_4_PageList_ItemsSource(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PageList)instance;
            that.ItemsSource = (object)Value;
        }
        private object get_5_PageList_ItemTemplateSelector(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PageList)instance;
            return that.ItemTemplateSelector;
        }
        private void set_5_PageList_ItemTemplateSelector(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PageList)instance;
            that.ItemTemplateSelector = (global::Windows.UI.Xaml.Controls.DataTemplateSelector)Value;
        }
        private object get_6_PageList_Orientation(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PageList)instance;
            return that.Orientation;
        }
        private void set_6_PageList_Orientation(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PageList)instance;
            that.Orientation = (global::Windows.UI.Xaml.Controls.Orientation)Value;
        }
        private object get_7_PageList_SelectedIndex(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PageList)instance;
            return that.SelectedIndex;
        }
        private void set_7_PageList_SelectedIndex(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PageList)instance;
            that.SelectedIndex = (int)Value;
        }
        private object get_8_PageList_SelectedItem(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PageList)instance;
            return that.SelectedItem;
        }
        private void set_8_PageList_SelectedItem(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PageList)instance;
            that.SelectedItem = (object)Value;
        }
        private object get_9_PageList_CreateBeforeCount(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PageList)instance;
            return that.CreateBeforeCount;
        }
        private void set_9_PageList_CreateBeforeCount(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PageList)instance;
            that.CreateBeforeCount = (int)Value;
        }
        private object get_10_PageList_CreateAfterCount(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PageList)instance;
            return that.CreateAfterCount;
        }
        private void set_10_PageList_CreateAfterCount(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PageList)instance;
            that.CreateAfterCount = (int)Value;
        }
        private object get_11_PageList_IsRecyclingEnabled(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PageList)instance;
            return that.IsRecyclingEnabled;
        }
        private void set_11_PageList_IsRecyclingEnabled(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PageList)instance;
            that.IsRecyclingEnabled = (bool)Value;
        }
        private object get_12_PagePanel_Orientation(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PagePanel)instance;
            return that.Orientation;
        }
        private void set_12_PagePanel_Orientation(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PagePanel)instance;
            that.Orientation = (global::Windows.UI.Xaml.Controls.Orientation)Value;
        }
        private object get_13_PagePanel_FixedFirstItemSize(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PagePanel)instance;
            return that.FixedFirstItemSize;
        }
        private void set_13_PagePanel_FixedFirstItemSize(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PagePanel)instance;
            that.FixedFirstItemSize = (double)Value;
        }
        private object get_14_PagePanel_IsScrollAnimationEnabled(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PagePanel)instance;
            return that.IsScrollAnimationEnabled;
        }
        private void set_14_PagePanel_IsScrollAnimationEnabled(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PagePanel)instance;
            that.IsScrollAnimationEnabled = (bool)Value;
        }
        private object get_15_PagePanel_IsTapped(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PagePanel)instance;
            return that.IsTapped;
        }
        private void set_15_PagePanel_IsTapped(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PagePanel)instance;
            that.IsTapped = (bool)Value;
        }
        private object get_16_PagePanel_IsSnappingVertically(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PagePanel)instance;
            return that.IsSnappingVertically;
        }
        private void set_16_PagePanel_IsSnappingVertically(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PagePanel)instance;
            that.IsSnappingVertically = (bool)Value;
        }
        private object get_17_PagePanel_Position(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PagePanel)instance;
            return that.Position;
        }
        private void set_17_PagePanel_Position(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PagePanel)instance;
            that.Position = (double)Value;
        }
        private object get_18_PagePanel_TapPagingArea(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PagePanel)instance;
            return that.TapPagingArea;
        }
        private void set_18_PagePanel_TapPagingArea(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PagePanel)instance;
            that.TapPagingArea = (double)Value;
        }
        private object get_19_PagePanel_AreHorizontalSnapPointsRegular(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PagePanel)instance;
            return that.AreHorizontalSnapPointsRegular;
        }
        private object get_20_PagePanel_AreVerticalSnapPointsRegular(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PagePanel)instance;
            return that.AreVerticalSnapPointsRegular;
        }
        private object get_21_RichTextCoverPage_RichTextBlock(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.RichTextCoverPage)instance;
            return that.RichTextBlock;
        }
        private object get_22_RichTextPage_Orientation(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.RichTextPage)instance;
            return that.Orientation;
        }
        private object get_23_RichTextPage_PageNumber(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.RichTextPage)instance;
            return that.PageNumber;
        }
        private void set_23_RichTextPage_PageNumber(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.RichTextPage)instance;
            that.PageNumber = (int)Value;
        }
        private object get_24_RichTextPage_PagesRemaining(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.RichTextPage)instance;
            return that.PagesRemaining;
        }
        private void set_24_RichTextPage_PagesRemaining(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.RichTextPage)instance;
            that.PagesRemaining = (int)Value;
        }
        private object get_25_RichTextOverflowPage_Overflow(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.RichTextOverflowPage)instance;
            return that.Overflow;
        }
        private object get_26_RichTextPageList_CoverPageStyle(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.RichTextPageList)instance;
            return that.CoverPageStyle;
        }
        private void set_26_RichTextPageList_CoverPageStyle(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.RichTextPageList)instance;
            that.CoverPageStyle = (global::Windows.UI.Xaml.Style)Value;
        }
        private object get_27_RichTextPageList_FirstPageNumber(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.RichTextPageList)instance;
            return that.FirstPageNumber;
        }
        private void set_27_RichTextPageList_FirstPageNumber(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.RichTextPageList)instance;
            that.FirstPageNumber = (int)Value;
        }
        private object get_28_RichTextPageList_IsTapped(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.RichTextPageList)instance;
            return that.IsTapped;
        }
        private void set_28_RichTextPageList_IsTapped(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.RichTextPageList)instance;
            that.IsTapped = (bool)Value;
        }
        private object get_29_RichTextPageList_Orientation(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.RichTextPageList)instance;
            return that.Orientation;
        }
        private void set_29_RichTextPageList_Orientation(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.RichTextPageList)instance;
            that.Orientation = (global::Windows.UI.Xaml.Controls.Orientation)Value;
        }
        private object get_30_RichTextPageList_OverflowPageStyle(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.RichTextPageList)instance;
            return that.OverflowPageStyle;
        }
        private void set_30_RichTextPageList_OverflowPageStyle(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.RichTextPageList)instance;
            that.OverflowPageStyle = (global::Windows.UI.Xaml.Style)Value;
        }
        private object get_31_RichTextPageList_Position(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.RichTextPageList)instance;
            return that.Position;
        }
        private void set_31_RichTextPageList_Position(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.RichTextPageList)instance;
            that.Position = (double)Value;
        }
        private object get_32_RichTextPageList_TapPagingArea(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.RichTextPageList)instance;
            return that.TapPagingArea;
        }
        private void set_32_RichTextPageList_TapPagingArea(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.RichTextPageList)instance;
            that.TapPagingArea = (double)Value;
        }
        private object get_33_RichTextPageList_RootPanel(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.RichTextPageList)instance;
            return that.RootPanel;
        }
        private object get_34_RichTextPagePanel_CoverPageStyle(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.RichTextPagePanel)instance;
            return that.CoverPageStyle;
        }
        private void set_34_RichTextPagePanel_CoverPageStyle(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.RichTextPagePanel)instance;
            that.CoverPageStyle = (global::Windows.UI.Xaml.Style)Value;
        }
        private object get_35_RichTextPagePanel_OverflowPageStyle(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.RichTextPagePanel)instance;
            return that.OverflowPageStyle;
        }
        private void set_35_RichTextPagePanel_OverflowPageStyle(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.RichTextPagePanel)instance;
            that.OverflowPageStyle = (global::Windows.UI.Xaml.Style)Value;
        }
        private object get_36_RichTextPagePanel_FirstPageNumber(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.RichTextPagePanel)instance;
            return that.FirstPageNumber;
        }
        private void set_36_RichTextPagePanel_FirstPageNumber(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.RichTextPagePanel)instance;
            that.FirstPageNumber = (int)Value;
        }
        private object get_37_RichTextPagePanel_CoverPage(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.RichTextPagePanel)instance;
            return that.CoverPage;
        }
        private object get_38_RichTextPagePanel_IsFontInheritanceEnforced(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.RichTextPagePanel)instance;
            return that.IsFontInheritanceEnforced;
        }
        private void set_38_RichTextPagePanel_IsFontInheritanceEnforced(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.RichTextPagePanel)instance;
            that.IsFontInheritanceEnforced = (bool)Value;
        }
        private object get_39_RichTextPagePanel_IsOverflowingVertically(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.RichTextPagePanel)instance;
            return that.IsOverflowingVertically;
        }
        private void set_39_RichTextPagePanel_IsOverflowingVertically(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.RichTextPagePanel)instance;
            that.IsOverflowingVertically = (bool)Value;
        }
        private object get_40_RichTextPagePanel_VerticalBottomPadding(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.RichTextPagePanel)instance;
            return that.VerticalBottomPadding;
        }
        private void set_40_RichTextPagePanel_VerticalBottomPadding(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.RichTextPagePanel)instance;
            that.VerticalBottomPadding = (double)Value;
        }
        private object get_41_PullControl_IsPulled(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PullControl)instance;
            return that.IsPulled;
        }
        private object get_42_PullControl_PulledContent(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PullControl)instance;
            return that.PulledContent;
        }
        private void set_42_PullControl_PulledContent(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PullControl)instance;
            that.PulledContent = (object)Value;
        }
        private object get_43_PullControl_PulledContentTemplate(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PullControl)instance;
            return that.PulledContentTemplate;
        }
        private void set_43_PullControl_PulledContentTemplate(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PullControl)instance;
            that.PulledContentTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_44_PullControl_PulledContentTemplateSelector(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PullControl)instance;
            return that.PulledContentTemplateSelector;
        }
        private void set_44_PullControl_PulledContentTemplateSelector(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PullControl)instance;
            that.PulledContentTemplateSelector = (global::Windows.UI.Xaml.Controls.DataTemplateSelector)Value;
        }
        private object get_45_PullControl_PulledInterval(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PullControl)instance;
            return that.PulledInterval;
        }
        private void set_45_PullControl_PulledInterval(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PullControl)instance;
            that.PulledInterval = (global::System.TimeSpan)Value;
        }
        private object get_46_PullControl_PulledCommand(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PullControl)instance;
            return that.PulledCommand;
        }
        private void set_46_PullControl_PulledCommand(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PullControl)instance;
            that.PulledCommand = (global::System.Windows.Input.ICommand)Value;
        }
        private object get_47_PullControl_ReleasedCommand(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PullControl)instance;
            return that.ReleasedCommand;
        }
        private void set_47_PullControl_ReleasedCommand(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.PullControl)instance;
            that.ReleasedCommand = (global::System.Windows.Input.ICommand)Value;
        }
        private object get_48_SnapPanel_Orientation(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SnapPanel)instance;
            return that.Orientation;
        }
        private void set_48_SnapPanel_Orientation(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SnapPanel)instance;
            that.Orientation = (global::Windows.UI.Xaml.Controls.Orientation)Value;
        }
        private object get_49_SnapPanel_AreHorizontalSnapPointsRegular(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SnapPanel)instance;
            return that.AreHorizontalSnapPointsRegular;
        }
        private object get_50_SnapPanel_AreVerticalSnapPointsRegular(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SnapPanel)instance;
            return that.AreVerticalSnapPointsRegular;
        }
        private object get_51_SnapPanel_InitialSnapPoint(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SnapPanel)instance;
            return that.InitialSnapPoint;
        }
        private object get_52_SnapPanel_SnapPoints(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SnapPanel)instance;
            return that.SnapPoints;
        }
        private object get_53_SnapPanel_Anchor(object instance)
        {
            return global::velneNex.Umbrella.Views.Controls.SnapPanel.GetAnchor((global::Windows.UI.Xaml.DependencyObject)instance);
        }
        private void set_53_SnapPanel_Anchor(object instance, object Value)
        {
            global::velneNex.Umbrella.Views.Controls.SnapPanel.SetAnchor((global::Windows.UI.Xaml.DependencyObject)instance, (global::velneNex.Umbrella.Views.Controls.SnapAnchor)Value);
        }
        private object get_54_SnapPanel_RelativeSize(object instance)
        {
            return global::velneNex.Umbrella.Views.Controls.SnapPanel.GetRelativeSize((global::Windows.UI.Xaml.DependencyObject)instance);
        }
        private void set_54_SnapPanel_RelativeSize(object instance, object Value)
        {
            global::velneNex.Umbrella.Views.Controls.SnapPanel.SetRelativeSize((global::Windows.UI.Xaml.DependencyObject)instance, (global::Windows.UI.Xaml.GridLength)Value);
        }
        private object get_55_SnapPanel_IsInitiallySnapped(object instance)
        {
            return global::velneNex.Umbrella.Views.Controls.SnapPanel.GetIsInitiallySnapped((global::Windows.UI.Xaml.DependencyObject)instance);
        }
        private void set_55_SnapPanel_IsInitiallySnapped(object instance, object Value)
        {
            global::velneNex.Umbrella.Views.Controls.SnapPanel.SetIsInitiallySnapped((global::Windows.UI.Xaml.DependencyObject)instance, (bool)Value);
        }
        private object get_56_FromDoubleToDoubleConverter_StartSource(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Converters.FromDoubleToDoubleConverter)instance;
            return that.StartSource;
        }
        private void set_56_FromDoubleToDoubleConverter_StartSource(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Converters.FromDoubleToDoubleConverter)instance;
            that.StartSource = (double)Value;
        }
        private object get_57_FromDoubleToDoubleConverter_EndSource(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Converters.FromDoubleToDoubleConverter)instance;
            return that.EndSource;
        }
        private void set_57_FromDoubleToDoubleConverter_EndSource(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Converters.FromDoubleToDoubleConverter)instance;
            that.EndSource = (double)Value;
        }
        private object get_58_FromDoubleToDoubleConverter_UnderflowTarget(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Converters.FromDoubleToDoubleConverter)instance;
            return that.UnderflowTarget;
        }
        private void set_58_FromDoubleToDoubleConverter_UnderflowTarget(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Converters.FromDoubleToDoubleConverter)instance;
            that.UnderflowTarget = (double)Value;
        }
        private object get_59_FromDoubleToDoubleConverter_OverflowTarget(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Converters.FromDoubleToDoubleConverter)instance;
            return that.OverflowTarget;
        }
        private void set_59_FromDoubleToDoubleConverter_OverflowTarget(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Converters.FromDoubleToDoubleConverter)instance;
            that.OverflowTarget = (double)Value;
        }
        private object get_60_FromDoubleToDoubleConverter_StartTarget(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Converters.FromDoubleToDoubleConverter)instance;
            return that.StartTarget;
        }
        private void set_60_FromDoubleToDoubleConverter_StartTarget(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Converters.FromDoubleToDoubleConverter)instance;
            that.StartTarget = (double)Value;
        }
        private object get_61_FromDoubleToDoubleConverter_EndTarget(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Converters.FromDoubleToDoubleConverter)instance;
            return that.EndTarget;
        }
        private void set_61_FromDoubleToDoubleConverter_EndTarget(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Converters.FromDoubleToDoubleConverter)instance;
            that.EndTarget = (double)Value;
        }
        private object get_62_SwipableControl_Orientation(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            return that.Orientation;
        }
        private void set_62_SwipableControl_Orientation(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            that.Orientation = (global::Windows.UI.Xaml.Controls.Orientation)Value;
        }
        private object get_63_SwipableControl_AnimationValue(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            return that.AnimationValue;
        }
        private object get_64_SwipableControl_FarBottomContent(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            return that.FarBottomContent;
        }
        private void set_64_SwipableControl_FarBottomContent(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            that.FarBottomContent = (object)Value;
        }
        private object get_65_SwipableControl_FarBottomTemplate(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            return that.FarBottomTemplate;
        }
        private void set_65_SwipableControl_FarBottomTemplate(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            that.FarBottomTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_66_SwipableControl_FarBottomTemplateSelector(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            return that.FarBottomTemplateSelector;
        }
        private void set_66_SwipableControl_FarBottomTemplateSelector(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            that.FarBottomTemplateSelector = (global::Windows.UI.Xaml.Controls.DataTemplateSelector)Value;
        }
        private object get_67_SwipableControl_NearBottomContent(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            return that.NearBottomContent;
        }
        private void set_67_SwipableControl_NearBottomContent(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            that.NearBottomContent = (object)Value;
        }
        private object get_68_SwipableControl_NearBottomTemplate(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            return that.NearBottomTemplate;
        }
        private void set_68_SwipableControl_NearBottomTemplate(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            that.NearBottomTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_69_SwipableControl_NearBottomTemplateSelector(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            return that.NearBottomTemplateSelector;
        }
        private void set_69_SwipableControl_NearBottomTemplateSelector(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            that.NearBottomTemplateSelector = (global::Windows.UI.Xaml.Controls.DataTemplateSelector)Value;
        }
        private object get_70_SwipableControl_FarShortContent(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            return that.FarShortContent;
        }
        private void set_70_SwipableControl_FarShortContent(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            that.FarShortContent = (object)Value;
        }
        private object get_71_SwipableControl_FarShortTemplate(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            return that.FarShortTemplate;
        }
        private void set_71_SwipableControl_FarShortTemplate(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            that.FarShortTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_72_SwipableControl_FarShortTemplateSelector(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            return that.FarShortTemplateSelector;
        }
        private void set_72_SwipableControl_FarShortTemplateSelector(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            that.FarShortTemplateSelector = (global::Windows.UI.Xaml.Controls.DataTemplateSelector)Value;
        }
        private object get_73_SwipableControl_FarLongContent(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            return that.FarLongContent;
        }
        private void set_73_SwipableControl_FarLongContent(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            that.FarLongContent = (object)Value;
        }
        private object get_74_SwipableControl_FarLongTemplate(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            return that.FarLongTemplate;
        }
        private void set_74_SwipableControl_FarLongTemplate(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            that.FarLongTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_75_SwipableControl_FarLongTemplateSelector(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            return that.FarLongTemplateSelector;
        }
        private void set_75_SwipableControl_FarLongTemplateSelector(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            that.FarLongTemplateSelector = (global::Windows.UI.Xaml.Controls.DataTemplateSelector)Value;
        }
        private object get_76_SwipableControl_FarShortSnapPoint(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            return that.FarShortSnapPoint;
        }
        private void set_76_SwipableControl_FarShortSnapPoint(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            that.FarShortSnapPoint = (global::velneNex.Umbrella.Views.Controls.SnapPoint)Value;
        }
        private object get_77_SwipableControl_FarExtraSnapPoint(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            return that.FarExtraSnapPoint;
        }
        private void set_77_SwipableControl_FarExtraSnapPoint(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            that.FarExtraSnapPoint = (global::velneNex.Umbrella.Views.Controls.SnapPoint)Value;
        }
        private object get_78_SwipableControl_FarShortSwipedCommand(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            return that.FarShortSwipedCommand;
        }
        private void set_78_SwipableControl_FarShortSwipedCommand(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            that.FarShortSwipedCommand = (global::System.Windows.Input.ICommand)Value;
        }
        private object get_79_SwipableControl_FarLongSwipedCommand(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            return that.FarLongSwipedCommand;
        }
        private void set_79_SwipableControl_FarLongSwipedCommand(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            that.FarLongSwipedCommand = (global::System.Windows.Input.ICommand)Value;
        }
        private object get_80_SwipableControl_NearShortContent(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            return that.NearShortContent;
        }
        private void set_80_SwipableControl_NearShortContent(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            that.NearShortContent = (object)Value;
        }
        private object get_81_SwipableControl_NearShortTemplate(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            return that.NearShortTemplate;
        }
        private void set_81_SwipableControl_NearShortTemplate(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            that.NearShortTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_82_SwipableControl_NearShortTemplateSelector(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            return that.NearShortTemplateSelector;
        }
        private void set_82_SwipableControl_NearShortTemplateSelector(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            that.NearShortTemplateSelector = (global::Windows.UI.Xaml.Controls.DataTemplateSelector)Value;
        }
        private object get_83_SwipableControl_NearLongContent(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            return that.NearLongContent;
        }
        private void set_83_SwipableControl_NearLongContent(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            that.NearLongContent = (object)Value;
        }
        private object get_84_SwipableControl_NearLongTemplate(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            return that.NearLongTemplate;
        }
        private void set_84_SwipableControl_NearLongTemplate(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            that.NearLongTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_85_SwipableControl_NearLongTemplateSelector(object instance)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            return that.NearLongTemplateSelector;
        }
        private void set_85_SwipableControl_NearLongTemplateSelector(object instance, object Value)
        {
            var that = (global::velneNex.Umbrella.Views.Controls.SwipableControl)instance;
            that.NearLongTemplateSelector = (global::Windows.UI.Xaml.Controls.DataTemplateSelector)Value;
        }
    }
}

#pragma warning restore 1591

using System;
using System.Collections.Generic;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Navigation;
using Windows.UI.Xaml.Markup;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Interop;
using Windows.UI.Text;
using Windows.UI.Core;
using Windows.Globalization;
using Windows.Foundation;
using Windows.UI.Xaml.Media.Media3D;

namespace velneNex.Umbrella.Views.Umbrella_Views_WPA81_XamlTypeInfo
{
    internal partial class XamlTypeInfoProvider {
        private Windows.UI.Xaml.Markup.IXamlMember CreateXamlMember(string longMemberName) {
            XamlMember xamlMember = null;
            switch (longMemberName) {
                case "velneNex.Umbrella.Views.Controls.PageList.Items":
                xamlMember = new XamlMember(this,  "Items",  "System.Collections.ObjectModel.ObservableCollection`1<Object>");
                    var xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PageList" );
                    xamlMember.Getter = get_0_PageList_Items;
                    xamlMember.SetIsReadOnly();
                    break;

                case "velneNex.Umbrella.Views.Controls.PageList.ItemTemplate":
                xamlMember = new XamlMember(this,  "ItemTemplate",  "Windows.UI.Xaml.DataTemplate");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PageList" );
                    xamlMember.Getter = get_1_PageList_ItemTemplate;
                    xamlMember.Setter = set_1_PageList_ItemTemplate;
                    break;

                case "velneNex.Umbrella.Views.Controls.PageList.FixedFirstItemSize":
                xamlMember = new XamlMember(this,  "FixedFirstItemSize",  "Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PageList" );
                    xamlMember.Getter = get_2_PageList_FixedFirstItemSize;
                    xamlMember.Setter = set_2_PageList_FixedFirstItemSize;
                    break;

                case "velneNex.Umbrella.Views.Controls.PageList.ItemContainerStyle":
                xamlMember = new XamlMember(this,  "ItemContainerStyle",  "Windows.UI.Xaml.Style");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PageList" );
                    xamlMember.Getter = get_3_PageList_ItemContainerStyle;
                    xamlMember.Setter = set_3_PageList_ItemContainerStyle;
                    break;

                case "velneNex.Umbrella.Views.Controls.PageList.ItemsSource":
                xamlMember = new XamlMember(this,  "ItemsSource",  "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PageList" );
                    xamlMember.Getter = get_4_PageList_ItemsSource;
                    xamlMember.Setter = set_4_PageList_ItemsSource;
                    break;

                case "velneNex.Umbrella.Views.Controls.PageList.ItemTemplateSelector":
                xamlMember = new XamlMember(this,  "ItemTemplateSelector",  "Windows.UI.Xaml.Controls.DataTemplateSelector");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PageList" );
                    xamlMember.Getter = get_5_PageList_ItemTemplateSelector;
                    xamlMember.Setter = set_5_PageList_ItemTemplateSelector;
                    break;

                case "velneNex.Umbrella.Views.Controls.PageList.Orientation":
                xamlMember = new XamlMember(this,  "Orientation",  "Windows.UI.Xaml.Controls.Orientation");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PageList" );
                    xamlMember.Getter = get_6_PageList_Orientation;
                    xamlMember.Setter = set_6_PageList_Orientation;
                    break;

                case "velneNex.Umbrella.Views.Controls.PageList.SelectedIndex":
                xamlMember = new XamlMember(this,  "SelectedIndex",  "Int32");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PageList" );
                    xamlMember.Getter = get_7_PageList_SelectedIndex;
                    xamlMember.Setter = set_7_PageList_SelectedIndex;
                    break;

                case "velneNex.Umbrella.Views.Controls.PageList.SelectedItem":
                xamlMember = new XamlMember(this,  "SelectedItem",  "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PageList" );
                    xamlMember.Getter = get_8_PageList_SelectedItem;
                    xamlMember.Setter = set_8_PageList_SelectedItem;
                    break;

                case "velneNex.Umbrella.Views.Controls.PageList.CreateBeforeCount":
                xamlMember = new XamlMember(this,  "CreateBeforeCount",  "Int32");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PageList" );
                    xamlMember.Getter = get_9_PageList_CreateBeforeCount;
                    xamlMember.Setter = set_9_PageList_CreateBeforeCount;
                    break;

                case "velneNex.Umbrella.Views.Controls.PageList.CreateAfterCount":
                xamlMember = new XamlMember(this,  "CreateAfterCount",  "Int32");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PageList" );
                    xamlMember.Getter = get_10_PageList_CreateAfterCount;
                    xamlMember.Setter = set_10_PageList_CreateAfterCount;
                    break;

                case "velneNex.Umbrella.Views.Controls.PageList.IsRecyclingEnabled":
                xamlMember = new XamlMember(this,  "IsRecyclingEnabled",  "Boolean");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PageList" );
                    xamlMember.Getter = get_11_PageList_IsRecyclingEnabled;
                    xamlMember.Setter = set_11_PageList_IsRecyclingEnabled;
                    break;

                case "velneNex.Umbrella.Views.Controls.PagePanel.Orientation":
                xamlMember = new XamlMember(this,  "Orientation",  "Windows.UI.Xaml.Controls.Orientation");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PagePanel" );
                    xamlMember.Getter = get_12_PagePanel_Orientation;
                    xamlMember.Setter = set_12_PagePanel_Orientation;
                    break;

                case "velneNex.Umbrella.Views.Controls.PagePanel.FixedFirstItemSize":
                xamlMember = new XamlMember(this,  "FixedFirstItemSize",  "Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PagePanel" );
                    xamlMember.Getter = get_13_PagePanel_FixedFirstItemSize;
                    xamlMember.Setter = set_13_PagePanel_FixedFirstItemSize;
                    break;

                case "velneNex.Umbrella.Views.Controls.PagePanel.IsScrollAnimationEnabled":
                xamlMember = new XamlMember(this,  "IsScrollAnimationEnabled",  "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PagePanel" );
                    xamlMember.Getter = get_14_PagePanel_IsScrollAnimationEnabled;
                    xamlMember.Setter = set_14_PagePanel_IsScrollAnimationEnabled;
                    break;

                case "velneNex.Umbrella.Views.Controls.PagePanel.IsTapped":
                xamlMember = new XamlMember(this,  "IsTapped",  "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PagePanel" );
                    xamlMember.Getter = get_15_PagePanel_IsTapped;
                    xamlMember.Setter = set_15_PagePanel_IsTapped;
                    break;

                case "velneNex.Umbrella.Views.Controls.PagePanel.IsSnappingVertically":
                xamlMember = new XamlMember(this,  "IsSnappingVertically",  "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PagePanel" );
                    xamlMember.Getter = get_16_PagePanel_IsSnappingVertically;
                    xamlMember.Setter = set_16_PagePanel_IsSnappingVertically;
                    break;

                case "velneNex.Umbrella.Views.Controls.PagePanel.Position":
                xamlMember = new XamlMember(this,  "Position",  "Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PagePanel" );
                    xamlMember.Getter = get_17_PagePanel_Position;
                    xamlMember.Setter = set_17_PagePanel_Position;
                    break;

                case "velneNex.Umbrella.Views.Controls.PagePanel.TapPagingArea":
                xamlMember = new XamlMember(this,  "TapPagingArea",  "Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PagePanel" );
                    xamlMember.Getter = get_18_PagePanel_TapPagingArea;
                    xamlMember.Setter = set_18_PagePanel_TapPagingArea;
                    break;

                case "velneNex.Umbrella.Views.Controls.PagePanel.AreHorizontalSnapPointsRegular":
                xamlMember = new XamlMember(this,  "AreHorizontalSnapPointsRegular",  "Boolean");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PagePanel" );
                    xamlMember.Getter = get_19_PagePanel_AreHorizontalSnapPointsRegular;
                    xamlMember.SetIsReadOnly();
                    break;

                case "velneNex.Umbrella.Views.Controls.PagePanel.AreVerticalSnapPointsRegular":
                xamlMember = new XamlMember(this,  "AreVerticalSnapPointsRegular",  "Boolean");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PagePanel" );
                    xamlMember.Getter = get_20_PagePanel_AreVerticalSnapPointsRegular;
                    xamlMember.SetIsReadOnly();
                    break;

                case "velneNex.Umbrella.Views.Controls.RichTextCoverPage.RichTextBlock":
                xamlMember = new XamlMember(this,  "RichTextBlock",  "Windows.UI.Xaml.Controls.RichTextBlock");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.RichTextCoverPage" );
                    xamlMember.Getter = get_21_RichTextCoverPage_RichTextBlock;
                    xamlMember.SetIsReadOnly();
                    break;

                case "velneNex.Umbrella.Views.Controls.RichTextPage.Orientation":
                xamlMember = new XamlMember(this,  "Orientation",  "Windows.UI.Xaml.Controls.Orientation");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.RichTextPage" );
                    xamlMember.Getter = get_22_RichTextPage_Orientation;
                    xamlMember.SetIsReadOnly();
                    break;

                case "velneNex.Umbrella.Views.Controls.RichTextPage.PageNumber":
                xamlMember = new XamlMember(this,  "PageNumber",  "Int32");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.RichTextPage" );
                    xamlMember.Getter = get_23_RichTextPage_PageNumber;
                    xamlMember.Setter = set_23_RichTextPage_PageNumber;
                    break;

                case "velneNex.Umbrella.Views.Controls.RichTextPage.PagesRemaining":
                xamlMember = new XamlMember(this,  "PagesRemaining",  "Int32");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.RichTextPage" );
                    xamlMember.Getter = get_24_RichTextPage_PagesRemaining;
                    xamlMember.Setter = set_24_RichTextPage_PagesRemaining;
                    break;

                case "velneNex.Umbrella.Views.Controls.RichTextOverflowPage.Overflow":
                xamlMember = new XamlMember(this,  "Overflow",  "Windows.UI.Xaml.Controls.RichTextBlockOverflow");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.RichTextOverflowPage" );
                    xamlMember.Getter = get_25_RichTextOverflowPage_Overflow;
                    xamlMember.SetIsReadOnly();
                    break;

                case "velneNex.Umbrella.Views.Controls.RichTextPageList.CoverPageStyle":
                xamlMember = new XamlMember(this,  "CoverPageStyle",  "Windows.UI.Xaml.Style");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.RichTextPageList" );
                    xamlMember.Getter = get_26_RichTextPageList_CoverPageStyle;
                    xamlMember.Setter = set_26_RichTextPageList_CoverPageStyle;
                    break;

                case "velneNex.Umbrella.Views.Controls.RichTextPageList.FirstPageNumber":
                xamlMember = new XamlMember(this,  "FirstPageNumber",  "Int32");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.RichTextPageList" );
                    xamlMember.Getter = get_27_RichTextPageList_FirstPageNumber;
                    xamlMember.Setter = set_27_RichTextPageList_FirstPageNumber;
                    break;

                case "velneNex.Umbrella.Views.Controls.RichTextPageList.IsTapped":
                xamlMember = new XamlMember(this,  "IsTapped",  "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.RichTextPageList" );
                    xamlMember.Getter = get_28_RichTextPageList_IsTapped;
                    xamlMember.Setter = set_28_RichTextPageList_IsTapped;
                    break;

                case "velneNex.Umbrella.Views.Controls.RichTextPageList.Orientation":
                xamlMember = new XamlMember(this,  "Orientation",  "Windows.UI.Xaml.Controls.Orientation");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.RichTextPageList" );
                    xamlMember.Getter = get_29_RichTextPageList_Orientation;
                    xamlMember.Setter = set_29_RichTextPageList_Orientation;
                    break;

                case "velneNex.Umbrella.Views.Controls.RichTextPageList.OverflowPageStyle":
                xamlMember = new XamlMember(this,  "OverflowPageStyle",  "Windows.UI.Xaml.Style");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.RichTextPageList" );
                    xamlMember.Getter = get_30_RichTextPageList_OverflowPageStyle;
                    xamlMember.Setter = set_30_RichTextPageList_OverflowPageStyle;
                    break;

                case "velneNex.Umbrella.Views.Controls.RichTextPageList.Position":
                xamlMember = new XamlMember(this,  "Position",  "Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.RichTextPageList" );
                    xamlMember.Getter = get_31_RichTextPageList_Position;
                    xamlMember.Setter = set_31_RichTextPageList_Position;
                    break;

                case "velneNex.Umbrella.Views.Controls.RichTextPageList.TapPagingArea":
                xamlMember = new XamlMember(this,  "TapPagingArea",  "Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.RichTextPageList" );
                    xamlMember.Getter = get_32_RichTextPageList_TapPagingArea;
                    xamlMember.Setter = set_32_RichTextPageList_TapPagingArea;
                    break;

                case "velneNex.Umbrella.Views.Controls.RichTextPageList.RootPanel":
                xamlMember = new XamlMember(this,  "RootPanel",  "velneNex.Umbrella.Views.Controls.RichTextPagePanel");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.RichTextPageList" );
                    xamlMember.Getter = get_33_RichTextPageList_RootPanel;
                    xamlMember.SetIsReadOnly();
                    break;

                case "velneNex.Umbrella.Views.Controls.RichTextPagePanel.CoverPageStyle":
                xamlMember = new XamlMember(this,  "CoverPageStyle",  "Windows.UI.Xaml.Style");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.RichTextPagePanel" );
                    xamlMember.Getter = get_34_RichTextPagePanel_CoverPageStyle;
                    xamlMember.Setter = set_34_RichTextPagePanel_CoverPageStyle;
                    break;

                case "velneNex.Umbrella.Views.Controls.RichTextPagePanel.OverflowPageStyle":
                xamlMember = new XamlMember(this,  "OverflowPageStyle",  "Windows.UI.Xaml.Style");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.RichTextPagePanel" );
                    xamlMember.Getter = get_35_RichTextPagePanel_OverflowPageStyle;
                    xamlMember.Setter = set_35_RichTextPagePanel_OverflowPageStyle;
                    break;

                case "velneNex.Umbrella.Views.Controls.RichTextPagePanel.FirstPageNumber":
                xamlMember = new XamlMember(this,  "FirstPageNumber",  "Int32");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.RichTextPagePanel" );
                    xamlMember.Getter = get_36_RichTextPagePanel_FirstPageNumber;
                    xamlMember.Setter = set_36_RichTextPagePanel_FirstPageNumber;
                    break;

                case "velneNex.Umbrella.Views.Controls.RichTextPagePanel.CoverPage":
                xamlMember = new XamlMember(this,  "CoverPage",  "velneNex.Umbrella.Views.Controls.RichTextCoverPage");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.RichTextPagePanel" );
                    xamlMember.Getter = get_37_RichTextPagePanel_CoverPage;
                    xamlMember.SetIsReadOnly();
                    break;

                case "velneNex.Umbrella.Views.Controls.RichTextPagePanel.IsFontInheritanceEnforced":
                xamlMember = new XamlMember(this,  "IsFontInheritanceEnforced",  "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.RichTextPagePanel" );
                    xamlMember.Getter = get_38_RichTextPagePanel_IsFontInheritanceEnforced;
                    xamlMember.Setter = set_38_RichTextPagePanel_IsFontInheritanceEnforced;
                    break;

                case "velneNex.Umbrella.Views.Controls.RichTextPagePanel.IsOverflowingVertically":
                xamlMember = new XamlMember(this,  "IsOverflowingVertically",  "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.RichTextPagePanel" );
                    xamlMember.Getter = get_39_RichTextPagePanel_IsOverflowingVertically;
                    xamlMember.Setter = set_39_RichTextPagePanel_IsOverflowingVertically;
                    break;

                case "velneNex.Umbrella.Views.Controls.RichTextPagePanel.VerticalBottomPadding":
                xamlMember = new XamlMember(this,  "VerticalBottomPadding",  "Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.RichTextPagePanel" );
                    xamlMember.Getter = get_40_RichTextPagePanel_VerticalBottomPadding;
                    xamlMember.Setter = set_40_RichTextPagePanel_VerticalBottomPadding;
                    break;

                case "velneNex.Umbrella.Views.Controls.PullControl.IsPulled":
                xamlMember = new XamlMember(this,  "IsPulled",  "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PullControl" );
                    xamlMember.Getter = get_41_PullControl_IsPulled;
                    xamlMember.SetIsReadOnly();
                    break;

                case "velneNex.Umbrella.Views.Controls.PullControl.PulledContent":
                xamlMember = new XamlMember(this,  "PulledContent",  "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PullControl" );
                    xamlMember.Getter = get_42_PullControl_PulledContent;
                    xamlMember.Setter = set_42_PullControl_PulledContent;
                    break;

                case "velneNex.Umbrella.Views.Controls.PullControl.PulledContentTemplate":
                xamlMember = new XamlMember(this,  "PulledContentTemplate",  "Windows.UI.Xaml.DataTemplate");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PullControl" );
                    xamlMember.Getter = get_43_PullControl_PulledContentTemplate;
                    xamlMember.Setter = set_43_PullControl_PulledContentTemplate;
                    break;

                case "velneNex.Umbrella.Views.Controls.PullControl.PulledContentTemplateSelector":
                xamlMember = new XamlMember(this,  "PulledContentTemplateSelector",  "Windows.UI.Xaml.Controls.DataTemplateSelector");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PullControl" );
                    xamlMember.Getter = get_44_PullControl_PulledContentTemplateSelector;
                    xamlMember.Setter = set_44_PullControl_PulledContentTemplateSelector;
                    break;

                case "velneNex.Umbrella.Views.Controls.PullControl.PulledInterval":
                xamlMember = new XamlMember(this,  "PulledInterval",  "TimeSpan");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PullControl" );
                    xamlMember.Getter = get_45_PullControl_PulledInterval;
                    xamlMember.Setter = set_45_PullControl_PulledInterval;
                    break;

                case "velneNex.Umbrella.Views.Controls.PullControl.PulledCommand":
                xamlMember = new XamlMember(this,  "PulledCommand",  "System.Windows.Input.ICommand");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PullControl" );
                    xamlMember.Getter = get_46_PullControl_PulledCommand;
                    xamlMember.Setter = set_46_PullControl_PulledCommand;
                    break;

                case "velneNex.Umbrella.Views.Controls.PullControl.ReleasedCommand":
                xamlMember = new XamlMember(this,  "ReleasedCommand",  "System.Windows.Input.ICommand");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PullControl" );
                    xamlMember.Getter = get_47_PullControl_ReleasedCommand;
                    xamlMember.Setter = set_47_PullControl_ReleasedCommand;
                    break;

                case "velneNex.Umbrella.Views.Controls.SnapPanel.Orientation":
                xamlMember = new XamlMember(this,  "Orientation",  "Windows.UI.Xaml.Controls.Orientation");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.SnapPanel" );
                    xamlMember.Getter = get_48_SnapPanel_Orientation;
                    xamlMember.Setter = set_48_SnapPanel_Orientation;
                    break;

                case "velneNex.Umbrella.Views.Controls.SnapPanel.AreHorizontalSnapPointsRegular":
                xamlMember = new XamlMember(this,  "AreHorizontalSnapPointsRegular",  "Boolean");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.SnapPanel" );
                    xamlMember.Getter = get_49_SnapPanel_AreHorizontalSnapPointsRegular;
                    xamlMember.SetIsReadOnly();
                    break;

                case "velneNex.Umbrella.Views.Controls.SnapPanel.AreVerticalSnapPointsRegular":
                xamlMember = new XamlMember(this,  "AreVerticalSnapPointsRegular",  "Boolean");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.SnapPanel" );
                    xamlMember.Getter = get_50_SnapPanel_AreVerticalSnapPointsRegular;
                    xamlMember.SetIsReadOnly();
                    break;

                case "velneNex.Umbrella.Views.Controls.SnapPanel.InitialSnapPoint":
                xamlMember = new XamlMember(this,  "InitialSnapPoint",  "Single");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.SnapPanel" );
                    xamlMember.Getter = get_51_SnapPanel_InitialSnapPoint;
                    xamlMember.SetIsReadOnly();
                    break;

                case "velneNex.Umbrella.Views.Controls.SnapPanel.SnapPoints":
                xamlMember = new XamlMember(this,  "SnapPoints",  "System.Collections.Generic.List`1<Single>");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.SnapPanel" );
                    xamlMember.Getter = get_52_SnapPanel_SnapPoints;
                    xamlMember.SetIsReadOnly();
                    break;

                case "velneNex.Umbrella.Views.Controls.SnapPanel.Anchor":
                xamlMember = new XamlMember(this,  "Anchor",  "velneNex.Umbrella.Views.Controls.SnapAnchor");
                    xamlMember.SetTargetTypeName( "Windows.UI.Xaml.DependencyObject");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.SetIsAttachable();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.SnapPanel" );
                    xamlMember.Getter = get_53_SnapPanel_Anchor;
                    xamlMember.Setter = set_53_SnapPanel_Anchor;
                    break;

                case "velneNex.Umbrella.Views.Controls.SnapPanel.RelativeSize":
                xamlMember = new XamlMember(this,  "RelativeSize",  "Windows.UI.Xaml.GridLength");
                    xamlMember.SetTargetTypeName( "Windows.UI.Xaml.DependencyObject");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.SetIsAttachable();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.SnapPanel" );
                    xamlMember.Getter = get_54_SnapPanel_RelativeSize;
                    xamlMember.Setter = set_54_SnapPanel_RelativeSize;
                    break;

                case "velneNex.Umbrella.Views.Controls.SnapPanel.IsInitiallySnapped":
                xamlMember = new XamlMember(this,  "IsInitiallySnapped",  "Boolean");
                    xamlMember.SetTargetTypeName( "Windows.UI.Xaml.DependencyObject");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.SetIsAttachable();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.SnapPanel" );
                    xamlMember.Getter = get_55_SnapPanel_IsInitiallySnapped;
                    xamlMember.Setter = set_55_SnapPanel_IsInitiallySnapped;
                    break;

                case "velneNex.Umbrella.Views.Converters.FromDoubleToDoubleConverter.StartSource":
                xamlMember = new XamlMember(this,  "StartSource",  "Double");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Converters.FromDoubleToDoubleConverter" );
                    xamlMember.Getter = get_56_FromDoubleToDoubleConverter_StartSource;
                    xamlMember.Setter = set_56_FromDoubleToDoubleConverter_StartSource;
                    break;

                case "velneNex.Umbrella.Views.Converters.FromDoubleToDoubleConverter.EndSource":
                xamlMember = new XamlMember(this,  "EndSource",  "Double");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Converters.FromDoubleToDoubleConverter" );
                    xamlMember.Getter = get_57_FromDoubleToDoubleConverter_EndSource;
                    xamlMember.Setter = set_57_FromDoubleToDoubleConverter_EndSource;
                    break;

                case "velneNex.Umbrella.Views.Converters.FromDoubleToDoubleConverter.UnderflowTarget":
                xamlMember = new XamlMember(this,  "UnderflowTarget",  "Double");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Converters.FromDoubleToDoubleConverter" );
                    xamlMember.Getter = get_58_FromDoubleToDoubleConverter_UnderflowTarget;
                    xamlMember.Setter = set_58_FromDoubleToDoubleConverter_UnderflowTarget;
                    break;

                case "velneNex.Umbrella.Views.Converters.FromDoubleToDoubleConverter.OverflowTarget":
                xamlMember = new XamlMember(this,  "OverflowTarget",  "Double");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Converters.FromDoubleToDoubleConverter" );
                    xamlMember.Getter = get_59_FromDoubleToDoubleConverter_OverflowTarget;
                    xamlMember.Setter = set_59_FromDoubleToDoubleConverter_OverflowTarget;
                    break;

                case "velneNex.Umbrella.Views.Converters.FromDoubleToDoubleConverter.StartTarget":
                xamlMember = new XamlMember(this,  "StartTarget",  "Double");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Converters.FromDoubleToDoubleConverter" );
                    xamlMember.Getter = get_60_FromDoubleToDoubleConverter_StartTarget;
                    xamlMember.Setter = set_60_FromDoubleToDoubleConverter_StartTarget;
                    break;

                case "velneNex.Umbrella.Views.Converters.FromDoubleToDoubleConverter.EndTarget":
                xamlMember = new XamlMember(this,  "EndTarget",  "Double");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Converters.FromDoubleToDoubleConverter" );
                    xamlMember.Getter = get_61_FromDoubleToDoubleConverter_EndTarget;
                    xamlMember.Setter = set_61_FromDoubleToDoubleConverter_EndTarget;
                    break;

                case "velneNex.Umbrella.Views.Controls.SwipableControl.Orientation":
                xamlMember = new XamlMember(this,  "Orientation",  "Windows.UI.Xaml.Controls.Orientation");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.SwipableControl" );
                    xamlMember.Getter = get_62_SwipableControl_Orientation;
                    xamlMember.Setter = set_62_SwipableControl_Orientation;
                    break;

                case "velneNex.Umbrella.Views.Controls.SwipableControl.AnimationValue":
                xamlMember = new XamlMember(this,  "AnimationValue",  "Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.SwipableControl" );
                    xamlMember.Getter = get_63_SwipableControl_AnimationValue;
                    xamlMember.SetIsReadOnly();
                    break;

                case "velneNex.Umbrella.Views.Controls.SwipableControl.FarBottomContent":
                xamlMember = new XamlMember(this,  "FarBottomContent",  "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.SwipableControl" );
                    xamlMember.Getter = get_64_SwipableControl_FarBottomContent;
                    xamlMember.Setter = set_64_SwipableControl_FarBottomContent;
                    break;

                case "velneNex.Umbrella.Views.Controls.SwipableControl.FarBottomTemplate":
                xamlMember = new XamlMember(this,  "FarBottomTemplate",  "Windows.UI.Xaml.DataTemplate");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.SwipableControl" );
                    xamlMember.Getter = get_65_SwipableControl_FarBottomTemplate;
                    xamlMember.Setter = set_65_SwipableControl_FarBottomTemplate;
                    break;

                case "velneNex.Umbrella.Views.Controls.SwipableControl.FarBottomTemplateSelector":
                xamlMember = new XamlMember(this,  "FarBottomTemplateSelector",  "Windows.UI.Xaml.Controls.DataTemplateSelector");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.SwipableControl" );
                    xamlMember.Getter = get_66_SwipableControl_FarBottomTemplateSelector;
                    xamlMember.Setter = set_66_SwipableControl_FarBottomTemplateSelector;
                    break;

                case "velneNex.Umbrella.Views.Controls.SwipableControl.NearBottomContent":
                xamlMember = new XamlMember(this,  "NearBottomContent",  "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.SwipableControl" );
                    xamlMember.Getter = get_67_SwipableControl_NearBottomContent;
                    xamlMember.Setter = set_67_SwipableControl_NearBottomContent;
                    break;

                case "velneNex.Umbrella.Views.Controls.SwipableControl.NearBottomTemplate":
                xamlMember = new XamlMember(this,  "NearBottomTemplate",  "Windows.UI.Xaml.DataTemplate");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.SwipableControl" );
                    xamlMember.Getter = get_68_SwipableControl_NearBottomTemplate;
                    xamlMember.Setter = set_68_SwipableControl_NearBottomTemplate;
                    break;

                case "velneNex.Umbrella.Views.Controls.SwipableControl.NearBottomTemplateSelector":
                xamlMember = new XamlMember(this,  "NearBottomTemplateSelector",  "Windows.UI.Xaml.Controls.DataTemplateSelector");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.SwipableControl" );
                    xamlMember.Getter = get_69_SwipableControl_NearBottomTemplateSelector;
                    xamlMember.Setter = set_69_SwipableControl_NearBottomTemplateSelector;
                    break;

                case "velneNex.Umbrella.Views.Controls.SwipableControl.FarShortContent":
                xamlMember = new XamlMember(this,  "FarShortContent",  "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.SwipableControl" );
                    xamlMember.Getter = get_70_SwipableControl_FarShortContent;
                    xamlMember.Setter = set_70_SwipableControl_FarShortContent;
                    break;

                case "velneNex.Umbrella.Views.Controls.SwipableControl.FarShortTemplate":
                xamlMember = new XamlMember(this,  "FarShortTemplate",  "Windows.UI.Xaml.DataTemplate");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.SwipableControl" );
                    xamlMember.Getter = get_71_SwipableControl_FarShortTemplate;
                    xamlMember.Setter = set_71_SwipableControl_FarShortTemplate;
                    break;

                case "velneNex.Umbrella.Views.Controls.SwipableControl.FarShortTemplateSelector":
                xamlMember = new XamlMember(this,  "FarShortTemplateSelector",  "Windows.UI.Xaml.Controls.DataTemplateSelector");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.SwipableControl" );
                    xamlMember.Getter = get_72_SwipableControl_FarShortTemplateSelector;
                    xamlMember.Setter = set_72_SwipableControl_FarShortTemplateSelector;
                    break;

                case "velneNex.Umbrella.Views.Controls.SwipableControl.FarLongContent":
                xamlMember = new XamlMember(this,  "FarLongContent",  "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.SwipableControl" );
                    xamlMember.Getter = get_73_SwipableControl_FarLongContent;
                    xamlMember.Setter = set_73_SwipableControl_FarLongContent;
                    break;

                case "velneNex.Umbrella.Views.Controls.SwipableControl.FarLongTemplate":
                xamlMember = new XamlMember(this,  "FarLongTemplate",  "Windows.UI.Xaml.DataTemplate");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.SwipableControl" );
                    xamlMember.Getter = get_74_SwipableControl_FarLongTemplate;
                    xamlMember.Setter = set_74_SwipableControl_FarLongTemplate;
                    break;

                case "velneNex.Umbrella.Views.Controls.SwipableControl.FarLongTemplateSelector":
                xamlMember = new XamlMember(this,  "FarLongTemplateSelector",  "Windows.UI.Xaml.Controls.DataTemplateSelector");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.SwipableControl" );
                    xamlMember.Getter = get_75_SwipableControl_FarLongTemplateSelector;
                    xamlMember.Setter = set_75_SwipableControl_FarLongTemplateSelector;
                    break;

                case "velneNex.Umbrella.Views.Controls.SwipableControl.FarShortSnapPoint":
                xamlMember = new XamlMember(this,  "FarShortSnapPoint",  "velneNex.Umbrella.Views.Controls.SnapPoint");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.SwipableControl" );
                    xamlMember.Getter = get_76_SwipableControl_FarShortSnapPoint;
                    xamlMember.Setter = set_76_SwipableControl_FarShortSnapPoint;
                    break;

                case "velneNex.Umbrella.Views.Controls.SwipableControl.FarExtraSnapPoint":
                xamlMember = new XamlMember(this,  "FarExtraSnapPoint",  "velneNex.Umbrella.Views.Controls.SnapPoint");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.SwipableControl" );
                    xamlMember.Getter = get_77_SwipableControl_FarExtraSnapPoint;
                    xamlMember.Setter = set_77_SwipableControl_FarExtraSnapPoint;
                    break;

                case "velneNex.Umbrella.Views.Controls.SwipableControl.FarShortSwipedCommand":
                xamlMember = new XamlMember(this,  "FarShortSwipedCommand",  "System.Windows.Input.ICommand");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.SwipableControl" );
                    xamlMember.Getter = get_78_SwipableControl_FarShortSwipedCommand;
                    xamlMember.Setter = set_78_SwipableControl_FarShortSwipedCommand;
                    break;

                case "velneNex.Umbrella.Views.Controls.SwipableControl.FarLongSwipedCommand":
                xamlMember = new XamlMember(this,  "FarLongSwipedCommand",  "System.Windows.Input.ICommand");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.SwipableControl" );
                    xamlMember.Getter = get_79_SwipableControl_FarLongSwipedCommand;
                    xamlMember.Setter = set_79_SwipableControl_FarLongSwipedCommand;
                    break;

                case "velneNex.Umbrella.Views.Controls.SwipableControl.NearShortContent":
                xamlMember = new XamlMember(this,  "NearShortContent",  "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.SwipableControl" );
                    xamlMember.Getter = get_80_SwipableControl_NearShortContent;
                    xamlMember.Setter = set_80_SwipableControl_NearShortContent;
                    break;

                case "velneNex.Umbrella.Views.Controls.SwipableControl.NearShortTemplate":
                xamlMember = new XamlMember(this,  "NearShortTemplate",  "Windows.UI.Xaml.DataTemplate");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.SwipableControl" );
                    xamlMember.Getter = get_81_SwipableControl_NearShortTemplate;
                    xamlMember.Setter = set_81_SwipableControl_NearShortTemplate;
                    break;

                case "velneNex.Umbrella.Views.Controls.SwipableControl.NearShortTemplateSelector":
                xamlMember = new XamlMember(this,  "NearShortTemplateSelector",  "Windows.UI.Xaml.Controls.DataTemplateSelector");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.SwipableControl" );
                    xamlMember.Getter = get_82_SwipableControl_NearShortTemplateSelector;
                    xamlMember.Setter = set_82_SwipableControl_NearShortTemplateSelector;
                    break;

                case "velneNex.Umbrella.Views.Controls.SwipableControl.NearLongContent":
                xamlMember = new XamlMember(this,  "NearLongContent",  "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.SwipableControl" );
                    xamlMember.Getter = get_83_SwipableControl_NearLongContent;
                    xamlMember.Setter = set_83_SwipableControl_NearLongContent;
                    break;

                case "velneNex.Umbrella.Views.Controls.SwipableControl.NearLongTemplate":
                xamlMember = new XamlMember(this,  "NearLongTemplate",  "Windows.UI.Xaml.DataTemplate");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.SwipableControl" );
                    xamlMember.Getter = get_84_SwipableControl_NearLongTemplate;
                    xamlMember.Setter = set_84_SwipableControl_NearLongTemplate;
                    break;

                case "velneNex.Umbrella.Views.Controls.SwipableControl.NearLongTemplateSelector":
                xamlMember = new XamlMember(this,  "NearLongTemplateSelector",  "Windows.UI.Xaml.Controls.DataTemplateSelector");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.SwipableControl" );
                    xamlMember.Getter = get_85_SwipableControl_NearLongTemplateSelector;
                    xamlMember.Setter = set_85_SwipableControl_NearLongTemplateSelector;
                    break;

                case "velneNex.Umbrella.Views.Controls.SwipableControl.NearShortSnapPoint":
                xamlMember = new XamlMember(this,  "NearShortSnapPoint",  "velneNex.Umbrella.Views.Controls.SnapPoint");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.SwipableControl" );
                    xamlMember.Getter = get_86_SwipableControl_NearShortSnapPoint;
                    xamlMember.Setter = set_86_SwipableControl_NearShortSnapPoint;
                    break;

                case "velneNex.Umbrella.Views.Controls.SwipableControl.NearExtraSnapPoint":
                xamlMember = new XamlMember(this,  "NearExtraSnapPoint",  "velneNex.Umbrella.Views.Controls.SnapPoint");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.SwipableControl" );
                    xamlMember.Getter = get_87_SwipableControl_NearExtraSnapPoint;
                    xamlMember.Setter = set_87_SwipableControl_NearExtraSnapPoint;
                    break;

                case "velneNex.Umbrella.Views.Controls.SwipableControl.NearShortSwipedCommand":
                xamlMember = new XamlMember(this,  "NearShortSwipedCommand",  "System.Windows.Input.ICommand");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.SwipableControl" );
                    xamlMember.Getter = get_88_SwipableControl_NearShortSwipedCommand;
                    xamlMember.Setter = set_88_SwipableControl_NearShortSwipedCommand;
                    break;

                case "velneNex.Umbrella.Views.Controls.SwipableControl.NearLongSwipedCommand":
                xamlMember = new XamlMember(this,  "NearLongSwipedCommand",  "System.Windows.Input.ICommand");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.SwipableControl" );
                    xamlMember.Getter = get_89_SwipableControl_NearLongSwipedCommand;
                    xamlMember.Setter = set_89_SwipableControl_NearLongSwipedCommand;
                    break;

                case "velneNex.Umbrella.Views.Controls.SwipableControl.AutoReset":
                xamlMember = new XamlMember(this,  "AutoReset",  "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.SwipableControl" );
                    xamlMember.Getter = get_90_SwipableControl_AutoReset;
                    xamlMember.Setter = set_90_SwipableControl_AutoReset;
                    break;

                case "velneNex.Umbrella.Views.Controls.SwipableControl.AutoResetOnDataContextChanged":
                xamlMember = new XamlMember(this,  "AutoResetOnDataContextChanged",  "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.SwipableControl" );
                    xamlMember.Getter = get_91_SwipableControl_AutoResetOnDataContextChanged;
                    xamlMember.Setter = set_91_SwipableControl_AutoResetOnDataContextChanged;
                    break;

                case "velneNex.Umbrella.Views.Controls.SwipableControl.SwipeState":
                xamlMember = new XamlMember(this,  "SwipeState",  "velneNex.Umbrella.Views.Controls.SwipingState");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.SwipableControl" );
                    xamlMember.Getter = get_92_SwipableControl_SwipeState;
                    xamlMember.Setter = set_92_SwipableControl_SwipeState;
                    break;

                case "velneNex.Umbrella.Views.Controls.SwipableControl.IsResetOnTap":
                xamlMember = new XamlMember(this,  "IsResetOnTap",  "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.SwipableControl" );
                    xamlMember.Getter = get_93_SwipableControl_IsResetOnTap;
                    xamlMember.Setter = set_93_SwipableControl_IsResetOnTap;
                    break;

                case "velneNex.Umbrella.Views.Controls.ViewActivityButton.IsActivityVisible":
                xamlMember = new XamlMember(this,  "IsActivityVisible",  "Boolean");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.ViewActivityButton" );
                    xamlMember.Getter = get_94_ViewActivityButton_IsActivityVisible;
                    xamlMember.SetIsReadOnly();
                    break;

                case "velneNex.Umbrella.Views.Controls.ViewActivityButton.Activity":
                xamlMember = new XamlMember(this,  "Activity",  "String");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.ViewActivityButton" );
                    xamlMember.Getter = get_95_ViewActivityButton_Activity;
                    xamlMember.Setter = set_95_ViewActivityButton_Activity;
                    break;

                case "velneNex.Umbrella.Views.Converters.Legacy.NullorBoolToCustomValueConverter.NotNullorTrueValue":
                xamlMember = new XamlMember(this,  "NotNullorTrueValue",  "Object");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Converters.Legacy.NullorBoolToCustomValueConverter" );
                    xamlMember.Getter = get_96_NullorBoolToCustomValueConverter_NotNullorTrueValue;
                    xamlMember.Setter = set_96_NullorBoolToCustomValueConverter_NotNullorTrueValue;
                    break;

                case "velneNex.Umbrella.Views.Converters.Legacy.NullorBoolToCustomValueConverter.NullorFalseValue":
                xamlMember = new XamlMember(this,  "NullorFalseValue",  "Object");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Converters.Legacy.NullorBoolToCustomValueConverter" );
                    xamlMember.Getter = get_97_NullorBoolToCustomValueConverter_NullorFalseValue;
                    xamlMember.Setter = set_97_NullorBoolToCustomValueConverter_NullorFalseValue;
                    break;

                case "velneNex.Umbrella.Views.Controls.ExpandableContent.IsExpanded":
                xamlMember = new XamlMember(this,  "IsExpanded",  "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.ExpandableContent" );
                    xamlMember.Getter = get_98_ExpandableContent_IsExpanded;
                    xamlMember.Setter = set_98_ExpandableContent_IsExpanded;
                    break;

                case "velneNex.Umbrella.Views.Controls.ExpandableContent.ExpandButtonContent":
                xamlMember = new XamlMember(this,  "ExpandButtonContent",  "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.ExpandableContent" );
                    xamlMember.Getter = get_99_ExpandableContent_ExpandButtonContent;
                    xamlMember.Setter = set_99_ExpandableContent_ExpandButtonContent;
                    break;

                case "velneNex.Umbrella.Views.Controls.ExpandableContent.ExpandButtonContentTemplate":
                xamlMember = new XamlMember(this,  "ExpandButtonContentTemplate",  "Windows.UI.Xaml.DataTemplate");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.ExpandableContent" );
                    xamlMember.Getter = get_100_ExpandableContent_ExpandButtonContentTemplate;
                    xamlMember.Setter = set_100_ExpandableContent_ExpandButtonContentTemplate;
                    break;

                case "velneNex.Umbrella.Views.Controls.AsyncValuePresenter.ValueTemplate":
                xamlMember = new XamlMember(this,  "ValueTemplate",  "Windows.UI.Xaml.DataTemplate");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.AsyncValuePresenter" );
                    xamlMember.Getter = get_101_AsyncValuePresenter_ValueTemplate;
                    xamlMember.Setter = set_101_AsyncValuePresenter_ValueTemplate;
                    break;

                case "velneNex.Umbrella.Views.Controls.AsyncValuePresenter.ShowLoadingOnInit":
                xamlMember = new XamlMember(this,  "ShowLoadingOnInit",  "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.AsyncValuePresenter" );
                    xamlMember.Getter = get_102_AsyncValuePresenter_ShowLoadingOnInit;
                    xamlMember.Setter = set_102_AsyncValuePresenter_ShowLoadingOnInit;
                    break;

                case "velneNex.Umbrella.Views.Controls.AsyncValuePresenter.WaitingTemplate":
                xamlMember = new XamlMember(this,  "WaitingTemplate",  "Windows.UI.Xaml.DataTemplate");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.AsyncValuePresenter" );
                    xamlMember.Getter = get_103_AsyncValuePresenter_WaitingTemplate;
                    xamlMember.Setter = set_103_AsyncValuePresenter_WaitingTemplate;
                    break;

                case "velneNex.Umbrella.Views.Controls.AsyncValuePresenter.RefreshingTemplate":
                xamlMember = new XamlMember(this,  "RefreshingTemplate",  "Windows.UI.Xaml.DataTemplate");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.AsyncValuePresenter" );
                    xamlMember.Getter = get_104_AsyncValuePresenter_RefreshingTemplate;
                    xamlMember.Setter = set_104_AsyncValuePresenter_RefreshingTemplate;
                    break;

                case "velneNex.Umbrella.Views.Controls.AsyncValuePresenter.ErrorTemplate":
                xamlMember = new XamlMember(this,  "ErrorTemplate",  "Windows.UI.Xaml.DataTemplate");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.AsyncValuePresenter" );
                    xamlMember.Getter = get_105_AsyncValuePresenter_ErrorTemplate;
                    xamlMember.Setter = set_105_AsyncValuePresenter_ErrorTemplate;
                    break;

                case "velneNex.Umbrella.Views.Controls.AsyncValuePresenter.EmptyTemplate":
                xamlMember = new XamlMember(this,  "EmptyTemplate",  "Windows.UI.Xaml.DataTemplate");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.AsyncValuePresenter" );
                    xamlMember.Getter = get_106_AsyncValuePresenter_EmptyTemplate;
                    xamlMember.Setter = set_106_AsyncValuePresenter_EmptyTemplate;
                    break;

                case "velneNex.Umbrella.Views.Controls.AsyncValuePresenter.WaitingMessage":
                xamlMember = new XamlMember(this,  "WaitingMessage",  "String");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.AsyncValuePresenter" );
                    xamlMember.Getter = get_107_AsyncValuePresenter_WaitingMessage;
                    xamlMember.Setter = set_107_AsyncValuePresenter_WaitingMessage;
                    break;

                case "velneNex.Umbrella.Views.Controls.AsyncValuePresenter.RefreshingMessage":
                xamlMember = new XamlMember(this,  "RefreshingMessage",  "String");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.AsyncValuePresenter" );
                    xamlMember.Getter = get_108_AsyncValuePresenter_RefreshingMessage;
                    xamlMember.Setter = set_108_AsyncValuePresenter_RefreshingMessage;
                    break;

                case "velneNex.Umbrella.Views.Controls.AsyncValuePresenter.ErrorMessage":
                xamlMember = new XamlMember(this,  "ErrorMessage",  "String");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.AsyncValuePresenter" );
                    xamlMember.Getter = get_109_AsyncValuePresenter_ErrorMessage;
                    xamlMember.Setter = set_109_AsyncValuePresenter_ErrorMessage;
                    break;

                case "velneNex.Umbrella.Views.Controls.AsyncValuePresenter.ValueTemplateSelector":
                xamlMember = new XamlMember(this,  "ValueTemplateSelector",  "Windows.UI.Xaml.Controls.DataTemplateSelector");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.AsyncValuePresenter" );
                    xamlMember.Getter = get_110_AsyncValuePresenter_ValueTemplateSelector;
                    xamlMember.Setter = set_110_AsyncValuePresenter_ValueTemplateSelector;
                    break;

                case "velneNex.Umbrella.Views.Controls.AsyncValuePresenter.ErrorTemplateSelector":
                xamlMember = new XamlMember(this,  "ErrorTemplateSelector",  "Windows.UI.Xaml.Controls.DataTemplateSelector");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.AsyncValuePresenter" );
                    xamlMember.Getter = get_111_AsyncValuePresenter_ErrorTemplateSelector;
                    xamlMember.Setter = set_111_AsyncValuePresenter_ErrorTemplateSelector;
                    break;

                case "velneNex.Umbrella.Views.Controls.AsyncValuePresenter.EmptyMessage":
                xamlMember = new XamlMember(this,  "EmptyMessage",  "String");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.AsyncValuePresenter" );
                    xamlMember.Getter = get_112_AsyncValuePresenter_EmptyMessage;
                    xamlMember.Setter = set_112_AsyncValuePresenter_EmptyMessage;
                    break;

                case "velneNex.Umbrella.Views.Controls.AsyncValuePresenter.DataSource":
                xamlMember = new XamlMember(this,  "DataSource",  "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.AsyncValuePresenter" );
                    xamlMember.Getter = get_113_AsyncValuePresenter_DataSource;
                    xamlMember.Setter = set_113_AsyncValuePresenter_DataSource;
                    break;

                case "velneNex.Umbrella.Views.Controls.AsyncValuePresenter.LastValue":
                xamlMember = new XamlMember(this,  "LastValue",  "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.AsyncValuePresenter" );
                    xamlMember.Getter = get_114_AsyncValuePresenter_LastValue;
                    xamlMember.Setter = set_114_AsyncValuePresenter_LastValue;
                    break;

                case "velneNex.Umbrella.Views.Controls.AsyncValuePresenter.LastError":
                xamlMember = new XamlMember(this,  "LastError",  "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.AsyncValuePresenter" );
                    xamlMember.Getter = get_115_AsyncValuePresenter_LastError;
                    xamlMember.Setter = set_115_AsyncValuePresenter_LastError;
                    break;

                case "velneNex.Umbrella.Views.Controls.AsyncValuePresenter.DataState":
                xamlMember = new XamlMember(this,  "DataState",  "velneNex.Umbrella.Presentation.Light.Extensions.AsyncValueDataState");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.AsyncValuePresenter" );
                    xamlMember.Getter = get_116_AsyncValuePresenter_DataState;
                    xamlMember.Setter = set_116_AsyncValuePresenter_DataState;
                    break;

                case "velneNex.Umbrella.Views.Controls.AsyncValuePresenter.UseRefreshingState":
                xamlMember = new XamlMember(this,  "UseRefreshingState",  "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.AsyncValuePresenter" );
                    xamlMember.Getter = get_117_AsyncValuePresenter_UseRefreshingState;
                    xamlMember.Setter = set_117_AsyncValuePresenter_UseRefreshingState;
                    break;

                case "velneNex.Umbrella.Views.Controls.AsyncValuePresenter.BindingPriority":
                xamlMember = new XamlMember(this,  "BindingPriority",  "Windows.UI.Core.CoreDispatcherPriority");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.AsyncValuePresenter" );
                    xamlMember.Getter = get_118_AsyncValuePresenter_BindingPriority;
                    xamlMember.Setter = set_118_AsyncValuePresenter_BindingPriority;
                    break;

                case "velneNex.Umbrella.Views.Controls.AsyncValuePresenter.ValueControlDecorator":
                xamlMember = new XamlMember(this,  "ValueControlDecorator",  "velneNex.Umbrella.Views.Controls.IControlDecorator");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.AsyncValuePresenter" );
                    xamlMember.Getter = get_119_AsyncValuePresenter_ValueControlDecorator;
                    xamlMember.Setter = set_119_AsyncValuePresenter_ValueControlDecorator;
                    break;

                case "velneNex.Umbrella.Views.Controls.AsyncValuePresenter.CanReuseValueTemplateOnDataChanged":
                xamlMember = new XamlMember(this,  "CanReuseValueTemplateOnDataChanged",  "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.AsyncValuePresenter" );
                    xamlMember.Getter = get_120_AsyncValuePresenter_CanReuseValueTemplateOnDataChanged;
                    xamlMember.Setter = set_120_AsyncValuePresenter_CanReuseValueTemplateOnDataChanged;
                    break;

                case "velneNex.Umbrella.Views.Controls.AsyncValuePresenter.PreserveLastValueWidth":
                xamlMember = new XamlMember(this,  "PreserveLastValueWidth",  "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.AsyncValuePresenter" );
                    xamlMember.Getter = get_121_AsyncValuePresenter_PreserveLastValueWidth;
                    xamlMember.Setter = set_121_AsyncValuePresenter_PreserveLastValueWidth;
                    break;

                case "velneNex.Umbrella.Views.Controls.AsyncValuePresenter.PreserveLastValueHeight":
                xamlMember = new XamlMember(this,  "PreserveLastValueHeight",  "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.AsyncValuePresenter" );
                    xamlMember.Getter = get_122_AsyncValuePresenter_PreserveLastValueHeight;
                    xamlMember.Setter = set_122_AsyncValuePresenter_PreserveLastValueHeight;
                    break;

                case "velneNex.Umbrella.Views.Controls.AsyncValuePresenter.InitialWidth":
                xamlMember = new XamlMember(this,  "InitialWidth",  "Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.AsyncValuePresenter" );
                    xamlMember.Getter = get_123_AsyncValuePresenter_InitialWidth;
                    xamlMember.Setter = set_123_AsyncValuePresenter_InitialWidth;
                    break;

                case "velneNex.Umbrella.Views.Controls.AsyncValuePresenter.InitialHeight":
                xamlMember = new XamlMember(this,  "InitialHeight",  "Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.AsyncValuePresenter" );
                    xamlMember.Getter = get_124_AsyncValuePresenter_InitialHeight;
                    xamlMember.Setter = set_124_AsyncValuePresenter_InitialHeight;
                    break;

                case "velneNex.Umbrella.Views.Controls.AsyncValuePresenter.IsAnimationDisabled":
                xamlMember = new XamlMember(this,  "IsAnimationDisabled",  "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.AsyncValuePresenter" );
                    xamlMember.Getter = get_125_AsyncValuePresenter_IsAnimationDisabled;
                    xamlMember.Setter = set_125_AsyncValuePresenter_IsAnimationDisabled;
                    break;

                case "velneNex.Umbrella.Views.Controls.Expander.IsOpened":
                xamlMember = new XamlMember(this,  "IsOpened",  "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.Expander" );
                    xamlMember.Getter = get_126_Expander_IsOpened;
                    xamlMember.Setter = set_126_Expander_IsOpened;
                    break;

                case "velneNex.Umbrella.Views.Controls.Expander.Header":
                xamlMember = new XamlMember(this,  "Header",  "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.Expander" );
                    xamlMember.Getter = get_127_Expander_Header;
                    xamlMember.Setter = set_127_Expander_Header;
                    break;

                case "velneNex.Umbrella.Views.Controls.Expander.HeaderTemplate":
                xamlMember = new XamlMember(this,  "HeaderTemplate",  "Windows.UI.Xaml.DataTemplate");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.Expander" );
                    xamlMember.Getter = get_128_Expander_HeaderTemplate;
                    xamlMember.Setter = set_128_Expander_HeaderTemplate;
                    break;

                case "velneNex.Umbrella.Views.Controls.Expander.PresenterHeight":
                xamlMember = new XamlMember(this,  "PresenterHeight",  "Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.Expander" );
                    xamlMember.Getter = get_129_Expander_PresenterHeight;
                    xamlMember.Setter = set_129_Expander_PresenterHeight;
                    break;

                case "velneNex.Umbrella.Views.Controls.Legacy.Expander.IsOpened":
                xamlMember = new XamlMember(this,  "IsOpened",  "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.Legacy.Expander" );
                    xamlMember.Getter = get_130_Expander_IsOpened;
                    xamlMember.Setter = set_130_Expander_IsOpened;
                    break;

                case "velneNex.Umbrella.Views.Controls.Legacy.Expander.HeaderContent":
                xamlMember = new XamlMember(this,  "HeaderContent",  "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.Legacy.Expander" );
                    xamlMember.Getter = get_131_Expander_HeaderContent;
                    xamlMember.Setter = set_131_Expander_HeaderContent;
                    break;

                case "velneNex.Umbrella.Views.Controls.Legacy.Expander.HeaderTemplate":
                xamlMember = new XamlMember(this,  "HeaderTemplate",  "Windows.UI.Xaml.DataTemplate");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.Legacy.Expander" );
                    xamlMember.Getter = get_132_Expander_HeaderTemplate;
                    xamlMember.Setter = set_132_Expander_HeaderTemplate;
                    break;

                case "velneNex.Umbrella.Views.Controls.Legacy.Expander.AutoCloseOnUnload":
                xamlMember = new XamlMember(this,  "AutoCloseOnUnload",  "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.Legacy.Expander" );
                    xamlMember.Getter = get_133_Expander_AutoCloseOnUnload;
                    xamlMember.Setter = set_133_Expander_AutoCloseOnUnload;
                    break;

                case "velneNex.Umbrella.Views.Controls.Legacy.ExpanderContent.IsExpanded":
                xamlMember = new XamlMember(this,  "IsExpanded",  "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.Legacy.ExpanderContent" );
                    xamlMember.Getter = get_134_ExpanderContent_IsExpanded;
                    xamlMember.Setter = set_134_ExpanderContent_IsExpanded;
                    break;

                case "velneNex.Umbrella.Views.Controls.LoadingIndicator.IsActive":
                xamlMember = new XamlMember(this,  "IsActive",  "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.LoadingIndicator" );
                    xamlMember.Getter = get_135_LoadingIndicator_IsActive;
                    xamlMember.Setter = set_135_LoadingIndicator_IsActive;
                    break;

                case "velneNex.Umbrella.Views.Controls.LoadingIndicator.IsRunning":
                xamlMember = new XamlMember(this,  "IsRunning",  "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.LoadingIndicator" );
                    xamlMember.Getter = get_136_LoadingIndicator_IsRunning;
                    xamlMember.SetIsReadOnly();
                    break;

                case "velneNex.Umbrella.Views.Controls.CharacterEllipsisTextBlock.Text":
                xamlMember = new XamlMember(this,  "Text",  "String");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.CharacterEllipsisTextBlock" );
                    xamlMember.Getter = get_137_CharacterEllipsisTextBlock_Text;
                    xamlMember.Setter = set_137_CharacterEllipsisTextBlock_Text;
                    break;

                case "velneNex.Umbrella.Views.Controls.CharacterEllipsisTextBlock.LineHeight":
                xamlMember = new XamlMember(this,  "LineHeight",  "Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.CharacterEllipsisTextBlock" );
                    xamlMember.Getter = get_138_CharacterEllipsisTextBlock_LineHeight;
                    xamlMember.Setter = set_138_CharacterEllipsisTextBlock_LineHeight;
                    break;

                case "velneNex.Umbrella.Views.Controls.CharacterEllipsisTextBlock.LineStackingStrategy":
                xamlMember = new XamlMember(this,  "LineStackingStrategy",  "Windows.UI.Xaml.LineStackingStrategy");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.CharacterEllipsisTextBlock" );
                    xamlMember.Getter = get_139_CharacterEllipsisTextBlock_LineStackingStrategy;
                    xamlMember.Setter = set_139_CharacterEllipsisTextBlock_LineStackingStrategy;
                    break;

                case "velneNex.Umbrella.Views.Controls.CharacterEllipsisTextBlock.TrailingCharacterCount":
                xamlMember = new XamlMember(this,  "TrailingCharacterCount",  "Int32");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.CharacterEllipsisTextBlock" );
                    xamlMember.Getter = get_140_CharacterEllipsisTextBlock_TrailingCharacterCount;
                    xamlMember.Setter = set_140_CharacterEllipsisTextBlock_TrailingCharacterCount;
                    break;

                case "velneNex.Umbrella.Views.Controls.ContentSwitcher.Content":
                xamlMember = new XamlMember(this,  "Content",  "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.ContentSwitcher" );
                    xamlMember.Getter = get_141_ContentSwitcher_Content;
                    xamlMember.Setter = set_141_ContentSwitcher_Content;
                    break;

                case "velneNex.Umbrella.Views.Controls.ContentSwitcher.OtherContentSwitcher":
                xamlMember = new XamlMember(this,  "OtherContentSwitcher",  "velneNex.Umbrella.Views.Controls.ContentSwitcher");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.ContentSwitcher" );
                    xamlMember.Getter = get_142_ContentSwitcher_OtherContentSwitcher;
                    xamlMember.Setter = set_142_ContentSwitcher_OtherContentSwitcher;
                    break;

                case "velneNex.Umbrella.Views.Controls.ContentSwitcher.IsActive":
                xamlMember = new XamlMember(this,  "IsActive",  "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.ContentSwitcher" );
                    xamlMember.Getter = get_143_ContentSwitcher_IsActive;
                    xamlMember.Setter = set_143_ContentSwitcher_IsActive;
                    break;

                case "velneNex.Umbrella.Views.Controls.ContentSwitcher.KeepOriginalDataContext":
                xamlMember = new XamlMember(this,  "KeepOriginalDataContext",  "Boolean");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.ContentSwitcher" );
                    xamlMember.Getter = get_144_ContentSwitcher_KeepOriginalDataContext;
                    xamlMember.Setter = set_144_ContentSwitcher_KeepOriginalDataContext;
                    break;

                case "velneNex.Umbrella.Views.Controls.ContentSwitcher.SwitchToActive":
                xamlMember = new XamlMember(this,  "SwitchToActive",  "System.Windows.Input.ICommand");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.ContentSwitcher" );
                    xamlMember.Getter = get_145_ContentSwitcher_SwitchToActive;
                    xamlMember.SetIsReadOnly();
                    break;

                case "velneNex.Umbrella.Views.Controls.ContentSwitcher.SwitchToInactive":
                xamlMember = new XamlMember(this,  "SwitchToInactive",  "System.Windows.Input.ICommand");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.ContentSwitcher" );
                    xamlMember.Getter = get_146_ContentSwitcher_SwitchToInactive;
                    xamlMember.SetIsReadOnly();
                    break;

                case "velneNex.Umbrella.Views.Controls.IfDataContext.Content":
                xamlMember = new XamlMember(this,  "Content",  "Windows.UI.Xaml.FrameworkElement");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.IfDataContext" );
                    xamlMember.Getter = get_147_IfDataContext_Content;
                    xamlMember.Setter = set_147_IfDataContext_Content;
                    break;

                case "velneNex.Umbrella.Views.Controls.IfDataContext.WaitingTemplate":
                xamlMember = new XamlMember(this,  "WaitingTemplate",  "Windows.UI.Xaml.DataTemplate");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.IfDataContext" );
                    xamlMember.Getter = get_148_IfDataContext_WaitingTemplate;
                    xamlMember.Setter = set_148_IfDataContext_WaitingTemplate;
                    break;

                case "velneNex.Umbrella.Views.Controls.IfDataContext.RegisterOnGlobalProgress":
                xamlMember = new XamlMember(this,  "RegisterOnGlobalProgress",  "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.IfDataContext" );
                    xamlMember.Getter = get_149_IfDataContext_RegisterOnGlobalProgress;
                    xamlMember.Setter = set_149_IfDataContext_RegisterOnGlobalProgress;
                    break;

                case "velneNex.Umbrella.Views.Controls.IfDataContext.Delay":
                xamlMember = new XamlMember(this,  "Delay",  "TimeSpan");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.IfDataContext" );
                    xamlMember.Getter = get_150_IfDataContext_Delay;
                    xamlMember.Setter = set_150_IfDataContext_Delay;
                    break;

                case "velneNex.Umbrella.Views.Controls.IfDataContext.InvalidateLayoutOnChange":
                xamlMember = new XamlMember(this,  "InvalidateLayoutOnChange",  "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.IfDataContext" );
                    xamlMember.Getter = get_151_IfDataContext_InvalidateLayoutOnChange;
                    xamlMember.Setter = set_151_IfDataContext_InvalidateLayoutOnChange;
                    break;

                case "velneNex.Umbrella.Views.Controls.Diagnostics.ExceptionCounterLogger.Indicator":
                xamlMember = new XamlMember(this,  "Indicator",  "Windows.UI.Xaml.Controls.Grid");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.Diagnostics.ExceptionCounterLogger" );
                    xamlMember.Getter = get_152_ExceptionCounterLogger_Indicator;
                    xamlMember.Setter = set_152_ExceptionCounterLogger_Indicator;
                    break;

                case "velneNex.Umbrella.Views.Controls.Diagnostics.ExceptionCounterLogger.Count":
                xamlMember = new XamlMember(this,  "Count",  "Windows.UI.Xaml.Controls.TextBlock");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.Diagnostics.ExceptionCounterLogger" );
                    xamlMember.Getter = get_153_ExceptionCounterLogger_Count;
                    xamlMember.Setter = set_153_ExceptionCounterLogger_Count;
                    break;

                case "velneNex.Umbrella.Views.Controls.ImageEx.UseAnimations":
                xamlMember = new XamlMember(this,  "UseAnimations",  "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.ImageEx" );
                    xamlMember.Getter = get_154_ImageEx_UseAnimations;
                    xamlMember.Setter = set_154_ImageEx_UseAnimations;
                    break;

                case "velneNex.Umbrella.Views.Controls.ImageEx.UseTargetSize":
                xamlMember = new XamlMember(this,  "UseTargetSize",  "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.ImageEx" );
                    xamlMember.Getter = get_155_ImageEx_UseTargetSize;
                    xamlMember.Setter = set_155_ImageEx_UseTargetSize;
                    break;

                case "velneNex.Umbrella.Views.Controls.ImageEx.UseTranslationAnimation":
                xamlMember = new XamlMember(this,  "UseTranslationAnimation",  "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.ImageEx" );
                    xamlMember.Getter = get_156_ImageEx_UseTranslationAnimation;
                    xamlMember.Setter = set_156_ImageEx_UseTranslationAnimation;
                    break;

                case "velneNex.Umbrella.Views.Controls.ImageEx.UseThumbnail":
                xamlMember = new XamlMember(this,  "UseThumbnail",  "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.ImageEx" );
                    xamlMember.Getter = get_157_ImageEx_UseThumbnail;
                    xamlMember.Setter = set_157_ImageEx_UseThumbnail;
                    break;

                case "velneNex.Umbrella.Views.Controls.ImageEx.ImageProcessing":
                xamlMember = new XamlMember(this,  "ImageProcessing",  "velneNex.Umbrella.Views.Contracts.IImageProcessing");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.ImageEx" );
                    xamlMember.Getter = get_158_ImageEx_ImageProcessing;
                    xamlMember.Setter = set_158_ImageEx_ImageProcessing;
                    break;

                case "velneNex.Umbrella.Views.Controls.ImageEx.DefaultImageCreateOptions":
                xamlMember = new XamlMember(this,  "DefaultImageCreateOptions",  "Windows.UI.Xaml.Media.Imaging.BitmapCreateOptions");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.ImageEx" );
                    xamlMember.Getter = get_159_ImageEx_DefaultImageCreateOptions;
                    xamlMember.Setter = set_159_ImageEx_DefaultImageCreateOptions;
                    break;

                case "velneNex.Umbrella.Views.Controls.ImageEx.ImageCreateOptions":
                xamlMember = new XamlMember(this,  "ImageCreateOptions",  "Windows.UI.Xaml.Media.Imaging.BitmapCreateOptions");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.ImageEx" );
                    xamlMember.Getter = get_160_ImageEx_ImageCreateOptions;
                    xamlMember.Setter = set_160_ImageEx_ImageCreateOptions;
                    break;

                case "velneNex.Umbrella.Views.Controls.ImageEx.ForceManualDownload":
                xamlMember = new XamlMember(this,  "ForceManualDownload",  "Boolean");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.ImageEx" );
                    xamlMember.Getter = get_161_ImageEx_ForceManualDownload;
                    xamlMember.Setter = set_161_ImageEx_ForceManualDownload;
                    break;

                case "velneNex.Umbrella.Views.Controls.ImageEx.Source":
                xamlMember = new XamlMember(this,  "Source",  "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.ImageEx" );
                    xamlMember.Getter = get_162_ImageEx_Source;
                    xamlMember.Setter = set_162_ImageEx_Source;
                    break;

                case "velneNex.Umbrella.Views.Controls.ImageEx.DefaultSource":
                xamlMember = new XamlMember(this,  "DefaultSource",  "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.ImageEx" );
                    xamlMember.Getter = get_163_ImageEx_DefaultSource;
                    xamlMember.Setter = set_163_ImageEx_DefaultSource;
                    break;

                case "velneNex.Umbrella.Views.Controls.ImageEx.ErrorImageSource":
                xamlMember = new XamlMember(this,  "ErrorImageSource",  "System.Uri");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.ImageEx" );
                    xamlMember.Getter = get_164_ImageEx_ErrorImageSource;
                    xamlMember.Setter = set_164_ImageEx_ErrorImageSource;
                    break;

                case "velneNex.Umbrella.Views.Controls.ImageEx.Stretch":
                xamlMember = new XamlMember(this,  "Stretch",  "Windows.UI.Xaml.Media.Stretch");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.ImageEx" );
                    xamlMember.Getter = get_165_ImageEx_Stretch;
                    xamlMember.Setter = set_165_ImageEx_Stretch;
                    break;

                case "velneNex.Umbrella.Views.Controls.ImageEx.DefaultStretch":
                xamlMember = new XamlMember(this,  "DefaultStretch",  "Windows.UI.Xaml.Media.Stretch");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.ImageEx" );
                    xamlMember.Getter = get_166_ImageEx_DefaultStretch;
                    xamlMember.Setter = set_166_ImageEx_DefaultStretch;
                    break;

                case "velneNex.Umbrella.Views.Controls.MediaItemControl.MediaItem":
                xamlMember = new XamlMember(this,  "MediaItem",  "velneNex.Umbrella.Presentation.Media.IMediaItem");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.MediaItemControl" );
                    xamlMember.Getter = get_167_MediaItemControl_MediaItem;
                    xamlMember.Setter = set_167_MediaItemControl_MediaItem;
                    break;

                case "velneNex.Umbrella.Views.Controls.MediaItemPreviewControl.MediaItem":
                xamlMember = new XamlMember(this,  "MediaItem",  "velneNex.Umbrella.Presentation.Media.IMediaItem");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.MediaItemPreviewControl" );
                    xamlMember.Getter = get_168_MediaItemPreviewControl_MediaItem;
                    xamlMember.Setter = set_168_MediaItemPreviewControl_MediaItem;
                    break;

                case "velneNex.Umbrella.Views.Controls.MediaItemPreviewControl.DefaultImage":
                xamlMember = new XamlMember(this,  "DefaultImage",  "System.Uri");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.MediaItemPreviewControl" );
                    xamlMember.Getter = get_169_MediaItemPreviewControl_DefaultImage;
                    xamlMember.Setter = set_169_MediaItemPreviewControl_DefaultImage;
                    break;

                case "velneNex.Umbrella.Views.Controls.MediaItemsViewerItem.MediaItem":
                xamlMember = new XamlMember(this,  "MediaItem",  "velneNex.Umbrella.Presentation.Media.IMediaItem");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.MediaItemsViewerItem" );
                    xamlMember.Getter = get_170_MediaItemsViewerItem_MediaItem;
                    xamlMember.Setter = set_170_MediaItemsViewerItem_MediaItem;
                    break;

                case "velneNex.Umbrella.Views.Controls.MediaItemsViewerItem.IsAutoResetScrollEnabled":
                xamlMember = new XamlMember(this,  "IsAutoResetScrollEnabled",  "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.MediaItemsViewerItem" );
                    xamlMember.Getter = get_171_MediaItemsViewerItem_IsAutoResetScrollEnabled;
                    xamlMember.Setter = set_171_MediaItemsViewerItem_IsAutoResetScrollEnabled;
                    break;

                case "velneNex.Umbrella.Views.Controls.MediaItemsViewerItem.IsAutoShrinkEnabled":
                xamlMember = new XamlMember(this,  "IsAutoShrinkEnabled",  "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.MediaItemsViewerItem" );
                    xamlMember.Getter = get_172_MediaItemsViewerItem_IsAutoShrinkEnabled;
                    xamlMember.Setter = set_172_MediaItemsViewerItem_IsAutoShrinkEnabled;
                    break;

                case "velneNex.Umbrella.Views.Controls.MediaItemsViewerItem.MaxZoomFactor":
                xamlMember = new XamlMember(this,  "MaxZoomFactor",  "Single");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.MediaItemsViewerItem" );
                    xamlMember.Getter = get_173_MediaItemsViewerItem_MaxZoomFactor;
                    xamlMember.Setter = set_173_MediaItemsViewerItem_MaxZoomFactor;
                    break;

                case "velneNex.Umbrella.Views.Controls.MediaItemsViewerItem.MinZoomFactor":
                xamlMember = new XamlMember(this,  "MinZoomFactor",  "Single");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.MediaItemsViewerItem" );
                    xamlMember.Getter = get_174_MediaItemsViewerItem_MinZoomFactor;
                    xamlMember.Setter = set_174_MediaItemsViewerItem_MinZoomFactor;
                    break;

                case "velneNex.Umbrella.Views.Controls.MediaItemsViewer.ItemTemplate":
                xamlMember = new XamlMember(this,  "ItemTemplate",  "Windows.UI.Xaml.DataTemplate");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.MediaItemsViewer" );
                    xamlMember.Getter = get_175_MediaItemsViewer_ItemTemplate;
                    xamlMember.Setter = set_175_MediaItemsViewer_ItemTemplate;
                    break;

                case "velneNex.Umbrella.Views.Controls.MediaItemsViewer.IsAutoFocusEnabled":
                xamlMember = new XamlMember(this,  "IsAutoFocusEnabled",  "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.MediaItemsViewer" );
                    xamlMember.Getter = get_176_MediaItemsViewer_IsAutoFocusEnabled;
                    xamlMember.Setter = set_176_MediaItemsViewer_IsAutoFocusEnabled;
                    break;

                case "velneNex.Umbrella.Views.Controls.MediaItemsViewer.ItemsSource":
                xamlMember = new XamlMember(this,  "ItemsSource",  "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.MediaItemsViewer" );
                    xamlMember.Getter = get_177_MediaItemsViewer_ItemsSource;
                    xamlMember.Setter = set_177_MediaItemsViewer_ItemsSource;
                    break;

                case "velneNex.Umbrella.Views.Controls.MediaItemsViewer.RemainingItems":
                xamlMember = new XamlMember(this,  "RemainingItems",  "Int32");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.MediaItemsViewer" );
                    xamlMember.Getter = get_178_MediaItemsViewer_RemainingItems;
                    xamlMember.Setter = set_178_MediaItemsViewer_RemainingItems;
                    break;

                case "velneNex.Umbrella.Views.Controls.MediaItemsViewer.TapCommand":
                xamlMember = new XamlMember(this,  "TapCommand",  "System.Windows.Input.ICommand");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.MediaItemsViewer" );
                    xamlMember.Getter = get_179_MediaItemsViewer_TapCommand;
                    xamlMember.Setter = set_179_MediaItemsViewer_TapCommand;
                    break;

                case "velneNex.Umbrella.Views.Controls.MediaItemsViewer.IsSlideShowEnabled":
                xamlMember = new XamlMember(this,  "IsSlideShowEnabled",  "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.MediaItemsViewer" );
                    xamlMember.Getter = get_180_MediaItemsViewer_IsSlideShowEnabled;
                    xamlMember.Setter = set_180_MediaItemsViewer_IsSlideShowEnabled;
                    break;

                case "velneNex.Umbrella.Views.Controls.MediaItemsViewer.IsSlideShowRunning":
                xamlMember = new XamlMember(this,  "IsSlideShowRunning",  "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.MediaItemsViewer" );
                    xamlMember.Getter = get_181_MediaItemsViewer_IsSlideShowRunning;
                    xamlMember.Setter = set_181_MediaItemsViewer_IsSlideShowRunning;
                    break;

                case "velneNex.Umbrella.Views.Controls.MediaItemsViewer.SlideShowInterval":
                xamlMember = new XamlMember(this,  "SlideShowInterval",  "TimeSpan");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.MediaItemsViewer" );
                    xamlMember.Getter = get_182_MediaItemsViewer_SlideShowInterval;
                    xamlMember.Setter = set_182_MediaItemsViewer_SlideShowInterval;
                    break;

                case "velneNex.Umbrella.Views.Controls.MediaItemsViewer.SlideShowStartDelay":
                xamlMember = new XamlMember(this,  "SlideShowStartDelay",  "TimeSpan");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.MediaItemsViewer" );
                    xamlMember.Getter = get_183_MediaItemsViewer_SlideShowStartDelay;
                    xamlMember.Setter = set_183_MediaItemsViewer_SlideShowStartDelay;
                    break;

                case "velneNex.Umbrella.Views.Controls.MediaItemsViewer.SlideShowInteractionOptions":
                xamlMember = new XamlMember(this,  "SlideShowInteractionOptions",  "velneNex.Umbrella.Views.Controls.SlideShowInteractionOptions");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.MediaItemsViewer" );
                    xamlMember.Getter = get_184_MediaItemsViewer_SlideShowInteractionOptions;
                    xamlMember.Setter = set_184_MediaItemsViewer_SlideShowInteractionOptions;
                    break;

                case "velneNex.Umbrella.Views.Controls.PageLayout.HeaderBackground":
                xamlMember = new XamlMember(this,  "HeaderBackground",  "Windows.UI.Xaml.Media.Brush");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PageLayout" );
                    xamlMember.Getter = get_185_PageLayout_HeaderBackground;
                    xamlMember.Setter = set_185_PageLayout_HeaderBackground;
                    break;

                case "velneNex.Umbrella.Views.Controls.PageLayout.BackButtonVisibility":
                xamlMember = new XamlMember(this,  "BackButtonVisibility",  "Windows.UI.Xaml.Visibility");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PageLayout" );
                    xamlMember.Getter = get_186_PageLayout_BackButtonVisibility;
                    xamlMember.Setter = set_186_PageLayout_BackButtonVisibility;
                    break;

                case "velneNex.Umbrella.Views.Controls.PageLayout.BackButtonStyle":
                xamlMember = new XamlMember(this,  "BackButtonStyle",  "Windows.UI.Xaml.Style");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PageLayout" );
                    xamlMember.Getter = get_187_PageLayout_BackButtonStyle;
                    xamlMember.Setter = set_187_PageLayout_BackButtonStyle;
                    break;

                case "velneNex.Umbrella.Views.Controls.PageLayout.ScrollViewerStyle":
                xamlMember = new XamlMember(this,  "ScrollViewerStyle",  "Windows.UI.Xaml.Style");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PageLayout" );
                    xamlMember.Getter = get_188_PageLayout_ScrollViewerStyle;
                    xamlMember.Setter = set_188_PageLayout_ScrollViewerStyle;
                    break;

                case "velneNex.Umbrella.Views.Controls.PageLayout.NavigateBack":
                xamlMember = new XamlMember(this,  "NavigateBack",  "System.Windows.Input.ICommand");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PageLayout" );
                    xamlMember.Getter = get_189_PageLayout_NavigateBack;
                    xamlMember.Setter = set_189_PageLayout_NavigateBack;
                    break;

                case "velneNex.Umbrella.Views.Controls.PageLayout.Header":
                xamlMember = new XamlMember(this,  "Header",  "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PageLayout" );
                    xamlMember.Getter = get_190_PageLayout_Header;
                    xamlMember.Setter = set_190_PageLayout_Header;
                    break;

                case "velneNex.Umbrella.Views.Controls.PageLayout.HeaderTemplate":
                xamlMember = new XamlMember(this,  "HeaderTemplate",  "Windows.UI.Xaml.DataTemplate");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PageLayout" );
                    xamlMember.Getter = get_191_PageLayout_HeaderTemplate;
                    xamlMember.Setter = set_191_PageLayout_HeaderTemplate;
                    break;

                case "velneNex.Umbrella.Views.Controls.PageLayout.LogoTemplate":
                xamlMember = new XamlMember(this,  "LogoTemplate",  "Windows.UI.Xaml.DataTemplate");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PageLayout" );
                    xamlMember.Getter = get_192_PageLayout_LogoTemplate;
                    xamlMember.Setter = set_192_PageLayout_LogoTemplate;
                    break;

                case "velneNex.Umbrella.Views.Controls.PageLayout.Content":
                xamlMember = new XamlMember(this,  "Content",  "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PageLayout" );
                    xamlMember.Getter = get_193_PageLayout_Content;
                    xamlMember.Setter = set_193_PageLayout_Content;
                    break;

                case "velneNex.Umbrella.Views.Controls.PageLayout.ContentTemplate":
                xamlMember = new XamlMember(this,  "ContentTemplate",  "Windows.UI.Xaml.DataTemplate");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PageLayout" );
                    xamlMember.Getter = get_194_PageLayout_ContentTemplate;
                    xamlMember.Setter = set_194_PageLayout_ContentTemplate;
                    break;

                case "velneNex.Umbrella.Views.Controls.PluralityChooser.Source":
                xamlMember = new XamlMember(this,  "Source",  "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PluralityChooser" );
                    xamlMember.Getter = get_195_PluralityChooser_Source;
                    xamlMember.Setter = set_195_PluralityChooser_Source;
                    break;

                case "velneNex.Umbrella.Views.Controls.PluralityChooser.SingularValue":
                xamlMember = new XamlMember(this,  "SingularValue",  "String");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PluralityChooser" );
                    xamlMember.Getter = get_196_PluralityChooser_SingularValue;
                    xamlMember.Setter = set_196_PluralityChooser_SingularValue;
                    break;

                case "velneNex.Umbrella.Views.Controls.PluralityChooser.PluralValue":
                xamlMember = new XamlMember(this,  "PluralValue",  "String");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PluralityChooser" );
                    xamlMember.Getter = get_197_PluralityChooser_PluralValue;
                    xamlMember.Setter = set_197_PluralityChooser_PluralValue;
                    break;

                case "velneNex.Umbrella.Views.Controls.PluralityChooser.ZeroValue":
                xamlMember = new XamlMember(this,  "ZeroValue",  "String");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PluralityChooser" );
                    xamlMember.Getter = get_198_PluralityChooser_ZeroValue;
                    xamlMember.Setter = set_198_PluralityChooser_ZeroValue;
                    break;

                case "velneNex.Umbrella.Views.Controls.PluralityChooser.TextBlockStyle":
                xamlMember = new XamlMember(this,  "TextBlockStyle",  "Windows.UI.Xaml.Style");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PluralityChooser" );
                    xamlMember.Getter = get_199_PluralityChooser_TextBlockStyle;
                    xamlMember.Setter = set_199_PluralityChooser_TextBlockStyle;
                    break;

                case "velneNex.Umbrella.Views.Controls.PluralityChooser.TextWrapping":
                xamlMember = new XamlMember(this,  "TextWrapping",  "Windows.UI.Xaml.TextWrapping");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PluralityChooser" );
                    xamlMember.Getter = get_200_PluralityChooser_TextWrapping;
                    xamlMember.Setter = set_200_PluralityChooser_TextWrapping;
                    break;

                case "velneNex.Umbrella.Views.Controls.PluralityChooser.TextBlockFontSize":
                xamlMember = new XamlMember(this,  "TextBlockFontSize",  "Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PluralityChooser" );
                    xamlMember.Getter = get_201_PluralityChooser_TextBlockFontSize;
                    xamlMember.Setter = set_201_PluralityChooser_TextBlockFontSize;
                    break;

                case "velneNex.Umbrella.Views.Controls.PluralityChooser.TextBlockFontWeight":
                xamlMember = new XamlMember(this,  "TextBlockFontWeight",  "Windows.UI.Text.FontWeight");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PluralityChooser" );
                    xamlMember.Getter = get_202_PluralityChooser_TextBlockFontWeight;
                    xamlMember.Setter = set_202_PluralityChooser_TextBlockFontWeight;
                    break;

                case "velneNex.Umbrella.Views.Controls.PluralityChooser.TextBlockForeground":
                xamlMember = new XamlMember(this,  "TextBlockForeground",  "Windows.UI.Xaml.Media.Brush");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PluralityChooser" );
                    xamlMember.Getter = get_203_PluralityChooser_TextBlockForeground;
                    xamlMember.Setter = set_203_PluralityChooser_TextBlockForeground;
                    break;

                case "velneNex.Umbrella.Views.Controls.PluralityChooser.TextBlockMargin":
                xamlMember = new XamlMember(this,  "TextBlockMargin",  "Windows.UI.Xaml.Thickness");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PluralityChooser" );
                    xamlMember.Getter = get_204_PluralityChooser_TextBlockMargin;
                    xamlMember.Setter = set_204_PluralityChooser_TextBlockMargin;
                    break;

                case "velneNex.Umbrella.Views.Controls.PluralityChooser.TextBlockPadding":
                xamlMember = new XamlMember(this,  "TextBlockPadding",  "Windows.UI.Xaml.Thickness");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PluralityChooser" );
                    xamlMember.Getter = get_205_PluralityChooser_TextBlockPadding;
                    xamlMember.Setter = set_205_PluralityChooser_TextBlockPadding;
                    break;

                case "velneNex.Umbrella.Views.Controls.PluralityChooser.TextTrimming":
                xamlMember = new XamlMember(this,  "TextTrimming",  "Windows.UI.Xaml.TextTrimming");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PluralityChooser" );
                    xamlMember.Getter = get_206_PluralityChooser_TextTrimming;
                    xamlMember.Setter = set_206_PluralityChooser_TextTrimming;
                    break;

                case "velneNex.Umbrella.Views.Controls.PopupEx.IsOpen":
                xamlMember = new XamlMember(this,  "IsOpen",  "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.PopupEx" );
                    xamlMember.Getter = get_207_PopupEx_IsOpen;
                    xamlMember.Setter = set_207_PopupEx_IsOpen;
                    break;

                case "velneNex.Umbrella.Views.Controls.SemanticZoomEx.ZoomedOutView":
                xamlMember = new XamlMember(this,  "ZoomedOutView",  "Windows.UI.Xaml.UIElement");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.SemanticZoomEx" );
                    xamlMember.Getter = get_208_SemanticZoomEx_ZoomedOutView;
                    xamlMember.Setter = set_208_SemanticZoomEx_ZoomedOutView;
                    break;

                case "velneNex.Umbrella.Views.Controls.SemanticZoomEx.ZoomedInView":
                xamlMember = new XamlMember(this,  "ZoomedInView",  "Windows.UI.Xaml.UIElement");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.SemanticZoomEx" );
                    xamlMember.Getter = get_209_SemanticZoomEx_ZoomedInView;
                    xamlMember.Setter = set_209_SemanticZoomEx_ZoomedInView;
                    break;

                case "velneNex.Umbrella.Views.Controls.SemanticZoomEx.ZoomingScrollViewerName":
                xamlMember = new XamlMember(this,  "ZoomingScrollViewerName",  "String");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.SemanticZoomEx" );
                    xamlMember.Getter = get_210_SemanticZoomEx_ZoomingScrollViewerName;
                    xamlMember.Setter = set_210_SemanticZoomEx_ZoomingScrollViewerName;
                    break;

                case "velneNex.Umbrella.Views.Controls.ZoomOutViewEx.ListViewBaseToBeUsed":
                xamlMember = new XamlMember(this,  "ListViewBaseToBeUsed",  "Windows.UI.Xaml.Controls.ListViewBase");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.ZoomOutViewEx" );
                    xamlMember.Getter = get_211_ZoomOutViewEx_ListViewBaseToBeUsed;
                    xamlMember.Setter = set_211_ZoomOutViewEx_ListViewBaseToBeUsed;
                    break;

                case "velneNex.Umbrella.Views.Controls.ZoomViewExBase.IsActiveView":
                xamlMember = new XamlMember(this,  "IsActiveView",  "Boolean");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.ZoomViewExBase" );
                    xamlMember.Getter = get_212_ZoomViewExBase_IsActiveView;
                    xamlMember.Setter = set_212_ZoomViewExBase_IsActiveView;
                    break;

                case "velneNex.Umbrella.Views.Controls.ZoomViewExBase.IsZoomedInView":
                xamlMember = new XamlMember(this,  "IsZoomedInView",  "Boolean");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.ZoomViewExBase" );
                    xamlMember.Getter = get_213_ZoomViewExBase_IsZoomedInView;
                    xamlMember.Setter = set_213_ZoomViewExBase_IsZoomedInView;
                    break;

                case "velneNex.Umbrella.Views.Controls.ZoomViewExBase.SemanticZoomOwner":
                xamlMember = new XamlMember(this,  "SemanticZoomOwner",  "Windows.UI.Xaml.Controls.SemanticZoom");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.ZoomViewExBase" );
                    xamlMember.Getter = get_214_ZoomViewExBase_SemanticZoomOwner;
                    xamlMember.Setter = set_214_ZoomViewExBase_SemanticZoomOwner;
                    break;

                case "velneNex.Umbrella.Views.Controls.ZoomInViewEx.ZoomingScrollViewerName":
                xamlMember = new XamlMember(this,  "ZoomingScrollViewerName",  "String");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.ZoomInViewEx" );
                    xamlMember.Getter = get_215_ZoomInViewEx_ZoomingScrollViewerName;
                    xamlMember.Setter = set_215_ZoomInViewEx_ZoomingScrollViewerName;
                    break;

                case "velneNex.Umbrella.Views.Controls.ZoomViewExBase.ListViewBaseToBeUsed":
                xamlMember = new XamlMember(this,  "ListViewBaseToBeUsed",  "Windows.UI.Xaml.Controls.ListViewBase");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.ZoomViewExBase" );
                    xamlMember.Getter = get_216_ZoomViewExBase_ListViewBaseToBeUsed;
                    xamlMember.Setter = set_216_ZoomViewExBase_ListViewBaseToBeUsed;
                    break;

                case "velneNex.Umbrella.Views.Controls.Settings.SettingsPanel.SettingsCharmService":
                xamlMember = new XamlMember(this,  "SettingsCharmService",  "velneNex.Umbrella.WinRT.Utilities.Services.SettingsCharm.ISettingsCharmService");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.Settings.SettingsPanel" );
                    xamlMember.Getter = get_217_SettingsPanel_SettingsCharmService;
                    xamlMember.Setter = set_217_SettingsPanel_SettingsCharmService;
                    break;

                case "velneNex.Umbrella.Views.Controls.Settings.SettingsPanel.ContentTemplate":
                xamlMember = new XamlMember(this,  "ContentTemplate",  "Windows.UI.Xaml.DataTemplate");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.Settings.SettingsPanel" );
                    xamlMember.Getter = get_218_SettingsPanel_ContentTemplate;
                    xamlMember.Setter = set_218_SettingsPanel_ContentTemplate;
                    break;

                case "velneNex.Umbrella.Views.Controls.Status.StatusAggregator.Model":
                xamlMember = new XamlMember(this,  "Model",  "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.Status.StatusAggregator" );
                    xamlMember.Getter = get_219_StatusAggregator_Model;
                    xamlMember.Setter = set_219_StatusAggregator_Model;
                    break;

                case "velneNex.Umbrella.Views.Controls.Status.StatusAggregator.IsBusy":
                xamlMember = new XamlMember(this,  "IsBusy",  "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.Status.StatusAggregator" );
                    xamlMember.Getter = get_220_StatusAggregator_IsBusy;
                    xamlMember.SetIsReadOnly();
                    break;

                case "velneNex.Umbrella.Views.Converters.FromNullableBoolToVisibilityConverter.VisibilityIfTrue":
                xamlMember = new XamlMember(this,  "VisibilityIfTrue",  "velneNex.Umbrella.Views.Converters.VisibilityIfTrue");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Converters.FromNullableBoolToVisibilityConverter" );
                    xamlMember.Getter = get_221_FromNullableBoolToVisibilityConverter_VisibilityIfTrue;
                    xamlMember.Setter = set_221_FromNullableBoolToVisibilityConverter_VisibilityIfTrue;
                    break;

                case "velneNex.Umbrella.Views.Controls.StructuredContentPresenter.Source":
                xamlMember = new XamlMember(this,  "Source",  "velneNex.Umbrella.Presentation.StructuredContent.IStructuredContentSource");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.StructuredContentPresenter" );
                    xamlMember.Getter = get_222_StructuredContentPresenter_Source;
                    xamlMember.Setter = set_222_StructuredContentPresenter_Source;
                    break;

                case "velneNex.Umbrella.Views.Controls.StructuredContentPresenter.PoolingEnabled":
                xamlMember = new XamlMember(this,  "PoolingEnabled",  "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.StructuredContentPresenter" );
                    xamlMember.Getter = get_223_StructuredContentPresenter_PoolingEnabled;
                    xamlMember.Setter = set_223_StructuredContentPresenter_PoolingEnabled;
                    break;

                case "velneNex.Umbrella.Views.Controls.StructuredContentPresenter.TemplatesFile":
                xamlMember = new XamlMember(this,  "TemplatesFile",  "System.Uri");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.StructuredContentPresenter" );
                    xamlMember.Getter = get_224_StructuredContentPresenter_TemplatesFile;
                    xamlMember.Setter = set_224_StructuredContentPresenter_TemplatesFile;
                    break;

                case "velneNex.Umbrella.Views.Controls.StructuredContentPresenter.ContentPresenterControl":
                xamlMember = new XamlMember(this,  "ContentPresenterControl",  "Boolean");
                    xamlMember.SetTargetTypeName( "Windows.UI.Xaml.DependencyObject");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.SetIsAttachable();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.StructuredContentPresenter" );
                    xamlMember.Getter = get_225_StructuredContentPresenter_ContentPresenterControl;
                    xamlMember.Setter = set_225_StructuredContentPresenter_ContentPresenterControl;
                    break;

                case "velneNex.Umbrella.Views.Controls.StructuredContentPresenter.ControlsAsValue":
                xamlMember = new XamlMember(this,  "ControlsAsValue",  "Boolean");
                    xamlMember.SetTargetTypeName( "Windows.UI.Xaml.DependencyObject");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.SetIsAttachable();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.StructuredContentPresenter" );
                    xamlMember.Getter = get_226_StructuredContentPresenter_ControlsAsValue;
                    xamlMember.Setter = set_226_StructuredContentPresenter_ControlsAsValue;
                    break;

                case "velneNex.Umbrella.Views.Controls.TabControl.Items":
                xamlMember = new XamlMember(this,  "Items",  "System.Collections.ObjectModel.ObservableCollection`1<velneNex.Umbrella.Views.Controls.TabControlItem>");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.TabControl" );
                    xamlMember.Getter = get_227_TabControl_Items;
                    xamlMember.Setter = set_227_TabControl_Items;
                    break;

                case "velneNex.Umbrella.Views.Controls.TabControlItem.ContentTemplate":
                xamlMember = new XamlMember(this,  "ContentTemplate",  "Windows.UI.Xaml.DataTemplate");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.TabControlItem" );
                    xamlMember.Getter = get_228_TabControlItem_ContentTemplate;
                    xamlMember.Setter = set_228_TabControlItem_ContentTemplate;
                    break;

                case "velneNex.Umbrella.Views.Controls.TabControlItem.Content":
                xamlMember = new XamlMember(this,  "Content",  "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.TabControlItem" );
                    xamlMember.Getter = get_229_TabControlItem_Content;
                    xamlMember.Setter = set_229_TabControlItem_Content;
                    break;

                case "velneNex.Umbrella.Views.Controls.TabControlItem.Header":
                xamlMember = new XamlMember(this,  "Header",  "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.TabControlItem" );
                    xamlMember.Getter = get_230_TabControlItem_Header;
                    xamlMember.Setter = set_230_TabControlItem_Header;
                    break;

                case "velneNex.Umbrella.Views.Controls.TabControlItem.HeaderTemplate":
                xamlMember = new XamlMember(this,  "HeaderTemplate",  "Windows.UI.Xaml.DataTemplate");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.TabControlItem" );
                    xamlMember.Getter = get_231_TabControlItem_HeaderTemplate;
                    xamlMember.Setter = set_231_TabControlItem_HeaderTemplate;
                    break;

                case "velneNex.Umbrella.Views.Controls.TabControlItem.Visibility":
                xamlMember = new XamlMember(this,  "Visibility",  "Windows.UI.Xaml.Visibility");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.TabControlItem" );
                    xamlMember.Getter = get_232_TabControlItem_Visibility;
                    xamlMember.Setter = set_232_TabControlItem_Visibility;
                    break;

                case "velneNex.Umbrella.Views.Controls.TabControl.ItemHeaderContainerStyle":
                xamlMember = new XamlMember(this,  "ItemHeaderContainerStyle",  "Windows.UI.Xaml.Style");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.TabControl" );
                    xamlMember.Getter = get_233_TabControl_ItemHeaderContainerStyle;
                    xamlMember.Setter = set_233_TabControl_ItemHeaderContainerStyle;
                    break;

                case "velneNex.Umbrella.Views.Controls.TabControl.SelectedIndex":
                xamlMember = new XamlMember(this,  "SelectedIndex",  "Int32");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.TabControl" );
                    xamlMember.Getter = get_234_TabControl_SelectedIndex;
                    xamlMember.Setter = set_234_TabControl_SelectedIndex;
                    break;

                case "velneNex.Umbrella.Views.Controls.TabControl.SelectedItem":
                xamlMember = new XamlMember(this,  "SelectedItem",  "velneNex.Umbrella.Views.Controls.TabControlItem");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.TabControl" );
                    xamlMember.Getter = get_235_TabControl_SelectedItem;
                    xamlMember.Setter = set_235_TabControl_SelectedItem;
                    break;

                case "velneNex.Umbrella.Views.Controls.WatermarkedTextBox.WatermarkStyle":
                xamlMember = new XamlMember(this,  "WatermarkStyle",  "Windows.UI.Xaml.Style");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.WatermarkedTextBox" );
                    xamlMember.Getter = get_236_WatermarkedTextBox_WatermarkStyle;
                    xamlMember.Setter = set_236_WatermarkedTextBox_WatermarkStyle;
                    break;

                case "velneNex.Umbrella.Views.Controls.WatermarkedTextBox.Watermark":
                xamlMember = new XamlMember(this,  "Watermark",  "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.WatermarkedTextBox" );
                    xamlMember.Getter = get_237_WatermarkedTextBox_Watermark;
                    xamlMember.Setter = set_237_WatermarkedTextBox_Watermark;
                    break;

                case "velneNex.Umbrella.Presentation.Light.ViewModelBase.View":
                xamlMember = new XamlMember(this,  "View",  "System.Threading.Tasks.Task`1<velneNex.Umbrella.Presentation.Light.IView>");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Presentation.Light.ViewModelBase" );
                    xamlMember.Getter = get_238_ViewModelBase_View;
                    xamlMember.SetIsReadOnly();
                    break;

                case "velneNex.Umbrella.Presentation.Light.ViewModelBase.Subscriptions":
                xamlMember = new XamlMember(this,  "Subscriptions",  "System.Reactive.Disposables.CompositeDisposable");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Presentation.Light.ViewModelBase" );
                    xamlMember.Getter = get_239_ViewModelBase_Subscriptions;
                    xamlMember.SetIsReadOnly();
                    break;

                case "velneNex.Umbrella.Presentation.Light.ViewModelBase.CancellationToken":
                xamlMember = new XamlMember(this,  "CancellationToken",  "System.Threading.CancellationToken");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Presentation.Light.ViewModelBase" );
                    xamlMember.Getter = get_240_ViewModelBase_CancellationToken;
                    xamlMember.SetIsReadOnly();
                    break;

                case "velneNex.Umbrella.Presentation.Light.ViewModelBase.ServiceLocator":
                xamlMember = new XamlMember(this,  "ServiceLocator",  "Microsoft.Practices.ServiceLocation.IServiceLocator");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Presentation.Light.ViewModelBase" );
                    xamlMember.Getter = get_241_ViewModelBase_ServiceLocator;
                    xamlMember.Setter = set_241_ViewModelBase_ServiceLocator;
                    break;

                case "velneNex.Umbrella.Presentation.Light.ViewModelBase.ThreadPoolScheduler":
                xamlMember = new XamlMember(this,  "ThreadPoolScheduler",  "System.Reactive.Concurrency.IScheduler");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Presentation.Light.ViewModelBase" );
                    xamlMember.Getter = get_242_ViewModelBase_ThreadPoolScheduler;
                    xamlMember.SetIsReadOnly();
                    break;

                case "velneNex.Umbrella.Presentation.Light.ViewModelBase.Name":
                xamlMember = new XamlMember(this,  "Name",  "String");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Presentation.Light.ViewModelBase" );
                    xamlMember.Getter = get_243_ViewModelBase_Name;
                    xamlMember.Setter = set_243_ViewModelBase_Name;
                    break;

                case "velneNex.Umbrella.Presentation.Light.ViewModelBase.IsReady":
                xamlMember = new XamlMember(this,  "IsReady",  "Boolean");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Presentation.Light.ViewModelBase" );
                    xamlMember.Getter = get_244_ViewModelBase_IsReady;
                    xamlMember.SetIsReadOnly();
                    break;

                case "velneNex.Umbrella.Views.UI.Xaml.GenericContainer.TemplateId":
                xamlMember = new XamlMember(this,  "TemplateId",  "Int32");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.UI.Xaml.GenericContainer" );
                    xamlMember.Getter = get_245_GenericContainer_TemplateId;
                    xamlMember.Setter = set_245_GenericContainer_TemplateId;
                    break;

                case "velneNex.Umbrella.Views.Panels.StrategyRegistration.StateCondition":
                xamlMember = new XamlMember(this,  "StateCondition",  "String");
                    xamlMember.SetTargetTypeName( "velneNex.Umbrella.Views.Panels.Strategies.LayoutStrategyBase");
                    xamlMember.SetIsAttachable();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Panels.StrategyRegistration" );
                    xamlMember.Getter = get_246_StrategyRegistration_StateCondition;
                    xamlMember.Setter = set_246_StrategyRegistration_StateCondition;
                    break;

                case "velneNex.Umbrella.Views.Controls.DataContextValue.Data":
                xamlMember = new XamlMember(this,  "Data",  "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.DataContextValue" );
                    xamlMember.Getter = get_247_DataContextValue_Data;
                    xamlMember.Setter = set_247_DataContextValue_Data;
                    break;

                case "velneNex.Umbrella.Views.Controls.DataContextValue.Parent":
                xamlMember = new XamlMember(this,  "Parent",  "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.DataContextValue" );
                    xamlMember.Getter = get_248_DataContextValue_Parent;
                    xamlMember.Setter = set_248_DataContextValue_Parent;
                    break;

                case "velneNex.Umbrella.Views.Controls.DataContextValue.Error":
                xamlMember = new XamlMember(this,  "Error",  "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.DataContextValue" );
                    xamlMember.Getter = get_249_DataContextValue_Error;
                    xamlMember.Setter = set_249_DataContextValue_Error;
                    break;

                case "velneNex.Umbrella.Views.Controls.DataContextValue.Presenter":
                xamlMember = new XamlMember(this,  "Presenter",  "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.DataContextValue" );
                    xamlMember.Getter = get_250_DataContextValue_Presenter;
                    xamlMember.Setter = set_250_DataContextValue_Presenter;
                    break;

                case "velneNex.Umbrella.Views.Controls.StructuredContentDataContext.Index":
                xamlMember = new XamlMember(this,  "Index",  "Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.StructuredContentDataContext" );
                    xamlMember.Getter = get_251_StructuredContentDataContext_Index;
                    xamlMember.Setter = set_251_StructuredContentDataContext_Index;
                    break;

                case "velneNex.Umbrella.Views.Controls.StructuredContentDataContext.Label":
                xamlMember = new XamlMember(this,  "Label",  "String");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.StructuredContentDataContext" );
                    xamlMember.Getter = get_252_StructuredContentDataContext_Label;
                    xamlMember.Setter = set_252_StructuredContentDataContext_Label;
                    break;

                case "velneNex.Umbrella.Views.Controls.StructuredContentDataContext.Value":
                xamlMember = new XamlMember(this,  "Value",  "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.StructuredContentDataContext" );
                    xamlMember.Getter = get_253_StructuredContentDataContext_Value;
                    xamlMember.Setter = set_253_StructuredContentDataContext_Value;
                    break;

                case "velneNex.Umbrella.Views.Controls.StructuredContentDataContext.Reference":
                xamlMember = new XamlMember(this,  "Reference",  "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.StructuredContentDataContext" );
                    xamlMember.Getter = get_254_StructuredContentDataContext_Reference;
                    xamlMember.Setter = set_254_StructuredContentDataContext_Reference;
                    break;

                case "velneNex.Umbrella.Views.Controls.StructuredContentDataContext.IsEnabled":
                xamlMember = new XamlMember(this,  "IsEnabled",  "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.StructuredContentDataContext" );
                    xamlMember.Getter = get_255_StructuredContentDataContext_IsEnabled;
                    xamlMember.Setter = set_255_StructuredContentDataContext_IsEnabled;
                    break;

                case "velneNex.Umbrella.Views.Controls.StructuredContentDataContext.Warnings":
                xamlMember = new XamlMember(this,  "Warnings",  "String[]");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.StructuredContentDataContext" );
                    xamlMember.Getter = get_256_StructuredContentDataContext_Warnings;
                    xamlMember.Setter = set_256_StructuredContentDataContext_Warnings;
                    break;

                case "velneNex.Umbrella.Views.Controls.StructuredContentDataContext.Warning":
                xamlMember = new XamlMember(this,  "Warning",  "String");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.StructuredContentDataContext" );
                    xamlMember.Getter = get_257_StructuredContentDataContext_Warning;
                    xamlMember.Setter = set_257_StructuredContentDataContext_Warning;
                    break;

                case "velneNex.Umbrella.Views.Controls.StructuredContentDataContext.ContextualCommand":
                xamlMember = new XamlMember(this,  "ContextualCommand",  "System.Windows.Input.ICommand");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.StructuredContentDataContext" );
                    xamlMember.Getter = get_258_StructuredContentDataContext_ContextualCommand;
                    xamlMember.Setter = set_258_StructuredContentDataContext_ContextualCommand;
                    break;

                case "velneNex.Umbrella.Views.Controls.StructuredContentDataContext.Errors":
                xamlMember = new XamlMember(this,  "Errors",  "String[]");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.StructuredContentDataContext" );
                    xamlMember.Getter = get_259_StructuredContentDataContext_Errors;
                    xamlMember.Setter = set_259_StructuredContentDataContext_Errors;
                    break;

                case "velneNex.Umbrella.Views.Controls.StructuredContentDataContext.Error":
                xamlMember = new XamlMember(this,  "Error",  "String");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.StructuredContentDataContext" );
                    xamlMember.Getter = get_260_StructuredContentDataContext_Error;
                    xamlMember.Setter = set_260_StructuredContentDataContext_Error;
                    break;

                case "velneNex.Umbrella.Views.Controls.StructuredContentDataContext.Field":
                xamlMember = new XamlMember(this,  "Field",  "velneNex.Umbrella.Presentation.StructuredContent.Fields.IContentFieldBase");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.StructuredContentDataContext" );
                    xamlMember.Getter = get_261_StructuredContentDataContext_Field;
                    xamlMember.SetIsReadOnly();
                    break;

                case "velneNex.Umbrella.Views.Controls.StructuredContentDataContext.IsReadOnly":
                xamlMember = new XamlMember(this,  "IsReadOnly",  "Boolean");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.StructuredContentDataContext" );
                    xamlMember.Getter = get_262_StructuredContentDataContext_IsReadOnly;
                    xamlMember.SetIsReadOnly();
                    break;

                case "velneNex.Umbrella.Views.Controls.StructuredContentDataContext.IsField":
                xamlMember = new XamlMember(this,  "IsField",  "Boolean");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.StructuredContentDataContext" );
                    xamlMember.Getter = get_263_StructuredContentDataContext_IsField;
                    xamlMember.SetIsReadOnly();
                    break;

                case "velneNex.Umbrella.Views.Controls.StructuredContentDataContext.Name":
                xamlMember = new XamlMember(this,  "Name",  "String");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.StructuredContentDataContext" );
                    xamlMember.Getter = get_264_StructuredContentDataContext_Name;
                    xamlMember.SetIsReadOnly();
                    break;

                case "velneNex.Umbrella.Views.Controls.StructuredContentDataContext.ValidationState":
                xamlMember = new XamlMember(this,  "ValidationState",  "velneNex.Umbrella.Presentation.PageState.IEnumObservableSource");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.StructuredContentDataContext" );
                    xamlMember.Getter = get_265_StructuredContentDataContext_ValidationState;
                    xamlMember.SetIsReadOnly();
                    break;

                case "velneNex.Umbrella.Views.Controls.VirtualizingPanel.ItemsControlRecyclingPresenter.VirtualizerId":
                xamlMember = new XamlMember(this,  "VirtualizerId",  "String");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.VirtualizingPanel.ItemsControlRecyclingPresenter" );
                    xamlMember.Getter = get_266_ItemsControlRecyclingPresenter_VirtualizerId;
                    xamlMember.Setter = set_266_ItemsControlRecyclingPresenter_VirtualizerId;
                    break;

                case "velneNex.Umbrella.Views.Controls.VirtualizingPanel.RecyclingManager.ItemTemplate":
                xamlMember = new XamlMember(this,  "ItemTemplate",  "Windows.UI.Xaml.DataTemplate");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.VirtualizingPanel.RecyclingManager" );
                    xamlMember.Getter = get_267_RecyclingManager_ItemTemplate;
                    xamlMember.Setter = set_267_RecyclingManager_ItemTemplate;
                    break;

                case "velneNex.Umbrella.Views.Controls.VirtualizingPanel.RecyclingManager.ItemTemplateSelector":
                xamlMember = new XamlMember(this,  "ItemTemplateSelector",  "Windows.UI.Xaml.Controls.DataTemplateSelector");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.VirtualizingPanel.RecyclingManager" );
                    xamlMember.Getter = get_268_RecyclingManager_ItemTemplateSelector;
                    xamlMember.Setter = set_268_RecyclingManager_ItemTemplateSelector;
                    break;

                case "velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.StackStrategy.LengthProvider":
                xamlMember = new XamlMember(this,  "LengthProvider",  "velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.Wrap.IItemLengthProvider");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.StackStrategy" );
                    xamlMember.Getter = get_269_StackStrategy_LengthProvider;
                    xamlMember.Setter = set_269_StackStrategy_LengthProvider;
                    break;

                case "velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.StackStrategy.Orientation":
                xamlMember = new XamlMember(this,  "Orientation",  "Windows.UI.Xaml.Controls.Orientation");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.StackStrategy" );
                    xamlMember.Getter = get_270_StackStrategy_Orientation;
                    xamlMember.Setter = set_270_StackStrategy_Orientation;
                    break;

                case "velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.StackStrategy.InterElementSpace":
                xamlMember = new XamlMember(this,  "InterElementSpace",  "Double");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.StackStrategy" );
                    xamlMember.Getter = get_271_StackStrategy_InterElementSpace;
                    xamlMember.Setter = set_271_StackStrategy_InterElementSpace;
                    break;

                case "velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.WrapStrategy.LineProvider":
                xamlMember = new XamlMember(this,  "LineProvider",  "velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.Wrap.IItemsLineProvider");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.WrapStrategy" );
                    xamlMember.Getter = get_272_WrapStrategy_LineProvider;
                    xamlMember.Setter = set_272_WrapStrategy_LineProvider;
                    break;

                case "velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.WrapStrategy.Orientation":
                xamlMember = new XamlMember(this,  "Orientation",  "Windows.UI.Xaml.Controls.Orientation");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.WrapStrategy" );
                    xamlMember.Getter = get_273_WrapStrategy_Orientation;
                    xamlMember.Setter = set_273_WrapStrategy_Orientation;
                    break;

                case "velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.WrapStrategy.LineThickness":
                xamlMember = new XamlMember(this,  "LineThickness",  "Double");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.WrapStrategy" );
                    xamlMember.Getter = get_274_WrapStrategy_LineThickness;
                    xamlMember.Setter = set_274_WrapStrategy_LineThickness;
                    break;

                case "velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.WrapStrategy.InterLineSpace":
                xamlMember = new XamlMember(this,  "InterLineSpace",  "Double");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.WrapStrategy" );
                    xamlMember.Getter = get_275_WrapStrategy_InterLineSpace;
                    xamlMember.Setter = set_275_WrapStrategy_InterLineSpace;
                    break;

                case "velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.Wrap.SimpleItemsLineProvider.LengthProvider":
                xamlMember = new XamlMember(this,  "LengthProvider",  "velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.Wrap.IItemLengthProvider");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.Wrap.SimpleItemsLineProvider" );
                    xamlMember.Getter = get_276_SimpleItemsLineProvider_LengthProvider;
                    xamlMember.Setter = set_276_SimpleItemsLineProvider_LengthProvider;
                    break;

                case "velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.Wrap.SimpleItemsLineProvider.InterElementSpace":
                xamlMember = new XamlMember(this,  "InterElementSpace",  "Double");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.Wrap.SimpleItemsLineProvider" );
                    xamlMember.Getter = get_277_SimpleItemsLineProvider_InterElementSpace;
                    xamlMember.Setter = set_277_SimpleItemsLineProvider_InterElementSpace;
                    break;

                case "velneNex.Umbrella.Views.Behaviors.MultiSources.InjectedItemInfo.Parent":
                xamlMember = new XamlMember(this,  "Parent",  "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Behaviors.MultiSources.InjectedItemInfo" );
                    xamlMember.Getter = get_278_InjectedItemInfo_Parent;
                    xamlMember.Setter = set_278_InjectedItemInfo_Parent;
                    break;

                case "velneNex.Umbrella.Views.Behaviors.MultiSources.InjectedItemInfo.Number":
                xamlMember = new XamlMember(this,  "Number",  "Int32");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Behaviors.MultiSources.InjectedItemInfo" );
                    xamlMember.Getter = get_279_InjectedItemInfo_Number;
                    xamlMember.Setter = set_279_InjectedItemInfo_Number;
                    break;

                case "velneNex.Umbrella.Views.Behaviors.MultiSources.InjectedItemInfo.OuterIndex":
                xamlMember = new XamlMember(this,  "OuterIndex",  "Int32");
                    xamlUserType = (XamlUserType)this.GetXamlTypeByName( "velneNex.Umbrella.Views.Behaviors.MultiSources.InjectedItemInfo" );
                    xamlMember.Getter = get_280_InjectedItemInfo_OuterIndex;
                    xamlMember.Setter = set_280_InjectedItemInfo_OuterIndex;
                    break;

            }
            return xamlMember;
        }
    }
}

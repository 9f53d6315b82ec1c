namespace Solridex.Solridex_WPA81_XamlTypeInfo
{
    using System;

    internal partial class XamlTypeInfoProvider
    {
        private object get_1059_NotificationsData_Feed(object instance)
        {
            return ((global::Solridex.Business.Contracts.NotificationsData)instance).Feed;
        }
        private object get_1060_NotificationsData_HasMore(object instance)
        {
            return ((global::Solridex.Business.Contracts.NotificationsData)instance).HasMore;
        }
        private object get_1061_NotificationsData_Unread(object instance)
        {
            return ((global::Solridex.Business.Contracts.NotificationsData)instance).Unread;
        }
        private object get_1062_NotificationsData_UnreadTotal(object instance)
        {
            return ((global::Solridex.Business.Contracts.NotificationsData)instance).UnreadTotal;
        }
        private object get_1063_NotificationsData_NextUrl(object instance)
        {
            return ((global::Solridex.Business.Contracts.NotificationsData)instance).NextUrl;
        }
        private object get_1064_NotificationsData_Total(object instance)
        {
            return ((global::Solridex.Business.Contracts.NotificationsData)instance).Total;
        }
        private object get_1065_ParagraphData_Id(object instance)
        {
            return ((global::Solridex.Business.Contracts.ParagraphData)instance).Id;
        }
        private object get_1066_ParagraphData_CommentCount(object instance)
        {
            return ((global::Solridex.Business.Contracts.ParagraphData)instance).CommentCount;
        }
        private object get_1067_ParagraphsData_Paragraphs(object instance)
        {
            return ((global::Solridex.Business.Contracts.ParagraphsData)instance).Paragraphs;
        }
        private object get_1068_PreferredCategoryData_Id(object instance)
        {
            return ((global::Solridex.Business.Contracts.PreferredCategoryData)instance).Id;
        }
        private object get_1069_PreferredCategoryData_Name(object instance)
        {
            return ((global::Solridex.Business.Contracts.PreferredCategoryData)instance).Name;
        }
        private object get_1070_PreferredCategoryData_NameEnglish(object instance)
        {
            return ((global::Solridex.Business.Contracts.PreferredCategoryData)instance).NameEnglish;
        }
        private object get_1071_ReadingListsData_Lists(object instance)
        {
            return ((global::Solridex.Business.Contracts.ReadingListsData)instance).Lists;
        }
        private object get_1072_ReadingListsData_Total(object instance)
        {
            return ((global::Solridex.Business.Contracts.ReadingListsData)instance).Total;
        }
        private object get_1073_ReadingListsData_NextUrl(object instance)
        {
            return ((global::Solridex.Business.Contracts.ReadingListsData)instance).NextUrl;
        }
        private object get_1074_ReadingPositionData_PartId(object instance)
        {
            return ((global::Solridex.Business.Contracts.ReadingPositionData)instance).PartId;
        }
        private object get_1075_ReadingPositionData_Position(object instance)
        {
            return ((global::Solridex.Business.Contracts.ReadingPositionData)instance).Position;
        }
        private object get_1076_ReadingPositionData_LastReadDateString(object instance)
        {
            return ((global::Solridex.Business.Contracts.ReadingPositionData)instance).LastReadDateString;
        }
        private object get_1077_ReadingPositionData_LastReadDate(object instance)
        {
            return ((global::Solridex.Business.Contracts.ReadingPositionData)instance).LastReadDate;
        }
        private object get_1078_RecommendedSearchTermsData_SearchTerms(object instance)
        {
            return ((global::Solridex.Business.Contracts.RecommendedSearchTermsData)instance).SearchTerms;
        }
        private object get_1079_RecommendedSearchTermsData_Total(object instance)
        {
            return ((global::Solridex.Business.Contracts.RecommendedSearchTermsData)instance).Total;
        }
        private object get_1080_ResponseErrorData_IsSimpleMessage(object instance)
        {
            return ((global::Solridex.Business.Contracts.ResponseErrorData)instance).IsSimpleMessage;
        }
        private object get_1081_ResponseErrorData_Message(object instance)
        {
            return ((global::Solridex.Business.Contracts.ResponseErrorData)instance).Message;
        }
        private object get_1082_ResponseErrorData_Code(object instance)
        {
            return ((global::Solridex.Business.Contracts.ResponseErrorData)instance).Code;
        }
        private object get_1083_ResponseErrorData_ErrorType(object instance)
        {
            return ((global::Solridex.Business.Contracts.ResponseErrorData)instance).ErrorType;
        }
        private object get_1084_ResponseErrorData_ErrorCode(object instance)
        {
            return ((global::Solridex.Business.Contracts.ResponseErrorData)instance).ErrorCode;
        }
        private object get_1085_ShowData_IsTitleVisible(object instance)
        {
            return ((global::Solridex.Business.Contracts.ShowData)instance).IsTitleVisible;
        }
        private object get_1086_ShowData_IsCategoriesVisible(object instance)
        {
            return ((global::Solridex.Business.Contracts.ShowData)instance).IsCategoriesVisible;
        }
        private object get_1087_ShowData_IsMoreVisible(object instance)
        {
            return ((global::Solridex.Business.Contracts.ShowData)instance).IsMoreVisible;
        }
        private object get_1088_ShowData_IsReadCountVisible(object instance)
        {
            return ((global::Solridex.Business.Contracts.ShowData)instance).IsReadCountVisible;
        }
        private object get_1089_ShowData_IsVoteCountVisible(object instance)
        {
            return ((global::Solridex.Business.Contracts.ShowData)instance).IsVoteCountVisible;
        }
        private object get_1090_StoriesData_ReadingListId(object instance)
        {
            return ((global::Solridex.Business.Contracts.StoriesData)instance).ReadingListId;
        }
        private object get_1091_StoriesData_ReadingListName(object instance)
        {
            return ((global::Solridex.Business.Contracts.StoriesData)instance).ReadingListName;
        }
        private object get_1092_StoriesData_Stories(object instance)
        {
            return ((global::Solridex.Business.Contracts.StoriesData)instance).Stories;
        }
        private object get_1093_StoriesData_Total(object instance)
        {
            return ((global::Solridex.Business.Contracts.StoriesData)instance).Total;
        }
        private object get_1094_StoriesData_Filter(object instance)
        {
            return ((global::Solridex.Business.Contracts.StoriesData)instance).Filter;
        }
        private object get_1095_StoriesData_Categories(object instance)
        {
            return ((global::Solridex.Business.Contracts.StoriesData)instance).Categories;
        }
        private object get_1096_StoriesData_Tags(object instance)
        {
            return ((global::Solridex.Business.Contracts.StoriesData)instance).Tags;
        }
        private object get_1097_TagData_Count(object instance)
        {
            return ((global::Solridex.Business.Contracts.TagData)instance).Count;
        }
        private object get_1098_TagData_Id(object instance)
        {
            return ((global::Solridex.Business.Contracts.TagData)instance).Id;
        }
        private object get_1099_TagData_Name(object instance)
        {
            return ((global::Solridex.Business.Contracts.TagData)instance).Name;
        }
        private object get_1100_StoriesData_NextUrl(object instance)
        {
            return ((global::Solridex.Business.Contracts.StoriesData)instance).NextUrl;
        }
        private object get_1101_StoryTextUrlData_Text(object instance)
        {
            return ((global::Solridex.Business.Contracts.StoryTextUrlData)instance).Text;
        }
        private object get_1102_StoryTextUrlData_RefreshToken(object instance)
        {
            return ((global::Solridex.Business.Contracts.StoryTextUrlData)instance).RefreshToken;
        }
        private object get_1103_TagsData_NextUrl(object instance)
        {
            return ((global::Solridex.Business.Contracts.TagsData)instance).NextUrl;
        }
        private object get_1104_TagsData_Tags(object instance)
        {
            return ((global::Solridex.Business.Contracts.TagsData)instance).Tags;
        }
        private object get_1105_SupportTreeData_ZendeskFields(object instance)
        {
            return ((global::Solridex.Business.Contracts.SupportTreeData)instance).ZendeskFields;
        }
        private object get_1106_SupportTreeData_Flows(object instance)
        {
            return ((global::Solridex.Business.Contracts.SupportTreeData)instance).Flows;
        }
        private object get_1107_UpdateImageResultData_IsSucceed(object instance)
        {
            return ((global::Solridex.Business.Contracts.UpdateImageResultData)instance).IsSucceed;
        }
        private object get_1108_UploadImageOperationResultData_Count(object instance)
        {
            return ((global::Solridex.Business.Contracts.UploadImageOperationResultData)instance).Count;
        }
        private object get_1109_UploadImageOperationResultData_Urls(object instance)
        {
            return ((global::Solridex.Business.Contracts.UploadImageOperationResultData)instance).Urls;
        }
        private object get_1110_UploadImageOperationResultData_Widths(object instance)
        {
            return ((global::Solridex.Business.Contracts.UploadImageOperationResultData)instance).Widths;
        }
        private object get_1111_UploadImageOperationResultData_Heights(object instance)
        {
            return ((global::Solridex.Business.Contracts.UploadImageOperationResultData)instance).Heights;
        }
        private object get_1112_UploadStoryCoverResultData_Cover(object instance)
        {
            return ((global::Solridex.Business.Contracts.UploadStoryCoverResultData)instance).Cover;
        }
        private object get_1113_UsersData_Users(object instance)
        {
            return ((global::Solridex.Business.Contracts.UsersData)instance).Users;
        }
        private object get_1114_UsersData_Total(object instance)
        {
            return ((global::Solridex.Business.Contracts.UsersData)instance).Total;
        }
        private object get_1115_UsersData_NextUrl(object instance)
        {
            return ((global::Solridex.Business.Contracts.UsersData)instance).NextUrl;
        }
        private object get_1116_VotesData_VoteCount(object instance)
        {
            return ((global::Solridex.Business.Contracts.VotesData)instance).VoteCount;
        }
        private object get_1117_VotesData_IsVoted(object instance)
        {
            return ((global::Solridex.Business.Contracts.VotesData)instance).IsVoted;
        }
        private object get_1118_YoutubeIdData_Kind(object instance)
        {
            return ((global::Solridex.Business.Contracts.YoutubeIdData)instance).Kind;
        }
        private object get_1119_YoutubeIdData_VideoId(object instance)
        {
            return ((global::Solridex.Business.Contracts.YoutubeIdData)instance).VideoId;
        }
        private object get_1120_YoutubeItemData_Kind(object instance)
        {
            return ((global::Solridex.Business.Contracts.YoutubeItemData)instance).Kind;
        }
        private object get_1121_YoutubeItemData_Etag(object instance)
        {
            return ((global::Solridex.Business.Contracts.YoutubeItemData)instance).Etag;
        }
        private object get_1122_YoutubeItemData_Id(object instance)
        {
            return ((global::Solridex.Business.Contracts.YoutubeItemData)instance).Id;
        }
        private object get_1123_YoutubeItemData_Snippet(object instance)
        {
            return ((global::Solridex.Business.Contracts.YoutubeItemData)instance).Snippet;
        }
        private object get_1124_YoutubePageInfoData_TotalResults(object instance)
        {
            return ((global::Solridex.Business.Contracts.YoutubePageInfoData)instance).TotalResults;
        }
        private object get_1125_YoutubePageInfoData_ResultsPerPage(object instance)
        {
            return ((global::Solridex.Business.Contracts.YoutubePageInfoData)instance).ResultsPerPage;
        }
        private object get_1126_YoutubeSearchParamsData_Type(object instance)
        {
            return ((global::Solridex.Business.Contracts.YoutubeSearchParamsData)instance).Type;
        }
        private object get_1127_YoutubeSearchParamsData_Part(object instance)
        {
            return ((global::Solridex.Business.Contracts.YoutubeSearchParamsData)instance).Part;
        }
        private object get_1128_YoutubeSearchParamsData_SafeSearch(object instance)
        {
            return ((global::Solridex.Business.Contracts.YoutubeSearchParamsData)instance).SafeSearch;
        }
        private object get_1129_YoutubeSearchParamsData_QueryString(object instance)
        {
            return ((global::Solridex.Business.Contracts.YoutubeSearchParamsData)instance).QueryString;
        }
        private object get_1130_YoutubeSearchParamsData_MaxResults(object instance)
        {
            return ((global::Solridex.Business.Contracts.YoutubeSearchParamsData)instance).MaxResults;
        }
        private object get_1131_YoutubeSearchParamsData_Key(object instance)
        {
            return ((global::Solridex.Business.Contracts.YoutubeSearchParamsData)instance).Key;
        }
        private object get_1132_YoutubeSearchParamsData_PageToken(object instance)
        {
            return ((global::Solridex.Business.Contracts.YoutubeSearchParamsData)instance).PageToken;
        }
        private object get_1133_YoutubeSearchRequestData_Method(object instance)
        {
            return ((global::Solridex.Business.Contracts.YoutubeSearchRequestData)instance).Method;
        }
        private object get_1134_YoutubeSearchRequestData_Id(object instance)
        {
            return ((global::Solridex.Business.Contracts.YoutubeSearchRequestData)instance).Id;
        }
        private object get_1135_YoutubeSearchRequestData_Jsonrpc(object instance)
        {
            return ((global::Solridex.Business.Contracts.YoutubeSearchRequestData)instance).Jsonrpc;
        }
        private object get_1136_YoutubeSearchRequestData_Params(object instance)
        {
            return ((global::Solridex.Business.Contracts.YoutubeSearchRequestData)instance).Params;
        }
        private object get_1137_YoutubeSearchRequestData_ApiVersion(object instance)
        {
            return ((global::Solridex.Business.Contracts.YoutubeSearchRequestData)instance).ApiVersion;
        }
        private object get_1138_YoutubeSearchResponseData_Id(object instance)
        {
            return ((global::Solridex.Business.Contracts.YoutubeSearchResponseData)instance).Id;
        }
        private object get_1139_YoutubeSearchResponseData_Result(object instance)
        {
            return ((global::Solridex.Business.Contracts.YoutubeSearchResponseData)instance).Result;
        }
        private object get_1140_YoutubeSearchResultData_Kind(object instance)
        {
            return ((global::Solridex.Business.Contracts.YoutubeSearchResultData)instance).Kind;
        }
        private object get_1141_YoutubeSearchResultData_Etag(object instance)
        {
            return ((global::Solridex.Business.Contracts.YoutubeSearchResultData)instance).Etag;
        }
        private object get_1142_YoutubeSearchResultData_NextPageToken(object instance)
        {
            return ((global::Solridex.Business.Contracts.YoutubeSearchResultData)instance).NextPageToken;
        }
        private object get_1143_YoutubeSearchResultData_PageInfo(object instance)
        {
            return ((global::Solridex.Business.Contracts.YoutubeSearchResultData)instance).PageInfo;
        }
        private object get_1144_YoutubeSearchResultData_Items(object instance)
        {
            return ((global::Solridex.Business.Contracts.YoutubeSearchResultData)instance).Items;
        }
        private object get_1145_YoutubeSnippetData_PublishedAt(object instance)
        {
            return ((global::Solridex.Business.Contracts.YoutubeSnippetData)instance).PublishedAt;
        }
        private object get_1146_YoutubeSnippetData_ChannelId(object instance)
        {
            return ((global::Solridex.Business.Contracts.YoutubeSnippetData)instance).ChannelId;
        }
        private object get_1147_YoutubeSnippetData_Title(object instance)
        {
            return ((global::Solridex.Business.Contracts.YoutubeSnippetData)instance).Title;
        }
        private object get_1148_YoutubeSnippetData_SafeTitle(object instance)
        {
            return ((global::Solridex.Business.Contracts.YoutubeSnippetData)instance).SafeTitle;
        }
        private object get_1149_YoutubeSnippetData_Description(object instance)
        {
            return ((global::Solridex.Business.Contracts.YoutubeSnippetData)instance).Description;
        }
        private object get_1150_YoutubeSnippetData_Thumbnails(object instance)
        {
            return ((global::Solridex.Business.Contracts.YoutubeSnippetData)instance).Thumbnails;
        }
        private object get_1151_YoutubeSnippetData_ChannelTitle(object instance)
        {
            return ((global::Solridex.Business.Contracts.YoutubeSnippetData)instance).ChannelTitle;
        }
        private object get_1152_YoutubeSnippetData_LiveBroadcastContent(object instance)
        {
            return ((global::Solridex.Business.Contracts.YoutubeSnippetData)instance).LiveBroadcastContent;
        }
        private object get_1153_YoutubeThumbnailData_Url(object instance)
        {
            return ((global::Solridex.Business.Contracts.YoutubeThumbnailData)instance).Url;
        }
        private object get_1154_YoutubeThumbnailData_Width(object instance)
        {
            return ((global::Solridex.Business.Contracts.YoutubeThumbnailData)instance).Width;
        }
        private object get_1155_YoutubeThumbnailData_Height(object instance)
        {
            return ((global::Solridex.Business.Contracts.YoutubeThumbnailData)instance).Height;
        }
        private object get_1156_YoutubeThumbnailsData_Default(object instance)
        {
            return ((global::Solridex.Business.Contracts.YoutubeThumbnailsData)instance).Default;
        }
        private object get_1157_YoutubeThumbnailsData_Medium(object instance)
        {
            return ((global::Solridex.Business.Contracts.YoutubeThumbnailsData)instance).Medium;
        }
        private object get_1158_YoutubeThumbnailsData_High(object instance)
        {
            return ((global::Solridex.Business.Contracts.YoutubeThumbnailsData)instance).High;
        }
        private object get_1159_PagedComments_Items(object instance)
        {
            return ((global::Solridex.Business.Contracts.PagedComments)instance).Items;
        }
        private object get_1160_PagedComments_NextPageUrl(object instance)
        {
            return ((global::Solridex.Business.Contracts.PagedComments)instance).NextPageUrl;
        }
        private object get_1161_PagedComments_TotalItemCount(object instance)
        {
            return ((global::Solridex.Business.Contracts.PagedComments)instance).TotalItemCount;
        }
        private object get_1162_PagedComments_HasNextPageUrl(object instance)
        {
            return ((global::Solridex.Business.Contracts.PagedComments)instance).HasNextPageUrl;
        }
        private object get_1163_IndexWithCount_Index(object instance)
        {
            return ((global::ApplicationFramework.Entities.IndexWithCount)instance).Index;
        }
        private object get_1164_IndexWithCount_Count(object instance)
        {
            return ((global::ApplicationFramework.Entities.IndexWithCount)instance).Count;
        }
    }
}

#pragma warning disable 1591

namespace Solridex.Solridex_WPA81_XamlTypeInfo
{
    internal partial class XamlTypeInfoProvider
    {
        
        private object get_648_CommentData_PartId(object instance)
        {
            var that = (global::Solridex.Business.Contracts.CommentData)instance; return that.PartId;
        }
        private object get_649_CommentData_NumReplies(object instance)
        {
            var that = (global::Solridex.Business.Contracts.CommentData)instance; return that.NumReplies;
        }
        private object get_650_CommentData_IsReply(object instance)
        {
            var that = (global::Solridex.Business.Contracts.CommentData)instance; return that.IsReply;
        }
        private object get_651_CommentData_Author(object instance)
        {
            var that = (global::Solridex.Business.Contracts.CommentData)instance; return that.Author;
        }
        private object get_652_CommentData_Deeplink(object instance)
        {
            var that = (global::Solridex.Business.Contracts.CommentData)instance; return that.Deeplink;
        }
        private object get_653_ResponseBase_ResponseMessage(object instance)
        {
            var that = (global::Solridex.Business.Contracts.ResponseBase)instance; return that.ResponseMessage;
        }
        private object get_654_ResponseBase_ErrorMessage(object instance)
        {
            var that = (global::Solridex.Business.Contracts.ResponseBase)instance; return that.ErrorMessage;
        }
        private object get_655_ResponseBase_Code(object instance)
        {
            var that = (global::Solridex.Business.Contracts.ResponseBase)instance; return that.Code;
        }
        private object get_656_ResponseBase_ErrorType(object instance)
        {
            var that = (global::Solridex.Business.Contracts.ResponseBase)instance; return that.ErrorType;
        }
        private object get_657_ResponseBase_ErrorCode(object instance)
        {
            var that = (global::Solridex.Business.Contracts.ResponseBase)instance; return that.ErrorCode;
        }
        private object get_658_ResponseBase_Error(object instance)
        {
            var that = (global::Solridex.Business.Contracts.ResponseBase)instance; return that.Error;
        }
        private object get_659_ResponseBase_Result(object instance)
        {
            var that = (global::Solridex.Business.Contracts.ResponseBase)instance; return that.Result;
        }
        private object get_660_ResponseBase_IsError(object instance)
        {
            var that = (global::Solridex.Business.Contracts.ResponseBase)instance; return that.IsError;
        }
        private object get_661_ResponseBase_IsSuccess(object instance)
        {
            var that = (global::Solridex.Business.Contracts.ResponseBase)instance; return that.IsSuccess;
        }
        private object get_662_LocalCommentsDataChangeInfo_Removed(object instance)
        {
            var that = (global::Solridex.Business.Entities.LocalCommentsDataChangeInfo)instance; return that.Removed;
        }
        private object get_663_LocalCommentsDataChangeInfo_HasChanges(object instance)
        {
            var that = (global::Solridex.Business.Entities.LocalCommentsDataChangeInfo)instance; return that.HasChanges;
        }
        private object get_664_ReadingPosition_Progress(object instance)
        {
            var that = (global::Solridex.Business.Entities.ReadingPosition)instance; return that.Progress;
        }
        private object get_665_ReadingPosition_StoryId(object instance)
        {
            var that = (global::Solridex.Business.Entities.ReadingPosition)instance; return that.StoryId;
        }
        private object get_666_ReadingPosition_PartId(object instance)
        {
            var that = (global::Solridex.Business.Entities.ReadingPosition)instance; return that.PartId;
        }
        private object get_667_ReadingPosition_LatestReadDate(object instance)
        {
            var that = (global::Solridex.Business.Entities.ReadingPosition)instance; return that.LatestReadDate;
        }
        private object get_668_ParagraphInfo_Id(object instance)
        {
            var that = (global::Solridex.Business.Entities.ParagraphInfo)instance; return that.Id;
        }
        private object get_669_ParagraphInfo_MediaType(object instance)
        {
            var that = (global::Solridex.Business.Entities.ParagraphInfo)instance; return that.MediaType;
        }
        private object get_670_ParagraphInfo_Text(object instance)
        {
            var that = (global::Solridex.Business.Entities.ParagraphInfo)instance; return that.Text;
        }
        private object get_671_ParagraphInfo_PreviewUrl(object instance)
        {
            var that = (global::Solridex.Business.Entities.ParagraphInfo)instance; return that.PreviewUrl;
        }
        private object get_672_ParagraphInfo_VideoUrl(object instance)
        {
            var that = (global::Solridex.Business.Entities.ParagraphInfo)instance; return that.VideoUrl;
        }
        private object get_673_ParagraphInfo_Attributes(object instance)
        {
            var that = (global::Solridex.Business.Entities.ParagraphInfo)instance; return that.Attributes;
        }
        private object get_674_ParagraphInfo_CommentCount(object instance)
        {
            var that = (global::Solridex.Business.Entities.ParagraphInfo)instance; return that.CommentCount;
        }
        private object get_675_ParagraphInfo_Content(object instance)
        {
            var that = (global::Solridex.Business.Entities.ParagraphInfo)instance; return that.Content;
        }
        private object get_676_ReportFlow_Flow(object instance)
        {
            var that = (global::Solridex.Business.Entities.ReportFlow)instance; return that.Flow;
        }
        private object get_677_ReportFlow_ParentNode(object instance)
        {
            var that = (global::Solridex.Business.Entities.ReportFlow)instance; return that.ParentNode;
        }
        private object get_678_ReportFlow_User(object instance)
        {
            var that = (global::Solridex.Business.Entities.ReportFlow)instance; return that.User;
        }
        private object get_679_ReportFlow_Story(object instance)
        {
            var that = (global::Solridex.Business.Entities.ReportFlow)instance; return that.Story;
        }
        private object get_680_ReportFlow_Comment(object instance)
        {
            var that = (global::Solridex.Business.Entities.ReportFlow)instance; return that.Comment;
        }
        private object get_681_ReportFlow_Message(object instance)
        {
            var that = (global::Solridex.Business.Entities.ReportFlow)instance; return that.Message;
        }
        private object get_682_ReportFlow_TicketFormId(object instance)
        {
            var that = (global::Solridex.Business.Entities.ReportFlow)instance; return that.TicketFormId;
        }
        private object get_683_ReportFlow_TicketSubject(object instance)
        {
            var that = (global::Solridex.Business.Entities.ReportFlow)instance; return that.TicketSubject;
        }
        private object get_684_TagItem_IsCategory(object instance)
        {
            var that = (global::Solridex.Business.Entities.TagItem)instance; return that.IsCategory;
        }
        private object get_685_TagItem_Name(object instance)
        {
            var that = (global::Solridex.Business.Entities.TagItem)instance; return that.Name;
        }
        private object get_686_TagItem_Id(object instance)
        {
            var that = (global::Solridex.Business.Entities.TagItem)instance; return that.Id;
        }
        private object get_687_UserFollowStateChangeInfo_ChangeSource(object instance)
        {
            var that = (global::Solridex.Business.Entities.UserFollowStateChangeInfo)instance; return that.ChangeSource;
        }
        private object get_688_UserFollowStateChangeInfo_TargetUsername(object instance)
        {
            var that = (global::Solridex.Business.Entities.UserFollowStateChangeInfo)instance; return that.TargetUsername;
        }
        private object get_689_UserFollowStateChangeInfo_IsFollowingUser(object instance)
        {
            var that = (global::Solridex.Business.Entities.UserFollowStateChangeInfo)instance; return that.IsFollowingUser;
        }
        private object get_690_UserIdentityInfo_Username(object instance)
        {
            var that = (global::Solridex.Business.Entities.UserIdentityInfo)instance; return that.Username;
        }
        private object get_691_UserIdentityInfo_ProfileImage(object instance)
        {
            var that = (global::Solridex.Business.Entities.UserIdentityInfo)instance; return that.ProfileImage;
        }
        private object get_692_UserPickerItem_Image(object instance)
        {
            var that = (global::Solridex.Business.Entities.UserPickerItem)instance; return that.Image;
        }
        private object get_693_UserPickerItem_Name(object instance)
        {
            var that = (global::Solridex.Business.Entities.UserPickerItem)instance; return that.Name;
        }
        private object get_694_UserPickerItem_Category(object instance)
        {
            var that = (global::Solridex.Business.Entities.UserPickerItem)instance; return that.Category;
        }
        private object get_695_UserPickerItem_Type(object instance)
        {
            var that = (global::Solridex.Business.Entities.UserPickerItem)instance; return that.Type;
        }
        private object get_696_Zendesk_CustomFields(object instance)
        {
            var that = (global::Solridex.Business.Entities.Zendesk)instance; return that.CustomFields;
        }
        private object get_697_ZendeskField_Key(object instance)
        {
            var that = (global::Solridex.Business.Entities.ZendeskField)instance; return that.Key;
        }
        private object get_698_ZendeskField_Value(object instance)
        {
            var that = (global::Solridex.Business.Entities.ZendeskField)instance; return that.Value;
        }
        private object get_699_Zendesk_TicketFormId(object instance)
        {
            var that = (global::Solridex.Business.Entities.Zendesk)instance; return that.TicketFormId;
        }
        private object get_700_Zendesk_Comment(object instance)
        {
            var that = (global::Solridex.Business.Entities.Zendesk)instance; return that.Comment;
        }
        private object get_701_Zendesk_Subject(object instance)
        {
            var that = (global::Solridex.Business.Entities.Zendesk)instance; return that.Subject;
        }
        private object get_702_ActivityData_Feeds(object instance)
        {
            var that = (global::Solridex.Business.Contracts.ActivityData)instance; return that.Feeds;
        }
        private object get_703_FeedData_Id(object instance)
        {
            var that = (global::Solridex.Business.Contracts.FeedData)instance; return that.Id;
        }
        private object get_704_FeedData_Type(object instance)
        {
            var that = (global::Solridex.Business.Contracts.FeedData)instance; return that.Type;
        }
        private object get_705_FeedData_CreateDate(object instance)
        {
            var that = (global::Solridex.Business.Contracts.FeedData)instance; return that.CreateDate;
        }
        private object get_706_FeedData_Data(object instance)
        {
            var that = (global::Solridex.Business.Contracts.FeedData)instance; return that.Data;
        }
        private object get_707_FeedData_GroupUrl(object instance)
        {
            var that = (global::Solridex.Business.Contracts.FeedData)instance; return that.GroupUrl;
        }
        private object get_708_FeedData_Children(object instance)
        {
            var that = (global::Solridex.Business.Contracts.FeedData)instance; return that.Children;
        }
        private object get_709_FeedData_IsRead(object instance)
        {
            var that = (global::Solridex.Business.Contracts.FeedData)instance; return that.IsRead;
        }
        private object get_710_ActivityData_Total(object instance)
        {
            var that = (global::Solridex.Business.Contracts.ActivityData)instance; return that.Total;
        }
        private object get_711_ActivityData_NextUrl(object instance)
        {
            var that = (global::Solridex.Business.Contracts.ActivityData)instance; return that.NextUrl;
        }
        private object get_712_AddToArchiveResponseData_Results(object instance)
        {
            var that = (global::Solridex.Business.Contracts.AddToArchiveResponseData)instance; return that.Results;
        }
        private object get_713_AddToArchiveResultsData_StoriesSuccessfullyAdded(object instance)
        {
            var that = (global::Solridex.Business.Contracts.AddToArchiveResultsData)instance; return that.StoriesSuccessfullyAdded;
        }
        private object get_714_AddToArchiveResultsData_FailedAdditions(object instance)
        {
            var that = (global::Solridex.Business.Contracts.AddToArchiveResultsData)instance; return that.FailedAdditions;
        }
        private object get_715_AddToLibraryResponseData_Results(object instance)
        {
            var that = (global::Solridex.Business.Contracts.AddToLibraryResponseData)instance; return that.Results;
        }
        private object get_716_AddToLibraryResultsData_StoriesSuccessfullyAdded(object instance)
        {
            var that = (global::Solridex.Business.Contracts.AddToLibraryResultsData)instance; return that.StoriesSuccessfullyAdded;
        }
        private object get_717_AddToLibraryResultsData_FailedAdditions(object instance)
        {
            var that = (global::Solridex.Business.Contracts.AddToLibraryResultsData)instance; return that.FailedAdditions;
        }
        private object get_718_ArchiveResponseData_StoriesInArchive(object instance)
        {
            var that = (global::Solridex.Business.Contracts.ArchiveResponseData)instance; return that.StoriesInArchive;
        }
        private object get_719_StoryData_Id(object instance)
        {
            var that = (global::Solridex.Business.Contracts.StoryData)instance; return that.Id;
        }
        private object get_720_StoryData_Title(object instance)
        {
            var that = (global::Solridex.Business.Contracts.StoryData)instance; return that.Title;
        }
        private object get_721_StoryData_IsPromoted(object instance)
        {
            var that = (global::Solridex.Business.Contracts.StoryData)instance; return that.IsPromoted;
        }
        private object get_722_StoryData_Caption(object instance)
        {
            var that = (global::Solridex.Business.Contracts.StoryData)instance; return that.Caption;
        }
        private object get_723_StoryData_Length(object instance)
        {
            var that = (global::Solridex.Business.Contracts.StoryData)instance; return that.Length;
        }
        private object get_724_StoryData_CreateDate(object instance)
        {
            var that = (global::Solridex.Business.Contracts.StoryData)instance; return that.CreateDate;
        }
        private object get_725_StoryData_ModifyDate(object instance)
        {
            var that = (global::Solridex.Business.Contracts.StoryData)instance; return that.ModifyDate;
        }
        private object get_726_StoryData_VoteCount(object instance)
        {
            var that = (global::Solridex.Business.Contracts.StoryData)instance; return that.VoteCount;
        }
        private object get_727_StoryData_ReadCount(object instance)
        {
            var that = (global::Solridex.Business.Contracts.StoryData)instance; return that.ReadCount;
        }
        private object get_728_StoryData_CommentCount(object instance)
        {
            var that = (global::Solridex.Business.Contracts.StoryData)instance; return that.CommentCount;
        }
        private object get_729_StoryData_Language(object instance)
        {
            var that = (global::Solridex.Business.Contracts.StoryData)instance; return that.Language;
        }
        private object get_730_StoryData_User(object instance)
        {
            var that = (global::Solridex.Business.Contracts.StoryData)instance; return that.User;
        }
        private object get_731_StoryData_Description(object instance)
        {
            var that = (global::Solridex.Business.Contracts.StoryData)instance; return that.Description;
        }
        private object get_732_StoryData_Cover(object instance)
        {
            var that = (global::Solridex.Business.Contracts.StoryData)instance; return that.Cover;
        }
        private object get_733_StoryData_CoverUrl(object instance)
        {
            var that = (global::Solridex.Business.Contracts.StoryData)instance; return that.CoverUrl;
        }
        private object get_734_StoryData_CoverTimestamp(object instance)
        {
            var that = (global::Solridex.Business.Contracts.StoryData)instance; return that.CoverTimestamp;
        }
        private object get_735_StoryData_IsCompleted(object instance)
        {
            var that = (global::Solridex.Business.Contracts.StoryData)instance; return that.IsCompleted;
        }
        private object get_736_StoryData_Category(object instance)
        {
            var that = (global::Solridex.Business.Contracts.StoryData)instance; return that.Category;
        }
        private object get_737_StoryData_Categories(object instance)
        {
            var that = (global::Solridex.Business.Contracts.StoryData)instance; return that.Categories;
        }
        private object get_738_StoryData_Tags(object instance)
        {
            var that = (global::Solridex.Business.Contracts.StoryData)instance; return that.Tags;
        }
        private object get_739_StoryData_Rating(object instance)
        {
            var that = (global::Solridex.Business.Contracts.StoryData)instance; return that.Rating;
        }
        private object get_740_StoryData_IsMature(object instance)
        {
            var that = (global::Solridex.Business.Contracts.StoryData)instance; return that.IsMature;
        }
        private object get_741_StoryData_Copyright(object instance)
        {
            var that = (global::Solridex.Business.Contracts.StoryData)instance; return that.Copyright;
        }
        private object get_742_StoryData_Url(object instance)
        {
            var that = (global::Solridex.Business.Contracts.StoryData)instance; return that.Url;
        }
        private object get_743_StoryData_FirstPartId(object instance)
        {
            var that = (global::Solridex.Business.Contracts.StoryData)instance; return that.FirstPartId;
        }
        private object get_744_StoryData_NumParts(object instance)
        {
            var that = (global::Solridex.Business.Contracts.StoryData)instance; return that.NumParts;
        }
        private object get_745_StoryData_FirstPublishedPart(object instance)
        {
            var that = (global::Solridex.Business.Contracts.StoryData)instance; return that.FirstPublishedPart;
        }
        private object get_746_StoryData_LastPublishedPart(object instance)
        {
            var that = (global::Solridex.Business.Contracts.StoryData)instance; return that.LastPublishedPart;
        }
        private object get_747_StoryData_Parts(object instance)
        {
            var that = (global::Solridex.Business.Contracts.StoryData)instance; return that.Parts;
        }
        private object get_748_PartData_Id(object instance)
        {
            var that = (global::Solridex.Business.Contracts.PartData)instance; return that.Id;
        }
        private object get_749_PartData_Title(object instance)
        {
            var that = (global::Solridex.Business.Contracts.PartData)instance; return that.Title;
        }
        private object get_750_PartData_Index(object instance)
        {
            var that = (global::Solridex.Business.Contracts.PartData)instance; return that.Index;
        }
        private object get_751_PartData_Url(object instance)
        {
            var that = (global::Solridex.Business.Contracts.PartData)instance; return that.Url;
        }
        private object get_752_PartData_Rating(object instance)
        {
            var that = (global::Solridex.Business.Contracts.PartData)instance; return that.Rating;
        }
        private object get_753_PartData_IsDraft(object instance)
        {
            var that = (global::Solridex.Business.Contracts.PartData)instance; return that.IsDraft;
        }
        private object get_754_PartData_ModifyDate(object instance)
        {
            var that = (global::Solridex.Business.Contracts.PartData)instance; return that.ModifyDate;
        }
        private object get_755_PartData_Length(object instance)
        {
            var that = (global::Solridex.Business.Contracts.PartData)instance; return that.Length;
        }
        private object get_756_PartData_VideoId(object instance)
        {
            var that = (global::Solridex.Business.Contracts.PartData)instance; return that.VideoId;
        }
        private object get_757_PartData_PhotoUrl(object instance)
        {
            var that = (global::Solridex.Business.Contracts.PartData)instance; return that.PhotoUrl;
        }
        private object get_758_PartData_CommentCount(object instance)
        {
            var that = (global::Solridex.Business.Contracts.PartData)instance; return that.CommentCount;
        }
        private object get_759_PartData_VoteCount(object instance)
        {
            var that = (global::Solridex.Business.Contracts.PartData)instance; return that.VoteCount;
        }
        private object get_760_PartData_ReadCount(object instance)
        {
            var that = (global::Solridex.Business.Contracts.PartData)instance; return that.ReadCount;
        }
        private object get_761_PartData_IsVoted(object instance)
        {
            var that = (global::Solridex.Business.Contracts.PartData)instance; return that.IsVoted;
        }
        private object get_762_PartData_IsDeleted(object instance)
        {
            var that = (global::Solridex.Business.Contracts.PartData)instance; return that.IsDeleted;
        }
        private object get_763_PartData_PartTextUrl(object instance)
        {
            var that = (global::Solridex.Business.Contracts.PartData)instance; return that.PartTextUrl;
        }
        private object get_764_StoryData_HasDrafts(object instance)
        {
            var that = (global::Solridex.Business.Contracts.StoryData)instance; return that.HasDrafts;
        }
        private object get_765_StoryData_Part(object instance)
        {
            var that = (global::Solridex.Business.Contracts.StoryData)instance; return that.Part;
        }
        private object get_766_StoryData_IsDeleted(object instance)
        {
            var that = (global::Solridex.Business.Contracts.StoryData)instance; return that.IsDeleted;
        }
        private object get_767_StoryData_ReadingPosition(object instance)
        {
            var that = (global::Solridex.Business.Contracts.StoryData)instance; return that.ReadingPosition;
        }
        private object get_768_StoryData_DateAdded(object instance)
        {
            var that = (global::Solridex.Business.Contracts.StoryData)instance; return that.DateAdded;
        }
        private object get_769_StoryData_StoryTextUrl(object instance)
        {
            var that = (global::Solridex.Business.Contracts.StoryData)instance; return that.StoryTextUrl;
        }
        private object get_770_ArchiveResponseData_NumberOfStoriesInArchive(object instance)
        {
            var that = (global::Solridex.Business.Contracts.ArchiveResponseData)instance; return that.NumberOfStoriesInArchive;
        }
        private object get_771_AuthorData_AuthorName(object instance)
        {
            var that = (global::Solridex.Business.Contracts.AuthorData)instance; return that.AuthorName;
        }
        private object get_772_AuthorData_Avatar(object instance)
        {
            var that = (global::Solridex.Business.Contracts.AuthorData)instance; return that.Avatar;
        }
        private object get_773_AutoCompleteSearchData_Label(object instance)
        {
            var that = (global::Solridex.Business.Contracts.AutoCompleteSearchData)instance; return that.Label;
        }
        private object get_774_AutoCompleteSearchData_Value(object instance)
        {
            var that = (global::Solridex.Business.Contracts.AutoCompleteSearchData)instance; return that.Value;
        }
        private object get_775_AutoCompleteSearchData_Type(object instance)
        {
            var that = (global::Solridex.Business.Contracts.AutoCompleteSearchData)instance; return that.Type;
        }
        private object get_776_AutoCompleteSearchData_Image(object instance)
        {
            var that = (global::Solridex.Business.Contracts.AutoCompleteSearchData)instance; return that.Image;
        }
        private object get_777_AutoCompleteSearchData_ImageFull(object instance)
        {
            var that = (global::Solridex.Business.Contracts.AutoCompleteSearchData)instance; return that.ImageFull;
        }
        private object get_778_AutoCompleteSearchData_Category(object instance)
        {
            var that = (global::Solridex.Business.Contracts.AutoCompleteSearchData)instance; return that.Category;
        }
        private object get_779_CategoryData_Id(object instance)
        {
            var that = (global::Solridex.Business.Contracts.CategoryData)instance; return that.Id;
        }
        private object get_780_CategoryData_Name(object instance)
        {
            var that = (global::Solridex.Business.Contracts.CategoryData)instance; return that.Name;
        }
        private object get_781_CategoryData_NameEnglish(object instance)
        {
            var that = (global::Solridex.Business.Contracts.CategoryData)instance; return that.NameEnglish;
        }
        private object get_782_CategoryData_Roles(object instance)
        {
            var that = (global::Solridex.Business.Contracts.CategoryData)instance; return that.Roles;
        }
        private object get_783_CommentWithRepliesResponseData_Replies(object instance)
        {
            var that = (global::Solridex.Business.Contracts.CommentWithRepliesResponseData)instance; return that.Replies;
        }
        private object get_784_CommentWithRepliesResponseData_TotalReplyCount(object instance)
        {
            var that = (global::Solridex.Business.Contracts.CommentWithRepliesResponseData)instance; return that.TotalReplyCount;
        }
        private object get_785_CommentWithRepliesResponseData_NextUrl(object instance)
        {
            var that = (global::Solridex.Business.Contracts.CommentWithRepliesResponseData)instance; return that.NextUrl;
        }
        private object get_786_CreateStoryOperationData_PartId(object instance)
        {
            var that = (global::Solridex.Business.Contracts.CreateStoryOperationData)instance; return that.PartId;
        }
        private object get_787_CreateStoryOperationData_Cover(object instance)
        {
            var that = (global::Solridex.Business.Contracts.CreateStoryOperationData)instance; return that.Cover;
        }
        private object get_788_CreateStoryOperationData_StoryId(object instance)
        {
            var that = (global::Solridex.Business.Contracts.CreateStoryOperationData)instance; return that.StoryId;
        }
        private object get_789_CreateStoryOperationData_IsMature(object instance)
        {
            var that = (global::Solridex.Business.Contracts.CreateStoryOperationData)instance; return that.IsMature;
        }
        private object get_790_CreateStoryOperationData_ModifyDate(object instance)
        {
            var that = (global::Solridex.Business.Contracts.CreateStoryOperationData)instance; return that.ModifyDate;
        }
        private object get_791_CreateStoryOperationData_IsPrivate(object instance)
        {
            var that = (global::Solridex.Business.Contracts.CreateStoryOperationData)instance; return that.IsPrivate;
        }
        private object get_792_CreateStoryOperationData_Rating(object instance)
        {
            var that = (global::Solridex.Business.Contracts.CreateStoryOperationData)instance; return that.Rating;
        }
        private object get_793_CreateStoryOperationData_IsRatingLocked(object instance)
        {
            var that = (global::Solridex.Business.Contracts.CreateStoryOperationData)instance; return that.IsRatingLocked;
        }
        private object get_794_CreateStoryOperationData_StoryUrl(object instance)
        {
            var that = (global::Solridex.Business.Contracts.CreateStoryOperationData)instance; return that.StoryUrl;
        }
        private object get_795_CreateStoryOperationData_TextHash(object instance)
        {
            var that = (global::Solridex.Business.Contracts.CreateStoryOperationData)instance; return that.TextHash;
        }
        private object get_796_CreateStoryOperationData_UploadMessage(object instance)
        {
            var that = (global::Solridex.Business.Contracts.CreateStoryOperationData)instance; return that.UploadMessage;
        }
        private object get_797_StoryOrPartOperationResultData_Errors(object instance)
        {
            var that = (global::Solridex.Business.Contracts.StoryOrPartOperationResultData)instance; return that.Errors;
        }
        private object get_798_EditStoryErrorsData_Terms(object instance)
        {
            var that = (global::Solridex.Business.Contracts.EditStoryErrorsData)instance; return that.Terms;
        }
        private object get_799_EditStoryErrorsData_Category(object instance)
        {
            var that = (global::Solridex.Business.Contracts.EditStoryErrorsData)instance; return that.Category;
        }
        private object get_800_EditStoryErrorsData_Language(object instance)
        {
            var that = (global::Solridex.Business.Contracts.EditStoryErrorsData)instance; return that.Language;
        }
        private object get_801_EditStoryErrorsData_Title(object instance)
        {
            var that = (global::Solridex.Business.Contracts.EditStoryErrorsData)instance; return that.Title;
        }
        private object get_802_EditStoryErrorsData_Description(object instance)
        {
            var that = (global::Solridex.Business.Contracts.EditStoryErrorsData)instance; return that.Description;
        }
        private object get_803_EditStoryErrorsData_TextIds(object instance)
        {
            var that = (global::Solridex.Business.Contracts.EditStoryErrorsData)instance; return that.TextIds;
        }
        private object get_804_EditStoryErrorsData_Text(object instance)
        {
            var that = (global::Solridex.Business.Contracts.EditStoryErrorsData)instance; return that.Text;
        }
        private object get_805_EditStoryErrorsData_Youtube(object instance)
        {
            var that = (global::Solridex.Business.Contracts.EditStoryErrorsData)instance; return that.Youtube;
        }
        private object get_806_EditStoryErrorsData_Photos(object instance)
        {
            var that = (global::Solridex.Business.Contracts.EditStoryErrorsData)instance; return that.Photos;
        }
        private object get_807_EditStoryErrorsData_Flag(object instance)
        {
            var that = (global::Solridex.Business.Contracts.EditStoryErrorsData)instance; return that.Flag;
        }
        private object get_808_EditStoryErrorsData_Blank(object instance)
        {
            var that = (global::Solridex.Business.Contracts.EditStoryErrorsData)instance; return that.Blank;
        }
        private object get_809_StoryOrPartOperationResultData_IsOperationSuccessful(object instance)
        {
            var that = (global::Solridex.Business.Contracts.StoryOrPartOperationResultData)instance; return that.IsOperationSuccessful;
        }
        private object get_810_StoryOrPartOperationResultData_ErrorCount(object instance)
        {
            var that = (global::Solridex.Business.Contracts.StoryOrPartOperationResultData)instance; return that.ErrorCount;
        }
        private object get_811_StoryOrPartOperationResultData_IsError(object instance)
        {
            var that = ((global::Solridex.Business.Contracts.ResponseBase)(global::Solridex.Business.Contracts.StoryOrPartOperationResultData)instance); return that.IsError;
        }
        private object get_812_StoryOrPartOperationResultData_ErrorMessage(object instance)
        {
            var that = ((global::Solridex.Business.Contracts.ResponseBase)(global::Solridex.Business.Contracts.StoryOrPartOperationResultData)instance); return that.ErrorMessage;
        }
        private object get_813_FeedsData_Feeds(object instance)
        {
            var that = (global::Solridex.Business.Contracts.FeedsData)instance; return that.Feeds;
        }
        private object get_814_FeedsData_Total(object instance)
        {
            var that = (global::Solridex.Business.Contracts.FeedsData)instance; return that.Total;
        }
        private object get_815_FeedsData_HasMore(object instance)
        {
            var that = (global::Solridex.Business.Contracts.FeedsData)instance; return that.HasMore;
        }
        private object get_816_FeedsData_NextUrl(object instance)
        {
            var that = (global::Solridex.Business.Contracts.FeedsData)instance; return that.NextUrl;
        }
        private object get_817_InboxMessageData_RecentMessage(object instance)
        {
            var that = (global::Solridex.Business.Contracts.InboxMessageData)instance; return that.RecentMessage;
        }
        private object get_818_InboxMessageData_Unread(object instance)
        {
            var that = (global::Solridex.Business.Contracts.InboxMessageData)instance; return that.Unread;
        }
        private object get_819_InboxMessageData_HasUnread(object instance)
        {
            var that = (global::Solridex.Business.Contracts.InboxMessageData)instance; return that.HasUnread;
        }
        private object get_820_InboxMessageData_User(object instance)
        {
            var that = (global::Solridex.Business.Contracts.InboxMessageData)instance; return that.User;
        }
        private object get_821_EditStoryGroupOperationResponseData_Cover(object instance)
        {
            var that = (global::Solridex.Business.Contracts.EditStoryGroupOperationResponseData)instance; return that.Cover;
        }
        private object get_822_EditStoryGroupOperationResponseData_StoryId(object instance)
        {
            var that = (global::Solridex.Business.Contracts.EditStoryGroupOperationResponseData)instance; return that.StoryId;
        }
        private object get_823_EditStoryOperationResultData_StoryUrl(object instance)
        {
            var that = (global::Solridex.Business.Contracts.EditStoryOperationResultData)instance; return that.StoryUrl;
        }
        private object get_824_EditStoryOperationResultData_TextUrl(object instance)
        {
            var that = (global::Solridex.Business.Contracts.EditStoryOperationResultData)instance; return that.TextUrl;
        }
        private object get_825_EditStoryOperationResultData_UploadMsg(object instance)
        {
            var that = (global::Solridex.Business.Contracts.EditStoryOperationResultData)instance; return that.UploadMsg;
        }
        private object get_826_EditStoryOperationResultData_Id(object instance)
        {
            var that = (global::Solridex.Business.Contracts.EditStoryOperationResultData)instance; return that.Id;
        }
        private object get_827_EditStoryOperationResultData_ModifyDate(object instance)
        {
            var that = (global::Solridex.Business.Contracts.EditStoryOperationResultData)instance; return that.ModifyDate;
        }
        private object get_828_EditStoryOperationResultData_CoverUrl(object instance)
        {
            var that = (global::Solridex.Business.Contracts.EditStoryOperationResultData)instance; return that.CoverUrl;
        }
        private object get_829_EditStoryOperationResultData_CoverTimestamp(object instance)
        {
            var that = (global::Solridex.Business.Contracts.EditStoryOperationResultData)instance; return that.CoverTimestamp;
        }
        private object get_830_EditStoryOperationResultData_Rating(object instance)
        {
            var that = (global::Solridex.Business.Contracts.EditStoryOperationResultData)instance; return that.Rating;
        }
        private object get_831_EditStoryOperationResultData_IsMature(object instance)
        {
            var that = (global::Solridex.Business.Contracts.EditStoryOperationResultData)instance; return that.IsMature;
        }
        private object get_832_EditStoryOperationResultData_IsPrivate(object instance)
        {
            var that = (global::Solridex.Business.Contracts.EditStoryOperationResultData)instance; return that.IsPrivate;
        }
        private object get_833_EditStoryOperationResultData_IsRatingLocked(object instance)
        {
            var that = (global::Solridex.Business.Contracts.EditStoryOperationResultData)instance; return that.IsRatingLocked;
        }
        private object get_834_EditStoryOperationResultData_TextHash(object instance)
        {
            var that = (global::Solridex.Business.Contracts.EditStoryOperationResultData)instance; return that.TextHash;
        }
        private object get_835_EditStoryTextUrlData_Text(object instance)
        {
            var that = (global::Solridex.Business.Contracts.EditStoryTextUrlData)instance; return that.Text;
        }
        private object get_836_EditStoryTextUrlData_RefreshToken(object instance)
        {
            var that = (global::Solridex.Business.Contracts.EditStoryTextUrlData)instance; return that.RefreshToken;
        }
        private object get_837_ElementCategoryData_Text(object instance)
        {
            var that = (global::Solridex.Business.Contracts.ElementCategoryData)instance; return that.Text;
        }
        private object get_838_ElementCategoryData_Link(object instance)
        {
            var that = (global::Solridex.Business.Contracts.ElementCategoryData)instance; return that.Link;
        }
        private object get_839_IgnoreResultData_UserIds(object instance)
        {
            var that = (global::Solridex.Business.Contracts.IgnoreResultData)instance; return that.UserIds;
        }
        private object get_840_IgnoreResultData_CanInteract(object instance)
        {
            var that = (global::Solridex.Business.Contracts.IgnoreResultData)instance; return that.CanInteract;
        }
        private object get_841_InboxMessagesData_Threads(object instance)
        {
            var that = (global::Solridex.Business.Contracts.InboxMessagesData)instance; return that.Threads;
        }
        private object get_842_InboxMessagesData_Total(object instance)
        {
            var that = (global::Solridex.Business.Contracts.InboxMessagesData)instance; return that.Total;
        }
        private object get_843_InboxMessagesData_NextUrl(object instance)
        {
            var that = (global::Solridex.Business.Contracts.InboxMessagesData)instance; return that.NextUrl;
        }
        private object get_844_LibraryChangePartData_PartId(object instance)
        {
            var that = (global::Solridex.Business.Contracts.LibraryChangePartData)instance; return that.PartId;
        }
        private object get_845_LibraryChangePartData_Operation(object instance)
        {
            var that = (global::Solridex.Business.Contracts.LibraryChangePartData)instance; return that.Operation;
        }
        private object get_846_LibraryChangePartData_Position(object instance)
        {
            var that = (global::Solridex.Business.Contracts.LibraryChangePartData)instance; return that.Position;
        }
        private object get_847_LibraryChangePartData_DateAdded(object instance)
        {
            var that = (global::Solridex.Business.Contracts.LibraryChangePartData)instance; return that.DateAdded;
        }
        private object get_848_LibraryChangePartData_WriterName(object instance)
        {
            var that = (global::Solridex.Business.Contracts.LibraryChangePartData)instance; return that.WriterName;
        }
        private object get_849_LibraryChangePartData_Title(object instance)
        {
            var that = (global::Solridex.Business.Contracts.LibraryChangePartData)instance; return that.Title;
        }
    }
}

#pragma warning restore 1591

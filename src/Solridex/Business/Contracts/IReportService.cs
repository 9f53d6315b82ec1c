using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Entities;

namespace Solridex.Business.Contracts {
    /// <remarks/>
    public interface IReportService {
        /// <summary>
        /// The support tree holds the nodes the user walks to choose a report.
        /// </summary>
        Task<SupportTreeData> GetSupportTree(CancellationToken ct);
        /// <summary>
        /// Returns the updated flow to carry into the next submission step.
        /// </summary>
        /// <summary>
        /// The first step of a report on a story (by its author, <paramref name="user"/>).
        /// </summary>
        Task<ReportFlow> GetStoryReportFlow(CancellationToken ct, UserData user, StoryData story);
        Task<ReportFlow> GetUserReportFlow(CancellationToken ct, UserData user);
        /// <summary>
        /// The first step of a report on a comment (by its author, <paramref name="user"/>).
        /// </summary>
        Task<ReportFlow> GetCommentReportFlow(CancellationToken ct, UserData user, CommentData comment);
        /// <summary>
        /// The first step of a report on a board message (by its sender, <paramref name="user"/>).
        /// </summary>
        Task<ReportFlow> GetPublicMessageReportFlow(CancellationToken ct, UserData user, MessageData message);
        Task<ReportFlow> SubmitTicket(CancellationToken ct, SupportNodeData currentNode, ReportFlow currentFlow, string comment);
    }
}

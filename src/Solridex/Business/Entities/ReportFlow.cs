using Solridex.Business.Contracts;
using velneNex.Umbrella;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Entities
{
    /// <summary>
    /// A step of a report: the flow shown (title and items), the node chosen to reach it, and
    /// what is reported (a user, and a story, comment or message), which every step carries on.
    /// </summary>
    [Bindable]
    [Immutable]
    public class ReportFlow
    {
        /// <summary>
        /// The first step of a report, built from a flow of the support tree.
        /// </summary>
        public ReportFlow(ReportFlowData flow, UserData user, StoryData story = null, CommentData comment = null, MessageData message = null)
        {
            this.Flow = flow;
            this.User = user;
            this.Story = story;
            this.Comment = comment;
            this.Message = message;
            this.TicketFormId = flow?.TicketFormId;
            this.TicketSubject = flow?.TicketSubject;
        }

        /// <summary>
        /// The step reached by choosing <paramref name="node"/> in <paramref name="previousFlow"/>:
        /// the node's next flow, with the reported items of the previous step. A next flow without
        /// a ticket form or subject keeps those of the previous step.
        /// </summary>
        public ReportFlow(SupportNodeData node, ReportFlow previousFlow)
        {
            this.Flow = node?.Next;
            this.ParentNode = node;
            this.PreviousFlow = previousFlow;
            this.User = previousFlow?.User;
            this.Story = previousFlow?.Story;
            this.Comment = previousFlow?.Comment;
            this.Message = previousFlow?.Message;
            this.TicketFormId = Flow?.TicketFormId ?? previousFlow?.TicketFormId;
            this.TicketSubject = Flow?.TicketSubject ?? previousFlow?.TicketSubject;
        }

        public ReportFlowData Flow { get; }

        /// <summary>
        /// The node chosen to reach this step; null for the first step.
        /// </summary>
        public SupportNodeData ParentNode { get; }

        public ReportFlow PreviousFlow { get; }

        public UserData User { get; }

        public StoryData Story { get; }

        public CommentData Comment { get; }

        public MessageData Message { get; }

        public string TicketFormId { get; }

        /// <summary>
        /// "User Report", "Story Report", "Comment Report" or "Message Report".
        /// </summary>
        public string TicketSubject { get; }
    }
}

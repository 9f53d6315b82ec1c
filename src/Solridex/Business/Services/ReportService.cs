/*
 * Builds and submits support reports about users, stories, comments and board messages. Each
 * Get*ReportFlow call looks up the flow for its ticket subject in the support tree through GetFlow
 * and wraps it in a ReportFlow together with the reported target. SubmitTicket later switches on
 * that flow's subject to choose the form value, the ticket subject, the extra fields and the text
 * appended to the user's comment. GetZendeskTicket then adds the requester, device, language and
 * app-version fields before the repository submits the ticket. The device information is created
 * lazily once and shared by all instances.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Windows.Security.ExchangeActiveSyncProvisioning;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Business.Repositories;
using velneNex.Umbrella.Extensions;
using Solridex.Business.Extensions;
using System.Globalization;

namespace Solridex.Business.Services
{
    public class ReportService :
        IReportService
    {
        #region Fields

        /// <summary>
        /// These values serve twice: GetFlow matches them against the tree's flows ignoring case,
        /// while SubmitTicket's switch compares the flow's TicketSubject against equal literals
        /// ordinally, so there case matters.
        /// </summary>
        private const string UserReportSubject = "User Report";
        private const string StoryReportSubject = "Story Report";
        private const string CommentReportSubject = "Comment Report";

        private readonly IRepositoryProvider _repositoryProvider;
        private readonly IAuthenticationService _authenticationService;
        /// <summary>
        /// Static and lazy, so one EasClientDeviceInformation is created on the first
        /// GetZendeskTicket call and reused afterwards; Lazy's default mode lets only one thread
        /// run GetEas.
        /// </summary>
        private static Lazy<EasClientDeviceInformation> _eas = new Lazy<EasClientDeviceInformation>(GetEas);

        #endregion

        public ReportService(
            IRepositoryProvider repositoryProvider,
            IAuthenticationService authenticationService)
        {
            _authenticationService = authenticationService.Validation().NotNull("authenticationService");
            _repositoryProvider = repositoryProvider.Validation().NotNull("repositoryProvider");
        }

        #region IReportService

        /// <summary>
        /// Same repository call that GetFlow makes, returned without any filtering.
        /// </summary>
        public Task<SupportTreeData> GetSupportTree(CancellationToken ct)
        {
            return _repositoryProvider.GetSupportTree(ct);
        }

        /// <summary>
        /// Awaiting GetFlow means this throws InvalidOperationException when the tree has no
        /// matching flow; the named argument chooses which ReportFlow target is set.
        /// </summary>
        public async Task<ReportFlow> GetStoryReportFlow(CancellationToken ct, UserData user, StoryData story)
        {
            return new ReportFlow(await GetFlow(ct, StoryReportSubject), user, story: story);
        }

        public async Task<ReportFlow> GetUserReportFlow(CancellationToken ct, UserData user)
        {
            return new ReportFlow(await GetFlow(ct, UserReportSubject), user);
        }

        public async Task<ReportFlow> GetCommentReportFlow(CancellationToken ct, UserData user, CommentData comment)
        {
            return new ReportFlow(await GetFlow(ct, CommentReportSubject), user, comment: comment);
        }

        /// <summary>
        /// Board messages are reported through the comment flow: SubmitTicket reports the
        /// message when the flow has no comment.
        /// </summary>
        public async Task<ReportFlow> GetPublicMessageReportFlow(CancellationToken ct, UserData user, MessageData message)
        {
            // The message is passed as the target but no comment is, so SubmitTicket's comment
            // case takes the message branch of GetCommentReportTicketFieldData.
            return new ReportFlow(await GetFlow(ct, CommentReportSubject), user, message: message);
        }

        public async Task<ReportFlow> SubmitTicket(
            CancellationToken ct,
            SupportNodeData currentNode,
            ReportFlow currentFlow,
            string comment)
        {
            // The flow's TicketFormId identifies the ticket form, whereas the local formId is only
            // the value sent in field "21523158".
            var ticketFormId = currentFlow.TicketFormId;
            var currentUser = await _authenticationService.GetCurrentUser(ct);

            string reportId = "";
            string subject = "";
            string formId = "";
            ZendeskField[] otherFields = null;
            // Only a null ZendeskString falls back to the parent node, so an empty string on the
            // current node is kept as the category.
            var categoryNodeName = currentNode.ZendeskString ?? currentFlow.ParentNode.ZendeskString;
            // If no case matches, reportId, subject and formId stay empty, otherFields stays null,
            // and the ticket is still built and submitted with the user's comment unchanged.
            switch (currentFlow.TicketSubject)
            {
                case "User Report":
                    reportId = currentFlow.User.Name;
                    formId = "Reported Users";
                    subject = "User Report";

                    otherFields = new[]
                    {
                        new ZendeskField(
                            "21523158",
                            formId),
                        new ZendeskField(
                            "22875340",
                            categoryNodeName)
                    };

                    // Example: the comment "Spam" becomes "Spam", a newline, then "Reported User's
                    // Profile: " followed by the user's SafeUsername.
                    comment += "{0}{1}: {2}".InvariantCultureFormat(
                        Environment.NewLine,
                        "Reported User's Profile",
                        currentFlow.User.SafeUsername);

                    break;

                case "Story Report":

                    // A story report is keyed by the story's Id and also sends the story's
                    // language name; the story URL line is appended before the reported-user line.
                    reportId = currentFlow.Story.Id;
                    formId = "Inappropriate Content";
                    subject = "Story Report";

                    otherFields = new[]
                    {
                        new ZendeskField(
                            "21523158",
                            formId),
                        new ZendeskField(
                            "22875390",
                            categoryNodeName),
                        new ZendeskField(
                            "22709904",
                           currentFlow.Story.Language.Name)
                    };

                    comment += "{0}{1}: {2}".InvariantCultureFormat(
                        Environment.NewLine,
                        "Reported Story",
                        currentFlow.Story.Url) +
                               "{0}{1}: {2}".InvariantCultureFormat(
                        Environment.NewLine,
                        "Reported User's Profile",
                        currentFlow.User.SafeUsername);

                    break;

                case "Comment Report":

                    formId = "Inappropriate Comments";
                    subject = "Comment Report";
                    otherFields = new[]
                    {
                        new ZendeskField(
                            "21523158",
                            formId),
                        new ZendeskField(
                            "22875340",
                            categoryNodeName)
                    };
                    // This helper sets reportId through the out parameter and appends the reported
                    // item's details to comment through the ref parameter.
                    this.GetCommentReportTicketFieldData(currentFlow, out reportId, ref comment);
                    break;
            }

            // Built after the switch so the ticket carries the comment with all appended detail
            // lines.
            var zendesk = this.GetZendeskTicket(currentUser, comment, ticketFormId, subject, otherFields);

            // The report id travels beside the ticket rather than inside its fields.
            await _repositoryProvider.SubmitTicket(ct, reportId, zendesk);

            // The returned flow is built from the node the user submitted from and the flow so
            // far.
            return new ReportFlow(currentNode, currentFlow);
        }

        #endregion IReportService

        #region Private Methods

        /// <summary>
        /// A report targets either a comment or a message: when the flow's comment is null or has
        /// an empty CommentId, the message is reported instead and must be present.
        /// </summary>
        /// <summary>
        /// The flow of the support tree for the given ticket subject; the tree is asked for each
        /// time (it comes from the query cache while fresh).
        /// </summary>
        private async Task<ReportFlowData> GetFlow(CancellationToken ct, string ticketSubject)
        {
            var tree = await _repositoryProvider.GetSupportTree(ct);
            // A null tree gives a null Flows sequence that goes through Safe before the search;
            // when several flows share the subject, the first one wins.
            var flow = (tree?.Flows).Safe().FirstOrDefault(f => string.Equals(f.TicketSubject, ticketSubject, StringComparison.OrdinalIgnoreCase));
            if (flow == null)
            {
                throw new InvalidOperationException("The support tree has no \"{0}\" flow.".InvariantCultureFormat(ticketSubject));
            }

            return flow;
        }

        private void GetCommentReportTicketFieldData(ReportFlow currentFlow, out string id, ref string comment)
        {
            var message = currentFlow.Message;
            var comm = currentFlow.Comment;
            var commentId = comm?.CommentId;
            // True when the flow has no comment or its CommentId is null or empty, and then
            // Message is read instead.
            bool isMessage = commentId.IsNullOrEmpty();
            if (isMessage)
            {
                // The message branch appends three lines: sender name, body and id.
                id = currentFlow.Message.Id.ToStringInvariant();

                comment += "{0}{1}: {2}".InvariantCultureFormat(
                    Environment.NewLine,
                    "Reported User's Profile",
                    message.From.Name);

                comment += "{0}{1}: {2}".InvariantCultureFormat(
                    Environment.NewLine,
                    "Reported Comment Body",
                    message.Body);

                comment += "{0}{1}: {2}".InvariantCultureFormat(
                    Environment.NewLine,
                    "Reported Comment ID",
                    message.Id);
            }
            else
            {
                // The comment branch appends the same three kinds of line as the message branch,
                // plus a fourth with the comment's deeplink.
                id = commentId;

                comment += "{0}{1}: {2}".InvariantCultureFormat(
                    Environment.NewLine,
                    "Reported User's Profile",
                    comm.Author.AuthorName);

                comment += "{0}{1}: {2}".InvariantCultureFormat(
                    Environment.NewLine,
                    "Reported Comment Body",
                    comm.Body);

                comment += "{0}{1}: {2}".InvariantCultureFormat(
                    Environment.NewLine,
                    "Reported Comment ID",
                    comm.CommentId);

                comment += "{0}{1}: {2}".InvariantCultureFormat(
                    Environment.NewLine,
                    "Reported Comment Deeplink",
                    comm.Deeplink);
            }
        }

        private Zendesk GetZendeskTicket(UserData requester, string comment, string tiketFormId, string subject, ZendeskField[] reportFields)
        {
            // SystemSku comes from the shared device information and is sent as the device model.
            var deviceModel = _eas.Value.SystemSku;
            var platformString = "Windows Phone 8.1";

            // The report-specific fields come first, followed by the common ones. reportFields is
            // null when the switch matched nothing and passes through Safe before Concat.
            return new Zendesk
                (
                reportFields.Safe().Concat(new[]
                {
                    new ZendeskField("requester_id", requester.Email),
                    new ZendeskField("20965525", requester.SafeUsername),
                    new ZendeskField("21519886", "windows_phone"),
                    new ZendeskField("22708604", this.GetLanguage()),
                    new ZendeskField("22874810", deviceModel),
                    new ZendeskField("22874820", platformString),
                    new ZendeskField(
                        "22874860",
                        typeof(ReportService).GetAssembly().GetVersionNumber().ToString())
                })
                .ToArray(),
                comment,
                tiketFormId,
                subject);
        }

        private string GetLanguage()
        {
            // The two-letter ISO name, so a culture such as de-DE gives "de".
            string currentDeviceCulture = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
            // The supported entry equal to the device language ignoring case is returned.
            // Otherwise it falls back to the first supported language, or null if the list is
            // empty.
            return BusinessConstants.SupportedLanguages.FirstOrDefault(
                supported => supported.Equals(currentDeviceCulture, StringComparison.OrdinalIgnoreCase))
                ?? BusinessConstants.SupportedLanguages.FirstOrDefault();
        }

        /// <summary>
        /// Factory passed to the static Lazy, so it runs on first use of _eas.Value and not when
        /// the class loads.
        /// </summary>
        private static EasClientDeviceInformation GetEas()
        {
            return new EasClientDeviceInformation();
        }

        #endregion Private Methods
    }
}

using Newtonsoft.Json;
using velneNex.Umbrella;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Entities
{
    /// <summary>
    /// A support ticket, posted as JSON by RepositoryProviderExtensions.SubmitTicket.
    /// </summary>
    [Bindable]
    [Immutable]
    public class Zendesk
    {
        public Zendesk(ZendeskField[] customFields, string comment, string ticketFormId, string subject)
        {
            this.CustomFields = customFields;
            this.Comment = comment;
            this.TicketFormId = ticketFormId;
            this.Subject = subject;
        }

        [JsonProperty("CustomFields")]
        public ZendeskField[] CustomFields { get; }

        /// <summary>
        /// The reporter's text followed by the details of what is reported.
        /// </summary>
        [JsonProperty("Comment")]
        public string Comment { get; }

        [JsonProperty("TicketFormId")]
        public string TicketFormId { get; }

        [JsonProperty("Subject")]
        public string Subject { get; }
    }
}

using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Views.Converters;
using System.Linq;
using Solridex.Business.Entities;

namespace Solridex.Views.Converters
{
    /// <summary>
    /// Converts from <see cref="Notification"/> to a string to display the sender. If the notification has multiple senders, users 
    /// can format the special case to also display the number of more senders.
    /// </summary>
    public class NotificationToSenderDisplayStringConverter : ConverterBase
    {
        /// <summary>
        /// The format string for when there are more senders to display. Should accept the first sender name, and the number of other senders.
        /// </summary>
        public string MultiSenderStringFormat { get; set; }

        protected override object Convert(object value, System.Type targetType, object parameter)
        {
            var notif = value as Notification;

            if (notif == null)
            {
                return null;
            }

            // Safe() turns a missing content or children collection into an empty sequence, which
            // gives zero other senders.
            var otherSenders = (notif.Content?.Children).Safe().ToArray();
            var mainSenderName = notif.Sender.Username;
            var hasMultiSenderFormat = MultiSenderStringFormat.HasValueTrimmed();

            // For example, with a format of "{0} and {1} others", alice plus 3 children gives
            // "alice and 3 others".
            if (otherSenders.Length > 0 && hasMultiSenderFormat)
            {
                return MultiSenderStringFormat.CurrentCultureFormat(mainSenderName, otherSenders.Length);
            }
            else if (!hasMultiSenderFormat)
            {
                // An error is logged whenever the format is blank, even when there is only one
                // sender.
                this.Log().ErrorIfEnabled(() => "Missing resource for multiple sender format string for a Notification. Defaulting back to single sender format");
            }

            return mainSenderName;
        }
    }
}

/*
 * Builds toast notifications from the system toast templates. Show just displays the toast, while
 * ShowAsync also reports how the toast ended. Every public overload funnels into one private Show
 * or ShowAsync. That method picks a template from the lines and image present, fills the template
 * XML's numbered text and image slots, and hands the toast to a new notifier. ShowAsync also sets
 * the launch attribute and merges the toast's Activated, Dismissed and Failed events into one
 * ToastResult stream, which a failure ends with an error.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using velneNex.Umbrella.Extensions;
using Windows.Data.Xml.Dom;
using Windows.UI.Notifications;

namespace velneNex.Umbrella.WinRT.Utilities.Services.Notifications
{
    public class ToastService : IToastService
    {
        private readonly IScheduler _dispatcher;

        public ToastService(IScheduler dispatcher)
        {
            _dispatcher = dispatcher;
        }

        public void Show(string text, Uri imageUri = null)
        {
            // A single string fills only text slot 1, so GetTemplateType returns the bare offset.
            Show(text, null, null, false, imageUri);
        }

        public void Show(string title, string text, Uri imageUri = null, bool useLongTitle = false)
        {
            Show(title, text, null, useLongTitle, imageUri);
        }

        public void Show(string title, string line1, string line2, Uri imageUri = null)
        {
            Show(title, line1, line2, false, imageUri);
        }

        private void Show(string line1, string line2 = null, string line3 = null, bool useLongTitle = false, Uri image = null)
        {
            XmlDocument doc = ToastNotificationManager.GetTemplateContent(GetTemplateType(line1, line2, line3, useLongTitle, image));
            SetText(doc, line1, 1);
            SetText(doc, line2, 2);
            SetText(doc, line3, 3);
            SetImage(doc, image);

            var toast = new ToastNotification(doc);
            ToastNotificationManager.CreateToastNotifier().Show(toast);
        }

        public IAsyncValue<ToastResult> ShowAsync(string text, Uri imageUri = null, string launchArguments = null)
        {
            return ShowAsync(text, null, null, false, imageUri, launchArguments);
        }

        public IAsyncValue<ToastResult> ShowAsync(string title, string text, Uri imageUri = null,
                                                  bool useLongTitle = false,
                                                  string launchArguments = null)
        {
            return ShowAsync(title, text, null, useLongTitle, imageUri, launchArguments);
        }

        public IAsyncValue<ToastResult> ShowAsync(string title, string line1, string line2, Uri imageUri = null,
                                                  string launchArguments = null)
        {
            return ShowAsync(title, line1, line2, false, imageUri, launchArguments);
        }

        private IAsyncValue<ToastResult> ShowAsync(string line1, string line2 = null, string line3 = null,
                                                   bool useLongTitle = false, Uri image = null,
                                                   string launchArguments = null)
        {
            // The template is chosen from the same arguments that fill it, because SetText and
            // SetImage look up slots by id in this template and cast or dereference them without
            // checks.
            XmlDocument doc = ToastNotificationManager.GetTemplateContent(
                GetTemplateType(line1, line2, line3, useLongTitle, image));
            SetText(doc, line1, 1);
            SetText(doc, line2, 2);
            SetText(doc, line3, 3);
            SetImage(doc, image);
            SetLaunchArguments(doc, launchArguments);

            var toast = new ToastNotification(doc);

            // Nothing is shown while the pipeline is built. The notifier is created and the toast
            // is shown in the DoOnSubscribe callback attached after the three event streams are
            // merged.
            var observable = Observable.Merge(GetActivationObservable(toast), GetDismissalObservable(toast),
                                              GetFailureObservable(toast))
                .DoOnSubscribe(() => ToastNotificationManager.CreateToastNotifier().Show(toast));

            return observable.AsAsyncValue();
        }

        private IObservable<ToastResult> GetActivationObservable(ToastNotification toast)
        {
            // Every Activated event maps to ToastResult.Activated, and its arguments are ignored.
            return Observable.FromEventPattern<object>(toast, "Activated", _dispatcher)
                             .Select(_ => ToastResult.Activated);
        }

        private IObservable<ToastResult> GetDismissalObservable(ToastNotification toast)
        {
            // Each known dismissal reason maps to its own result. Any other reason makes the
            // selector throw, which Rx delivers as OnError and which therefore ends the merged
            // stream.
            return Observable.FromEventPattern<ToastDismissedEventArgs>(
                toast, "Dismissed", _dispatcher)
                .Select(
                    pattern =>
                    pattern.EventArgs.SelectOrDefault(args => args.Reason) switch
                    {
                        ToastDismissalReason.UserCanceled => ToastResult.UserCancelled,
                        ToastDismissalReason.ApplicationHidden => ToastResult.ApplicationHidden,
                        ToastDismissalReason.TimedOut => ToastResult.TimedOut,
                        _ => throw new ArgumentOutOfRangeException("Dismissed event args have an unexpected value.")
                    });
        }

        private IObservable<ToastResult> GetFailureObservable(ToastNotification toast)
        {
            // Materialize lets each Failed event become an OnError carrying the event's ErrorCode
            // exception, while completion and errors pass through unchanged. Dematerialize then
            // turns the notifications back into a normal stream, so a failure terminates the
            // result rather than emitting a value.
            return Observable.FromEventPattern<ToastFailedEventArgs>(toast, "Failed", _dispatcher)
                             .Materialize()
                             .Select(
                                 notification =>
                                 notification.Kind == NotificationKind.OnNext ? 
                                    Notification.CreateOnError<ToastResult>(notification.Value.EventArgs.ErrorCode) :
                                 notification.Kind == NotificationKind.OnCompleted ?
                                    Notification.CreateOnCompleted<ToastResult>() :
                                    Notification.CreateOnError<ToastResult>(notification.Exception)
                                 )
                             .Dematerialize();
        }

        private ToastTemplateType GetTemplateType(string line1, string line2, string line3, bool useLongTitle,
                                                  Uri image)
        {
            // Template numbers form two blocks of four, starting at 0 when there is an image and
            // at 4 when there is none. The line pattern then picks a position inside the block.
            var offset = image != null ? 0 : 4;
            // useLongTitle is checked before the line count. Title and text with an image give 0 +
            // 2 = 2, and three lines with useLongTitle still give offset + 2.
            if (useLongTitle) return (ToastTemplateType) (offset + 2);
            if (line1 != null && line2 != null && line3 != null) return (ToastTemplateType) (offset + 3);

            // Two lines give offset + 1 and one line gives the offset itself. For example, text
            // alone without an image gives 4, and title plus text without an image gives 4 + 1 =
            // 5.
            return line1 != null && line2 != null ? (ToastTemplateType) (offset + 1) : (ToastTemplateType) offset;
        }

        private void SetImage(XmlDocument doc, Uri image, int id = 1)
        {
            // Past this check there is always an image, which is exactly the case where
            // GetTemplateType used offset 0.
            if (image == null) return;
            if (id < 1) throw new ArgumentOutOfRangeException("id", "'id' is a 1 based index.");

            // Single throws if the node has no src attribute or more than one. OriginalString
            // keeps the URI text as the caller gave it.
            doc.SelectSingleNode("//image[@id=" + id + "]")
               .Attributes.Single(attrib => attrib.NodeName == "src")
               .InnerText = image.OriginalString;
        }

        private void SetText(XmlDocument doc, string title, int id)
        {
            if (title == null) return;
            if (id < 1) throw new ArgumentOutOfRangeException("id", "'id' is a 1 based index.");
            
            var element = (XmlElement) doc.SelectSingleNode("//text[@id=" + id + "]");
            // The text is appended to the slot's existing children rather than replacing them.
            element.AppendChild(doc.CreateTextNode(title));
        }

        private void SetLaunchArguments(XmlDocument doc, string arguments)
        {
            if (!arguments.HasValue()) return;

            var baseElement = (XmlElement) doc.SelectSingleNode("/toast");
            // Only the root toast element gets the launch attribute, and it is skipped when the
            // arguments have no value.
            baseElement.SetAttribute("launch", arguments);
        }
    }
}

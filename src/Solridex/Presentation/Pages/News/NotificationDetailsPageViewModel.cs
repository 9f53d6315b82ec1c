/*
 * Sets up the notification details page with a child area keyed "Notifications" that shows a child
 * notifications view model built from the page's Notification parameter.
 */
using velneNex.Umbrella.Presentation.Light;


using Solridex.Business.Entities;
using Solridex.Presentation.Activities;

namespace Solridex.Presentation.Pages.News
{
    /// <summary>
    /// View model for the notification details page.
    /// </summary>
   
    public class NotificationDetailsPageViewModel : ViewModelBase
    {
        public NotificationDetailsPageViewModel()
        {
            // The child comes from a factory lambda, so the Notification parameter is read only
            // when that lambda is invoked.
            Build(b => b
                .Children(cb => cb
                    .Add("Notifications", () => new Presentation.Content.News.ChildNotificationsViewModel(this.GetParameter<Notification>()))));
        }
    }
}

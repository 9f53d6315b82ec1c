/*
 * Ok and Cancel pass the view model's Controller.Complete or Controller.Cancel call to
 * AsyncValue.DeferredStart on the default scheduler and return the resulting async value.
 */
using System.Reactive;
using velneNex.Umbrella.Concurrency;

namespace velneNex.Umbrella.Services.Messaging
{
    public static class MessagingViewModelExtensions
    {
        public static IAsyncValue<Unit> Ok(this IMessagingViewModel vm)
        {
            return AsyncValue.DeferredStart(() => vm.Controller.Complete(), Schedulers.Default);
        }

        public static IAsyncValue<Unit> Cancel(this IMessagingViewModel vm)
        {
            return AsyncValue.DeferredStart(() => vm.Controller.Cancel(), Schedulers.Default);
        }
    }
}

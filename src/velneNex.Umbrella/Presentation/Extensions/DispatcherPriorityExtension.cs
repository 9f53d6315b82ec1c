/*
 * Maps DispatcherPriority values onto CoreDispatcherPriority for the CoreDispatcher schedulers.
 */
using Windows.UI.Core;

namespace velneNex.Umbrella.Presentation.Extensions {
  public static class DispatcherPriorityExtension {
    public static CoreDispatcherPriority ToCoreDispatcherPriority(this DispatcherPriority priority) {
      var any = default(CoreDispatcherPriority);

      switch (priority) {
      case DispatcherPriority.High:
        any = CoreDispatcherPriority.High;
        break;

      case DispatcherPriority.Normal:
        any = CoreDispatcherPriority.Normal;
        break;

      case DispatcherPriority.Low:
        any = CoreDispatcherPriority.Low;
        break;

      // Idle has no separate value here, so it falls back to Low.
      case DispatcherPriority.Idle:
        any = CoreDispatcherPriority.Low;
        break;
      }

      // Any value not listed above returns the enum's zero value.
      return any;
    }
  }
}

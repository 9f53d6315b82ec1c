/*
 * Shows a toast message for a Short or Long duration, Short by default.
 */
namespace velneNex.Umbrella.Services.Contract.Toast
{
	public enum ToastDuration
	{
		Short = 2000,
		Long = 3500
	}

	public interface IToastNotificationService
	{
		void ShowNotification(string message, ToastDuration duration = ToastDuration.Short);
	}
}

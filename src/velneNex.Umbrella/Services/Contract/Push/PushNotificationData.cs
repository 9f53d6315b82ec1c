/*
 * Holds one payload object of any type, assigned once at construction and read-only after.
 */
namespace velneNex.Umbrella.Services.Contract.Push
{
	[Immutable]
	public class PushNotificationData
	{
		public object Data { get; }

		public PushNotificationData(object data)
		{
			Data = data;
		}
	}
}

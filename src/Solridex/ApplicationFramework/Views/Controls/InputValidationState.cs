/*
 * Four input validation states; Unknown is the default because its value is zero.
 */
namespace ApplicationFramework.Views.Controls
{
	public enum InputValidationState
	{
		Unknown,
		Loading,
		Valid,
		Invalid
	}
}

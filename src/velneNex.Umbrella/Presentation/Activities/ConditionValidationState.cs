
/*
 * The validation states of a condition, with Lost set explicitly to 255.
 */
namespace velneNex.Umbrella.Presentation.Activities
{
	public enum ConditionValidationState
	{
		Satisfied,
		Validating,
		Lost = 255,
	}
}

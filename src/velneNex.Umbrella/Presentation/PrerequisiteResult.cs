/*
 * Two outcomes of a prerequisite; Continue and Abort alias them.
 */
namespace velneNex.Umbrella.Presentation
{
	public enum PrerequisiteResult
	{
		Completed,
		Aborted,
		Continue = Completed,
		Abort = Aborted,
	}
}

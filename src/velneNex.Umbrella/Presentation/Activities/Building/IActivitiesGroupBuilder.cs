/*
 * Contract for a named builder that produces an activities group.
 */
namespace velneNex.Umbrella.Presentation.Activities.Building
{
	public interface IActivitiesGroupBuilder
	{
		string Name { get; set; }

		IActivitiesGroup Build();
	}
}

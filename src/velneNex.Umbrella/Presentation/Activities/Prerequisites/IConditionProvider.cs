/*
 * Gets the Condition for a definition type that has a public parameterless constructor.
 */
namespace velneNex.Umbrella.Presentation.Activities.Prerequisites
{
	public interface IConditionProvider
	{
		Condition Get<TConditionDefinition>() where TConditionDefinition : IConditionDefinition, new();
	}
}

/*
 * Fluent extension methods that record tombstoning settings on an ITombstoneAwareViewModelBuilder
 * and return the same builder so calls can be chained.
 */
namespace velneNex.Umbrella.Presentation.Light
{
	/// <remarks /> 
	public static class TombstoneAwareViewModelBuilderExtensions
	{
		/// <remarks /> 
		public static ITombstoneAwareViewModelBuilder IgnoreProperty(this ITombstoneAwareViewModelBuilder builder, string name)
		{
			builder.AddIgnoredProperties(name);
			return builder;
		}

		/// <remarks /> 
		public static ITombstoneAwareViewModelBuilder IncludeDynamicProperty(this ITombstoneAwareViewModelBuilder builder, string name)
		{
			builder.AddDynamicProperty(name);
			return builder;
		}

		/// <remarks /> 
		public static ITombstoneAwareViewModelBuilder IncludeDynamicProperty(this ITombstoneAwareViewModelBuilder builder, IDynamicProperty property)
		{
			// Only the name is kept, so the property is later matched by name when state is saved.
			builder.AddDynamicProperty(property.Name);
			return builder;
		}

		/// <remarks /> 
		public static ITombstoneAwareViewModelBuilder PersitingCallback(this ITombstoneAwareViewModelBuilder builder, System.Action action)
		{
			// Assigning replaces any earlier callback, so only the last one given is kept.
			builder.PersistingAction = action;
			return builder;
		}

		/// <remarks /> 
		public static ITombstoneAwareViewModelBuilder RestoredCallback(this ITombstoneAwareViewModelBuilder builder, System.Action action)
		{
			// The same rule holds here: the builder keeps only one restored callback.
			builder.RestoredAction = action;
			return builder;
		}
	}
}

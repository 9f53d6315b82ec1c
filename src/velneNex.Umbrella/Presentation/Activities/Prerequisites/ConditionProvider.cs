/*
 * Hands out one Condition per definition type: Get looks the type up in a dictionary and passes
 * CreateCondition to FindOrCreate as the factory.
 */
using System;
using System.Collections.Generic;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Presentation.Activities.Prerequisites
{
	/// <summary>
	/// An IConditionProvider that simply build condition on demand.
	/// </summary>
	public class ConditionProvider : IConditionProvider
	{
		/// <summary>
		/// Keyed by the definition's type, not by instance, so every definition class maps to one
		/// entry.
		/// </summary>
		private Dictionary<Type, Condition> _conditions = new Dictionary<Type, Condition>();

		#region IConditionProvider Members

		/// <see cref="IConditionProvider.Get{TConditionDefinition}"/>
		public Condition Get<TConditionDefinition>()
			where TConditionDefinition : IConditionDefinition, new()
			=> _conditions.FindOrCreate(typeof(TConditionDefinition), CreateCondition<TConditionDefinition>);

		#endregion

		/// <summary>
		/// Builds the definition with its parameterless constructor and wraps its type name and
		/// three delegates in a Condition.
		/// </summary>
		private Condition CreateCondition<TConditionDefinition>()
			where TConditionDefinition : IConditionDefinition, new()
		{
			var def = new TConditionDefinition();
			return new Condition(def.GetType().Name, def.IsSatisfied(), def.GetAndObserveIsSatisfied(), def.Acquire());
		}
	}
}

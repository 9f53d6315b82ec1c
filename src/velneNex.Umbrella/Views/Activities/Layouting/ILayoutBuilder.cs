namespace velneNex.Umbrella.Views.Activities.Layouting
{
	using velneNex.Umbrella.Activities.ViewActivities;

	using System.Collections.Generic;
	using System;

	/// <summary>
	/// Provides a mechanism to build a <see cref="ILayout"/>.
	/// </summary>
	public interface ILayoutBuilder
	{
		/// <summary>
		/// <see cref="LayoutInfos.Name"/>
		/// </summary>
		string Name { get; set; }

		/// <summary>
		/// <see cref="LayoutInfos.Factory"/>
		/// </summary>
		Func<ILayout> Factory { get; set; }

		/// <summary>
		/// Gets the views that are managed by the built layout.
		/// </summary>
		IList<LayoutViewInfos> Views { get; }
	}
}

namespace velneNex.Umbrella.Views.Activities.Layouting
{
	using System;
	using System.Collections.Generic;

	using velneNex.Umbrella.Activities.ViewActivities;

	/// <summary>
	/// Registration of a layout: its name, the factory of its <see cref="ILayout"/> and the views
	/// (one per activity) it draws. It is its own <see cref="ILayoutBuilder"/>.
	/// </summary>
	public class LayoutInfos : ILayoutBuilder
	{
		/// <summary>
		/// Gets or sets the name of the layout.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets the factory of the layout; it is called once per layout instance.
		/// </summary>
		public Func<ILayout> Factory { get; set; }

		/// <summary>
		/// Gets the views managed by the layout.
		/// </summary>
		public IList<LayoutViewInfos> Views { get; } = new List<LayoutViewInfos>();

		public override string ToString() => Name;
	}
}

using System;

namespace velneNex.Umbrella.Utilities.Services.ApplicationViewState
{
	public static class ViewStateBuilderExtensions
	{
		/// <summary>
		/// The state holds while the window is at least this wide.
		/// </summary>
		public static IViewStateBuilder MinWidth(this IViewStateBuilder builder, double width)
		{
			builder.Conditions.Add(new ViewStateCondition(size => size.Width >= width));
			return builder;
		}

		/// <summary>
		/// The state holds while the window is at most this wide.
		/// </summary>
		public static IViewStateBuilder MaxWidth(this IViewStateBuilder builder, double width)
		{
			builder.Conditions.Add(new ViewStateCondition(size => size.Width <= width));
			return builder;
		}
	}
}

/*
 * Pairs a layoutable item with its view, region and state; callers cannot change these properties,
 * and WithState returns a new copy instead. Equality and hashing use only the layoutable's Id and
 * the state, so two instances with different views or regions still compare equal.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using velneNex.Umbrella.Activities.ViewActivities;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using Windows.UI.Xaml;

namespace velneNex.Umbrella.Views.Activities.Layouting
{
	public class Layouted
	{
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public Layouted(ILayoutable layoutable, FrameworkElement view, LayoutedState state, string regionName)
		{
			Layoutable = layoutable;
			View = view;
			State = state;
			RegionName = regionName;
		}

		/// <summary>
		/// Lets WithState build a copy through an object initializer without going through the
		/// public constructor.
		/// </summary>
		private Layouted()
		{
		}

		public Layouted WithState(LayoutedState state)
		{
			return new Layouted
			{
				Layoutable = Layoutable,
				View = View,
				RegionName = RegionName,
				State = state
			};
		}

		public Guid Id
		{
			// Reads through Layoutable, so Id, Equals and GetHashCode throw if it was given as
			// null.
			get { return Layoutable.Id; }
		}

		public ILayoutable Layoutable { get; private set; }

		public FrameworkElement View { get; private set; }

		public LayoutedState State { get; private set; }

		public string RegionName { get; private set; }

		public override bool Equals(object obj)
		{
			var other = obj as Layouted;
			return other != null && Id == other.Id && State == other.State;
		}

		public override int GetHashCode()
		{
			// Combines exactly the two values Equals compares, so equal instances always hash the
			// same.
			return Id.GetHashCode() ^ State.GetHashCode();
		}
	}

}

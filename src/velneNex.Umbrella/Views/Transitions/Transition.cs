using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media.Animation;

namespace velneNex.Umbrella.Views.Transitions
{
	/// <summary>
	/// Base class for transitions.
	/// </summary>
	public abstract class Transition : DependencyObject
	{
		/// <summary>
		/// Gets or sets the storyboard.
		/// </summary>
		/// <value>The storyboard.</value>
		public abstract Storyboard Storyboard { get; set; }

		/// <summary>
		/// Gets or sets the duration.
		/// </summary>
		/// <value>The duration.</value>
		public TimeSpan Duration
		{
			// Unless set, this returns the registered default of 500 milliseconds.
			get { return (TimeSpan)GetValue(DurationProperty); }
			set { SetValue(DurationProperty, value); }
		}

		/// <summary>
		/// The duration property
		/// </summary>
		public static readonly DependencyProperty DurationProperty =
			DependencyProperty.Register("Duration", typeof(TimeSpan), typeof(Transition), new PropertyMetadata(TimeSpan.FromMilliseconds(500)));

		protected Transition()
		{
			// Every transition starts with its own empty storyboard, so Storyboard is never null
			// after construction unless a subclass setter discards it.
			Storyboard = new Storyboard();
		}

		/// <summary>
		/// Initializes the specified target.
		/// </summary>
		/// <param name="target">The target.</param>
		protected internal abstract void Initialize(FrameworkElement target);
	}
}

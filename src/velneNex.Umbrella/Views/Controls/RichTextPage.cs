namespace velneNex.Umbrella.Views.Controls
{
	using System.Diagnostics.CodeAnalysis;
	using Windows.UI.Xaml;
	using Windows.UI.Xaml.Controls;

	/// <summary>
	/// Represents the base of a <see cref="RichTextBlock"/> host page. inside a <see cref="PagePanel"/>.
	/// </summary>
	public abstract class RichTextPage : Control
	{
		#region OrientationProperty Dependency Property

		/// <summary>
		/// Identifies the <see cref="Orientation"/> dependency property .
		/// </summary>
		public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register(
			"Orientation",
			typeof(Orientation),
			typeof(RichTextPage), new PropertyMetadata(default(Orientation))
		);

		/// <summary>
		/// Gets the orientation of the page.
		/// </summary>
		public Orientation Orientation
		{
			get { return (Orientation)GetValue(OrientationProperty); }
			// Only this assembly sets it: the panel binds it on the cover and copies it onto each
			// overflow page.
			internal set { SetValue(OrientationProperty, value); }
		}

		#endregion


		#region PageNumberProperty Dependency Property

		/// <summary>
		/// Identifies the <see cref="PageNumber"/> dependency property .
		/// </summary>
		public static readonly DependencyProperty PageNumberProperty = DependencyProperty.Register(
			"PageNumber",
			typeof(int),
			typeof(RichTextPage), new PropertyMetadata(default(int))
		);

		/// <summary>
		/// Gets or sets a bound value of PageNumber.
		/// </summary>
		/// <value>
		/// The page number.
		/// </value>
		public int PageNumber
		{
			// Set during the panel's measure pass: the cover gets FirstPageNumber and each
			// overflow page the previous number plus one.
			get { return (int)GetValue(PageNumberProperty); }
			set { SetValue(PageNumberProperty, value); }
		}

		#endregion


		#region PagesRemainingProperty Dependency Property

		/// <summary>
		/// Identifies the <see cref="PagesRemaining"/> dependency property .
		/// </summary>
		public static readonly DependencyProperty PagesRemainingProperty = DependencyProperty.Register(
			"PagesRemaining",
			typeof(int),
			typeof(RichTextPage), new PropertyMetadata(default(int))
		);

		/// <summary>
		/// Gets or sets a bound value of PagesRemaining.
		/// </summary>
		/// <value>
		/// The number of pages remaining after this one.
		/// </value>
		public int PagesRemaining
		{
			// The last page always gets 0. With a cover and two overflow pages the values are 2,
			// 1, 0.
			get { return (int)GetValue(PagesRemainingProperty); }
			set { SetValue(PagesRemainingProperty, value); }
		}

		#endregion
	}
}

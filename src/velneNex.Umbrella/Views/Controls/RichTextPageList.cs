namespace velneNex.Umbrella.Views.Controls
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using Windows.UI.Xaml;
	using Windows.UI.Xaml.Controls;
	using Windows.UI.Xaml.Data;
	using Windows.UI.Xaml.Media;


	/// <summary>
	/// Represents a paginated multi RichTextBlock control.
	/// The Text property can be bound to HTML.
	/// </summary>
	[TemplatePart(Name = RichTextPagePanelPartName, Type = typeof(RichTextPagePanel))]
	public class RichTextPageList : Control
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RichTextPageList"/> class.
		/// </summary>
		public RichTextPageList()
		{
			// The default style found by this key must provide the PART_Panel template part.
			this.DefaultStyleKey = typeof(RichTextPageList);

		}

		#region CoverPageStyleProperty Dependency Property

		/// <summary>
		/// Identifies the <see cref="CoverPageStyle"/> dependency property .
		/// </summary>
		public static readonly DependencyProperty CoverPageStyleProperty = DependencyProperty.Register(
			"CoverPageStyle",
			typeof(Style),
			typeof(RichTextPageList), new PropertyMetadata(default(Style))
		);

		/// <summary>
		/// Gets sets the Page Control style.
		/// Style
		/// </summary>
		/// <value>
		/// Style The page style.
		/// </value>
		public Style CoverPageStyle
		{
			get { return (Style)GetValue(CoverPageStyleProperty); }
			set { SetValue(CoverPageStyleProperty, value); }
		}

		#endregion


		#region FirstPageNumberProperty Dependency Property

		/// <summary>
		/// Identifies the <see cref="FirstPageNumber"/> dependency property .
		/// </summary>
		public static readonly DependencyProperty FirstPageNumberProperty = DependencyProperty.Register(
			"FirstPageNumber",
			typeof(int),
			typeof(RichTextPageList), new PropertyMetadata(1)
		);

		/// <summary>
		/// Gets sets the first page number.
		/// </summary>
		/// <value>
		/// The first page number.
		/// </value>
		public int FirstPageNumber
		{
			// Defaults to 1, so the first page is numbered 1 unless set.
			get { return (int)GetValue(FirstPageNumberProperty); }
			set { SetValue(FirstPageNumberProperty, value); }
		}

		#endregion


		#region IsTappedProperty Dependency Property

		/// <summary>
		/// Identifies the <see cref="IsTapped"/> dependency property .
		/// </summary>
		public static readonly DependencyProperty IsTappedProperty = DependencyProperty.Register(
			"IsTapped",
			typeof(bool),
			typeof(RichTextPageList), new PropertyMetadata(default(bool))
		);

		/// <summary>
		/// Gets or sets a value indicating whether user is currently tapping his screen.
		/// </summary>
		/// <value>
		///   <c>true</c> if the screen is being tapped; otherwise, <c>false</c>.
		/// </value>
		public bool IsTapped
		{
			get { return (bool)GetValue(IsTappedProperty); }
			set { SetValue(IsTappedProperty, value); }
		}

		#endregion


		#region OrientationProperty Dependency Property

		/// <summary>
		/// Identifies the <see cref="Orientation"/> dependency property .
		/// </summary>
		public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register(
			"Orientation",
			typeof(Orientation),
			typeof(RichTextPageList), new PropertyMetadata(default(Orientation))
		);

		/// <summary>
		/// Gets or sets the orientation in which pages are laid out.
		/// </summary>
		/// <value>
		/// The orientation of the pages.
		/// </value>
		public Orientation Orientation
		{
			get { return (Orientation)GetValue(OrientationProperty); }
			set { SetValue(OrientationProperty, value); }
		}

		#endregion


		#region OverflowPageStyleProperty Dependency Property

		/// <summary>
		/// Identifies the <see cref="OverflowPageStyle"/> dependency property .
		/// </summary>
		public static readonly DependencyProperty OverflowPageStyleProperty = DependencyProperty.Register(
			"OverflowPageStyle",
			typeof(Style),
			typeof(RichTextPageList), new PropertyMetadata(default(Style))
		);

		/// <summary>
		/// Gets sets the Page Control style.
		/// Style
		/// </summary>
		/// <value>
		/// Style The page style.
		/// </value>
		public Style OverflowPageStyle
		{
			get { return (Style)GetValue(OverflowPageStyleProperty); }
			set { SetValue(OverflowPageStyleProperty, value); }
		}

		#endregion


		#region PositionProperty Dependency Property

		/// <summary>
		/// Identifies the <see cref="Position"/> dependency property .
		/// </summary>
		public static readonly DependencyProperty PositionProperty = DependencyProperty.Register(
			"Position",
			typeof(double),
			typeof(RichTextPageList), new PropertyMetadata(0d)
		);

		/// <summary>
		/// Gets or sets the position of reading in the viewport (-1 to 1)
		/// </summary>
		/// <value>
		/// The position.
		/// </value>
		public double Position
		{
			// Bound two-way to the panel, so changes from either side are shared.
			get { return (double)GetValue(PositionProperty); }
			set { SetValue(PositionProperty, value); }
		}

		#endregion


		#region TapPagingAreaProperty Dependency Property

		/// <summary>
		/// Identifies the <see cref="TapPagingArea"/> dependency property .
		/// </summary>
		public static readonly DependencyProperty TapPagingAreaProperty = DependencyProperty.Register(
			"TapPagingArea",
			typeof(double),
			typeof(RichTextPageList), new PropertyMetadata(0d)
		);

		/// <summary>
		/// Gets the amount of area to consider for the single-tap handling.
		/// </summary>
		/// <value>
		/// The tap paging area.
		/// </value>
		public double TapPagingArea
		{
			get { return (double)GetValue(TapPagingAreaProperty); }
			set { SetValue(TapPagingAreaProperty, value); }
		}

		#endregion

		/// <summary>
		/// The template part name that OnApplyTemplate looks up.
		/// </summary>
		private const string RichTextPagePanelPartName = "PART_Panel";

		/// <summary>
		/// Gets the root panel control.
		/// </summary>
		/// <value>
		/// The root panel.
		/// </value>
		public RichTextPagePanel RootPanel { get; private set; }

		protected override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// The template must supply a RichTextPagePanel named PART_Panel. Otherwise RootPanel
			// is null and the next line throws.
			this.RootPanel = this.GetTemplateChild(RichTextPagePanelPartName) as RichTextPagePanel;

			// With snapping off, vertical measurement returns the summed page height plus
			// VerticalBottomPadding, not the base result.
			this.RootPanel.IsSnappingVertically = false;

			// Every binding uses this control as Source, so none depends on the DataContext.
			this.RootPanel.SetBinding(PagePanel.OrientationProperty,
				new global::Windows.UI.Xaml.Data.Binding() { Path = new PropertyPath("Orientation"), Source = this, Mode = BindingMode.OneWay });

			// Two-way, so the reading position set by the panel flows back to Position.
			this.RootPanel.SetBinding(PagePanel.PositionProperty,
				new global::Windows.UI.Xaml.Data.Binding() { Path = new PropertyPath("Position"), Source = this, Mode = BindingMode.TwoWay });

			// One-way, so disabling taps on this control also disables them on the panel.
			this.RootPanel.SetBinding(UIElement.IsTapEnabledProperty,
				new global::Windows.UI.Xaml.Data.Binding() { Path = new PropertyPath("IsTapEnabled"), Source = this, Mode = BindingMode.OneWay });

			// Two-way, so the panel can report taps back through IsTapped.
			this.RootPanel.SetBinding(PagePanel.IsTappedProperty,
				new global::Windows.UI.Xaml.Data.Binding() { Path = new PropertyPath("IsTapped"), Source = this, Mode = BindingMode.TwoWay });

			// One-way: the panel only reads the tap paging area.
			this.RootPanel.SetBinding(PagePanel.TapPagingAreaProperty,
				new global::Windows.UI.Xaml.Data.Binding() { Path = new PropertyPath("TapPagingArea"), Source = this, Mode = BindingMode.OneWay });
		}
	}
}

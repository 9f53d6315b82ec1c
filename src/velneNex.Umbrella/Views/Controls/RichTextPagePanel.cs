namespace velneNex.Umbrella.Views.Controls
{
	using System;
	using System.Linq;
	using System.Diagnostics.CodeAnalysis;
	using Windows.Foundation;
	using velneNex.Umbrella.Views.Extensions;
	using Windows.UI.Xaml;
	using Windows.UI.Xaml.Controls;
	using Windows.UI.Xaml.Data;
	using Windows.UI.Xaml.Media;

	/// <summary>
	/// Represents a panel that disposes <see cref="RichTextPage"/> controls side to side.
	/// </summary>
	public class RichTextPagePanel : PagePanel
	{
		/// <summary>
		/// The cover is created once and reused. Only the overflow pages are rebuilt.
		/// </summary>
		private RichTextCoverPage _coverPage;

		#region CoverPageStyleProperty Dependency Property

		/// <summary>
		/// Identifies the <see cref="CoverPageStyle"/> dependency property .
		/// </summary>
		public static readonly DependencyProperty CoverPageStyleProperty = DependencyProperty.Register(
			"CoverPageStyle",
			typeof(Style),
			typeof(RichTextPagePanel), new PropertyMetadata(default(Style))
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
			typeof(RichTextPagePanel), new PropertyMetadata(1)
		);

		/// <summary>
		/// Gets sets the first page number.
		/// </summary>
		/// <value>
		/// The first page number.
		/// </value>
		public int FirstPageNumber
		{
			get { return (int)GetValue(FirstPageNumberProperty); }
			set { SetValue(FirstPageNumberProperty, value); }
		}

		#endregion

		#region IsFontInheritanceEnforcedProperty Dependency Property

		/// <summary>
		/// Identifies the <see cref="IsFontInheritanceEnforced"/> dependency property .
		/// </summary>
		public static readonly DependencyProperty IsFontInheritanceEnforcedProperty = DependencyProperty.Register(
			"IsFontInheritanceEnforced",
			typeof(bool),
			typeof(RichTextPagePanel), new PropertyMetadata(default(bool))
		);

		/// <summary>
		/// Gets or sets a value indicating whether all overflowing RichTextBlock's are forced 
		/// to have the same fontsize and fontstyle.
		/// </summary>
		/// <value>
		///   <c>true</c> if font inheritance is enforced; otherwise, <c>false</c>.
		/// </value>
		public bool IsFontInheritanceEnforced
		{
			get { return (bool)GetValue(IsFontInheritanceEnforcedProperty); }
			set { SetValue(IsFontInheritanceEnforcedProperty, value); }
		}

		#endregion

		#region IsOverflowingVerticallyProperty Dependency Property

		/// <summary>
		/// Identifies the <see cref="IsOverflowingVertically" /> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsOverflowingVerticallyProperty = DependencyProperty.Register(
			"IsOverflowingVertically",
			typeof(bool),
			typeof(RichTextPagePanel),
			new PropertyMetadata(
				default(bool),
				new PropertyChangedCallback(OnIsOverflowingVerticallyChanged)
			)
		);

		/// <summary>
		/// Gets or sets a value indicating whether overflow occurs vertically.
		/// </summary>
		/// <value>
		///   <c>true</c> if vertical overflow; otherwise, <c>false</c>.
		/// </value>
		public bool IsOverflowingVertically
		{
			// Changing it invalidates measure, because it decides how the cover is measured in
			// vertical mode.
			get { return (bool)GetValue(IsOverflowingVerticallyProperty); }
			set { SetValue(IsOverflowingVerticallyProperty, value); }
		}

		/// <summary>
		/// Called when <see cref="IsOverflowingVertically" /> is changed.
		/// </summary>
		/// <param name="d">The descendant.</param>
		/// <param name="e">Event data for the event.</param>
		private static void OnIsOverflowingVerticallyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as RichTextPagePanel)?.InvalidateMeasure();
		}

		#endregion

		#region OverflowPageStyleProperty Dependency Property

		/// <summary>
		/// Identifies the <see cref="OverflowPageStyle"/> dependency property .
		/// </summary>
		public static readonly DependencyProperty OverflowPageStyleProperty = DependencyProperty.Register(
			"OverflowPageStyle",
			typeof(Style),
			typeof (RichTextPagePanel), new PropertyMetadata(default(Style))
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

		#region VerticalBottomPaddingProperty Dependency Property

		/// <summary>
		/// Identifies the <see cref="VerticalBottomPadding"/> dependency property .
		/// </summary>
		public static readonly DependencyProperty VerticalBottomPaddingProperty = DependencyProperty.Register(
			"VerticalBottomPadding",
			typeof(double),
			typeof(RichTextPagePanel), new PropertyMetadata(0d)
		);

		/// <summary>
		/// Gets or sets the amount of padding to leave a the bottom of the page during
		/// vertical navigation.
		/// </summary>
		/// <value>
		/// The vertical bottom padding.
		/// </value>
		public double VerticalBottomPadding
		{
			// Added to the height only in vertical orientation when vertical snapping is off.
			get { return (double)GetValue(VerticalBottomPaddingProperty); }
			set { SetValue(VerticalBottomPaddingProperty, value); }
		}

		#endregion

		/// <summary>
		/// When implemented in a derived class, returns class-specific layout size information for a
		/// <see cref="PagePanel"/> element.
		/// </summary>
		/// <param name="availableSize">The available size that was given by the 
		/// parent element.</param>
		/// <param name="parentSize">The resolved size for the parent element, i.e.
		/// the size the parent element is sizing.</param>
		/// <param name="canSkipMeasureChildren">Allow for significant performance 
		/// improvement by not calling Measure on all Children.</param>
		/// <returns>
		/// The desired size of element, in layout.
		/// </returns>
		protected override Size MeasureOverride(Size availableSize, Size parentSize, bool canSkipMeasureChildren = false)
		{
			// Every measure pass drops all overflow pages and rebuilds the chain from the cover,
			// so pages, numbers and counts follow the current size and text.
			var cover = this.ClearOverflowsAndGetCoverPage();

			var calculatedSize = new Size();
			if (cover != null)
			{
				// In vertical mode without vertical overflow, the cover takes the parent width but
				// the full available height, instead of one parent-sized page.
				if (this.Orientation == Orientation.Vertical && !this.IsOverflowingVertically)
				{
					var measureSize = new Size(parentSize.Width, availableSize.Height);
					cover.Measure(measureSize);
				}
				else
				{
					cover.Measure(parentSize);
				}
				// calculatedSize sums the desired sizes of the cover and every overflow page along
				// the orientation.
				calculatedSize = calculatedSize.AddOriented(cover.DesiredSize, this.Orientation);

				this.ProcessOverflow(cover, parentSize, ref calculatedSize);
			}

			//If font inheritance is enforced.
			if (this.IsFontInheritanceEnforced)
			{
				// This runs after the chain is built, so it reaches every overflow target.
				this.EnforceFontInheritance(cover.RichTextBlock);
			}


			// The pages were already measured above, so the base pass skips measuring children.
			var measuredSize = base.MeasureOverride(availableSize, parentSize, true);

			if (this.Orientation == Orientation.Vertical && !this.IsSnappingVertically)
			{
				// Width is at least the parent width. Example: parent width 400, three pages
				// 400x700 and padding 50 give 400x2150.
				return new Size(Math.Max(parentSize.Width, calculatedSize.Width), calculatedSize.Height + this.VerticalBottomPadding);
			}
			else
			{
				return measuredSize;
			}
		}

		private void ProcessOverflow(RichTextCoverPage cover, Size parentSize, ref Size calculatedSize)
		{
			// Without a RichTextBlock in the cover template, no numbering or overflow is done.
			if (cover?.RichTextBlock == null)
			{
				return;
			}

			cover.PageNumber = this.FirstPageNumber;
			//Process second (and higher) pages, based on first overflow.
			if (cover.RichTextBlock.HasOverflowContent)
			{
				// The page is added and its template applied before linking, because Overflow only
				// exists once the template is applied.
				var overflowPage = this.CreatePage<RichTextOverflowPage>(this.OverflowPageStyle);
				this.Children.Add(overflowPage);
				overflowPage.ApplyTemplate();
				// Linking happens before Measure, so the new page holds the leftover text when it
				// is measured.
				cover.RichTextBlock.OverflowContentTarget = overflowPage.Overflow;

				// Measuring at the parent size makes each overflow page one parent-sized page. Its
				// HasOverflowContent then decides whether another page follows.
				overflowPage.Measure(parentSize);
				calculatedSize = calculatedSize.AddOriented(overflowPage.DesiredSize, this.Orientation);
				// The cover counts every overflow page after it. With two overflow pages it gets
				// 2.
				cover.PagesRemaining = this.ProcessOverflow(overflowPage, parentSize, cover.PageNumber, ref calculatedSize) + 1;

			}
			else
			{
				cover.PagesRemaining = 0;
			}
		}

		private int ProcessOverflow(RichTextOverflowPage pageOverflow, Size parentSize, int pagesBefore, ref Size calculatedSize)
		{
			// pagesBefore is the previous page's number. With FirstPageNumber 1 the cover is 1 and
			// the overflow pages are 2, 3, and so on.
			pageOverflow.PageNumber = pagesBefore + 1;
			
			//Process second (and higher) pages, based on first overflow.
			if (pageOverflow.Overflow?.HasOverflowContent ?? false)
			{
				var overflowPage = this.CreatePage<RichTextOverflowPage>(this.OverflowPageStyle);
				this.Children.Add(overflowPage);
				overflowPage.ApplyTemplate();
				pageOverflow.Overflow.OverflowContentTarget = overflowPage.Overflow;

				overflowPage.Measure(parentSize);
				calculatedSize = calculatedSize.AddOriented(overflowPage.DesiredSize, this.Orientation);
				pageOverflow.PagesRemaining = this.ProcessOverflow(overflowPage, parentSize, pagesBefore + 1, ref calculatedSize) + 1;
			}
			else
			{
				// The last page always has 0 remaining, and each earlier page has one more than
				// the page after it.
				pageOverflow.PagesRemaining = 0;
			}

			return pageOverflow.PagesRemaining;
		}

		/// <summary>
		/// The cover binds Orientation because it survives across passes. Overflow pages copy it,
		/// because they are recreated on every measure.
		/// </summary>
		private TRichTextPage CreatePage<TRichTextPage>(Style pageStyle, bool requiresBoundOrientation = false)
			where TRichTextPage : RichTextPage, new()
		{
			var page = new TRichTextPage { Style = pageStyle,};

			if (requiresBoundOrientation)
			{
				page.SetBinding(RichTextPage.OrientationProperty,
				new global::Windows.UI.Xaml.Data.Binding() { Path = new PropertyPath("Orientation"), Source = this, Mode = BindingMode.OneWay});
			}
			else
			{
				page.Orientation = this.Orientation;
			}
			


			return page;
		}

		private RichTextCoverPage ClearOverflowsAndGetCoverPage()
		{
			// Child 0 is the cover, and everything after it is overflow.
			while (this.Children.Count > 1)
			{
				this.Children.RemoveAt(1);
			}

			var cover = this.Children.FirstOrDefault() as RichTextCoverPage;
			if (cover == null)
			{
				cover = this.CoverPage;
				this.Children.Add(cover);
				// The template is applied now, so the cover's RichTextBlock exists before the
				// first Measure.
				cover.ApplyTemplate();
			}

			return cover;
		}

		private void EnforceFontInheritance(RichTextBlock richTextBlock)
		{
			if (richTextBlock != null)
			{
				this.EnforceFontInheritanceOnFirstLevelChildren(richTextBlock, richTextBlock.FontSize, richTextBlock.FontFamily);
				// The cover's font size and family are applied to the first-level Control children
				// of each block in the overflow chain.
				var target = richTextBlock.OverflowContentTarget;
				while (target != null)
				{
					this.EnforceFontInheritanceOnFirstLevelChildren(target, richTextBlock.FontSize, richTextBlock.FontFamily);
					target = target.OverflowContentTarget;
				}
			}
		}

		private void EnforceFontInheritanceOnFirstLevelChildren(DependencyObject obj, double fontSize, FontFamily fontFamily)
		{
			// Depth 1 with includeObj false, so only direct Control children are changed and never
			// the block itself.
			var childs = obj.FindAllChildren<Control>(1, includeObj: false);
			foreach (var child in childs)
			{
				child.FontSize = fontSize;
				child.FontFamily = fontFamily;
			}
		}

		/// <summary>
		/// Gets the cover page control.
		/// </summary>
		/// <value>
		/// The cover page.
		/// </value>
		public RichTextCoverPage CoverPage
		{
			get
			{
				// CoverPageStyle is read only here, so a style set after first access does not
				// reach the existing cover.
				if (_coverPage == null)
				{
					// we need to create it
					this._coverPage = this.CreatePage<RichTextCoverPage>(this.CoverPageStyle, true);
				}

				return _coverPage;
			}
		}
	}
}

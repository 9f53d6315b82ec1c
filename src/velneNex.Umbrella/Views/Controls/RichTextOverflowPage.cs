namespace velneNex.Umbrella.Views.Controls
{
	using Windows.UI.Xaml;
	using Windows.UI.Xaml.Controls;

	/// <summary>
	/// A following page of a <see cref="RichTextPagePanel"/>: it shows the text that overflowed
	/// from the page before, in its <see cref="Overflow"/> (template part "PART_Overflow").
	/// </summary>
	[TemplatePart(Name = OverflowPartName, Type = typeof(RichTextBlockOverflow))]
	public class RichTextOverflowPage : RichTextPage
	{
		private const string OverflowPartName = "PART_Overflow";

		public RichTextOverflowPage()
		{
			DefaultStyleKey = typeof(RichTextOverflowPage);
		}

		/// <summary>
		/// Gets the overflow block of the page, once its template is applied (null before, or when
		/// the template has none).
		/// </summary>
		public RichTextBlockOverflow Overflow { get; private set; }

		protected override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			Overflow = GetTemplateChild(OverflowPartName) as RichTextBlockOverflow;
		}
	}
}

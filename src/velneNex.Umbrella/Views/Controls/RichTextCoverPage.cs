namespace velneNex.Umbrella.Views.Controls
{
	using Windows.UI.Xaml;
	using Windows.UI.Xaml.Controls;

	/// <summary>
	/// The first page of a <see cref="RichTextPagePanel"/>: it hosts the <see cref="RichTextBlock"/>
	/// (template part "PART_RichTextBlock") whose text overflows into the next pages.
	/// </summary>
	[TemplatePart(Name = RichTextBlockPartName, Type = typeof(RichTextBlock))]
	public class RichTextCoverPage : RichTextPage
	{
		private const string RichTextBlockPartName = "PART_RichTextBlock";

		public RichTextCoverPage()
		{
			DefaultStyleKey = typeof(RichTextCoverPage);
		}

		/// <summary>
		/// Gets the text block of the page, once its template is applied (null before, or when the
		/// template has none).
		/// </summary>
		public RichTextBlock RichTextBlock { get; private set; }

		protected override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			RichTextBlock = GetTemplateChild(RichTextBlockPartName) as RichTextBlock;
		}
	}
}

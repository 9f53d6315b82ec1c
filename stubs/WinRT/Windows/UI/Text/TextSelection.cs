// Part of the stand-in for the Windows Runtime.
using System;
using System.Linq;

namespace Windows.UI.Text
{
	/// <summary>The selection of a text document: a range of its plain text and the formatting to apply there.</summary>
	internal sealed class TextSelection : ITextSelection
	{
		private readonly TextDocument _document;
		private ITextCharacterFormat _format = new TextCharacterFormat();

		public TextSelection(TextDocument document)
		{
			_document = document;
		}

		public ITextCharacterFormat CharacterFormat
		{
			get => _format;
			set
			{
				_format = value?.GetClone() ?? new TextCharacterFormat();
				_document.OnFormatChanged();
			}
		}

		public int StartPosition { get; set; }

		public int EndPosition { get; set; }

		public string Text
		{
			get
			{
				var text = _document.PlainText;
				var start = Math.Max(0, Math.Min(StartPosition, text.Length));
				var end = Math.Max(start, Math.Min(EndPosition, text.Length));
				return text.Substring(start, end - start);
			}
			set => _document.ReplacePlain(StartPosition, EndPosition, value ?? string.Empty);
		}

		public void ScrollIntoView(PointOptions value)
		{
		}
	}
}

// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Text
{
	/// <summary>
	/// Unlike WinRT's, this interface lacks GetRange and GetRangeFromPoint.
	/// </summary>
	public interface ITextDocument
	{
		ITextSelection Selection { get; }

		uint UndoLimit { get; set; }

		void BeginUndoGroup();

		void EndUndoGroup();

		bool CanUndo();

		bool CanRedo();

		void Undo();

		void Redo();

		ITextParagraphFormat GetDefaultParagraphFormat();

		void SetDefaultParagraphFormat(ITextParagraphFormat value);

		void GetText(TextGetOptions options, out string value);

		void SetText(TextSetOptions options, string value);
	}
}

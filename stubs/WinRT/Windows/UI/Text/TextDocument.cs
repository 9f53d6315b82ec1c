// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Windows.UI.Text
{
	/// <summary>
	/// The text of a rich edit box: kept as RTF (or plain text), with the plain text read from it, and an
	/// undo history of whole-text states (grouped by BeginUndoGroup/EndUndoGroup, limited by UndoLimit).
	/// </summary>
	internal sealed class TextDocument : ITextDocument
	{
		private readonly List<string> _undo = new List<string>();
		private readonly List<string> _redo = new List<string>();
		private ITextParagraphFormat _paragraphFormat = new TextParagraphFormat();
		private string _rtf = string.Empty;
		private int _groupDepth;
		private bool _groupRecorded;

		public TextDocument(Action changed)
		{
			Changed = changed;
			Selection = new TextSelection(this);
		}

		private Action Changed { get; }

		public ITextSelection Selection { get; }

		public uint UndoLimit { get; set; } = 100;

		public string PlainText { get; private set; } = string.Empty;

		public void BeginUndoGroup()
		{
			if (_groupDepth++ == 0) _groupRecorded = false;
		}

		public void EndUndoGroup()
		{
			if (_groupDepth > 0) _groupDepth--;
		}

		public bool CanUndo() => _undo.Count > 0;

		public bool CanRedo() => _redo.Count > 0;

		public void Undo()
		{
			if (_undo.Count == 0) return;
			_redo.Add(_rtf);
			var state = _undo[_undo.Count - 1];
			_undo.RemoveAt(_undo.Count - 1);
			Load(state);
		}

		public void Redo()
		{
			if (_redo.Count == 0) return;
			_undo.Add(_rtf);
			var state = _redo[_redo.Count - 1];
			_redo.RemoveAt(_redo.Count - 1);
			Load(state);
		}

		public ITextParagraphFormat GetDefaultParagraphFormat() => _paragraphFormat.GetClone();

		public void SetDefaultParagraphFormat(ITextParagraphFormat value) => _paragraphFormat = value?.GetClone() ?? new TextParagraphFormat();

		public void GetText(TextGetOptions options, out string value)
		{
			value = (options & TextGetOptions.FormatRtf) != 0 ? ToRtf() : PlainText;
		}

		public void SetText(TextSetOptions options, string value)
		{
			value = value ?? string.Empty;
			Record();
			// Text that starts with {\rtf is parsed as RTF here even without FormatRtf, whereas
			// RichEdit inserts it as literal text when the option is None.
			Load((options & TextSetOptions.FormatRtf) != 0 || value.StartsWith("{\\rtf", StringComparison.Ordinal) ? value : Escape(value));
		}

		internal void ReplacePlain(int start, int end, string text)
		{
			var plain = PlainText;
			start = Math.Max(0, Math.Min(start, plain.Length));
			end = Math.Max(start, Math.Min(end, plain.Length));
			SetText(TextSetOptions.None, plain.Substring(0, start) + text + plain.Substring(end));
		}

		internal void OnFormatChanged()
		{
			Record();
			Changed?.Invoke();
		}

		private void Record()
		{
			if (UndoLimit == 0) return;
			if (_groupDepth > 0 && _groupRecorded) return;
			_groupRecorded = _groupDepth > 0;
			_undo.Add(_rtf);
			while (_undo.Count > UndoLimit) _undo.RemoveAt(0);
			_redo.Clear();
		}

		private void Load(string rtf)
		{
			_rtf = rtf;
			PlainText = ToPlain(rtf);
			Selection.StartPosition = Selection.EndPosition = PlainText.Length;
			Changed?.Invoke();
		}

		private string ToRtf() => _rtf.StartsWith("{\\rtf", StringComparison.Ordinal) ? _rtf : Escape(_rtf);

		/// <summary>Plain text as a one-font RTF document.</summary>
		private static string Escape(string text)
		{
			var sb = new StringBuilder("{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0 Segoe UI;}}\\f0 ");
			foreach (var ch in text)
			{
				switch (ch)
				{
					case '\\': sb.Append("\\\\"); break;
					case '{': sb.Append("\\{"); break;
					case '}': sb.Append("\\}"); break;
					case '\r': break;
					case '\n': sb.Append("\\par "); break;
					default:
						if (ch > 127) sb.Append("\\u").Append((int)ch).Append('?');
						else sb.Append(ch);
						break;
				}
			}
			return sb.Append('}').ToString();
		}

		/// <summary>The text of an RTF document: control words dropped, paragraphs as line breaks, destinations skipped.</summary>
		private static string ToPlain(string rtf)
		{
			if (!rtf.StartsWith("{\\rtf", StringComparison.Ordinal)) return rtf;
			var sb = new StringBuilder();
			var skipDepth = new Stack<bool>();
			var skipping = false;
			var i = 0;
			while (i < rtf.Length)
			{
				var ch = rtf[i];
				if (ch == '{')
				{
					skipDepth.Push(skipping);
					i++;
					if (i + 1 < rtf.Length && rtf[i] == '\\' && rtf[i + 1] == '*') skipping = true;
					else if (Regex.IsMatch(rtf.Substring(i), "^\\\\(fonttbl|colortbl|stylesheet|info|pict)\\b")) skipping = true;
					continue;
				}
				if (ch == '}')
				{
					skipping = skipDepth.Count > 0 && skipDepth.Pop();
					i++;
					continue;
				}
				if (ch == '\\')
				{
					var m = Regex.Match(rtf.Substring(i), "^\\\\([a-z]+)(-?\\d+)? ?|^\\\\'([0-9a-fA-F]{2})|^\\\\(.)");
					i += m.Length == 0 ? 1 : m.Length;
					if (skipping) continue;
					if (m.Groups[1].Success)
					{
						var word = m.Groups[1].Value;
						// Only par, line, tab and u give text here; other control words such as
						// emdash, bullet or lquote are dropped, where RichEdit turns them into
						// their characters.
						if (word == "par" || word == "line") sb.Append('\r');
						else if (word == "tab") sb.Append('\t');
						else if (word == "u" && m.Groups[2].Success)
						{
							sb.Append((char)(short)int.Parse(m.Groups[2].Value));
							if (i < rtf.Length && rtf[i] == '?') i++;
						}
					}
					else if (m.Groups[3].Success) sb.Append((char)Convert.ToInt32(m.Groups[3].Value, 16));
					else if (m.Groups[4].Success) sb.Append(m.Groups[4].Value);
					continue;
				}
				if (!skipping && ch != '\r' && ch != '\n') sb.Append(ch);
				i++;
			}
			return sb.ToString();
		}
	}
}

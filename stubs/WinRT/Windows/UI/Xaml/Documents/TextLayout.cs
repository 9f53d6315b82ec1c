// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.Foundation;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;

namespace Windows.UI.Xaml.Documents
{
	/// <summary>
	/// Counts positions over rich text (each element takes one position at its start and one at its end,
	/// each character one) and lays the characters out on lines of an estimated character size.
	/// </summary>
	internal static class TextLayout
	{
		internal struct Positions
		{
			public int ElementStart;
			public int ContentStart;
			public int ContentEnd;
			public int ElementEnd;
		}

		/// <summary>Width of one character and height of one line, in units of the font size.</summary>
		public const double CharWidth = 0.5;
		public const double LineHeight = 1.33;

		/// <summary>The text control (TextBlock, RichTextBlock) an element is shown in, or null.</summary>
		public static FrameworkElement Host(TextElement element)
		{
			DependencyObject current = element;
			while (current is TextElement te) current = te.Owner;
			return current as FrameworkElement;
		}

		public static TextPointer Pointer(TextElement element, Func<Positions, int> select, DependencyObject parent)
		{
			var root = Root(element);
			var map = Map(root);
			return map.TryGetValue(element, out var positions) ? new TextPointer(parent, select(positions), LogicalDirection.Forward) : new TextPointer(parent, 0, LogicalDirection.Forward);
		}

		/// <summary>The pointer at <paramref name="offset"/> inside the text of <paramref name="host"/>.</summary>
		public static TextPointer PointerAt(DependencyObject host, int offset, LogicalDirection direction)
		{
			var map = Map(host);
			TextElement best = null;
			foreach (var pair in map)
			{
				if (pair.Value.ContentStart <= offset && offset <= pair.Value.ContentEnd)
				{
					if (best == null || pair.Value.ContentStart >= map[best].ContentStart) best = pair.Key;
				}
			}
			return new TextPointer((DependencyObject)best ?? host, offset, direction);
		}

		/// <summary>Top-level elements of a text control.</summary>
		public static IEnumerable<TextElement> TopElements(DependencyObject root)
		{
			switch (root)
			{
				case RichTextBlock rtb: return rtb.Blocks;
				case RichTextBlockOverflow overflow: return overflow.ContentSource != null ? TopElements(overflow.ContentSource) : Enumerable.Empty<TextElement>();
				case TextBlock tb: return tb.Inlines;
				case TextElement te: return new[] { te };
				default: return Enumerable.Empty<TextElement>();
			}
		}

		public static Dictionary<TextElement, Positions> Map(DependencyObject root)
		{
			var map = new Dictionary<TextElement, Positions>();
			var pos = 0;
			foreach (var element in TopElements(root)) Walk(element, ref pos, map);
			return map;
		}

		/// <summary>The characters of the text with, for each, its position.</summary>
		public static List<KeyValuePair<char, int>> Characters(DependencyObject root)
		{
			var chars = new List<KeyValuePair<char, int>>();
			var map = Map(root);
			var first = true;
			foreach (var element in TopElements(root))
			{
				if (!first && element is Block) chars.Add(new KeyValuePair<char, int>('\n', map[element].ElementStart));
				first = false;
				Collect(element, map, chars);
			}
			return chars;
		}

		/// <summary>Lines of the text at <paramref name="width"/>: for each line, the index of its first character.</summary>
		public static List<int> Lines(List<KeyValuePair<char, int>> chars, double width, double fontSize)
		{
			var perLine = double.IsInfinity(width) || width <= 0 ? int.MaxValue : Math.Max(1, (int)(width / (fontSize * CharWidth)));
			var lines = new List<int> { 0 };
			var column = 0;
			for (var i = 0; i < chars.Count; i++)
			{
				if (chars[i].Key == '\n')
				{
					lines.Add(i + 1);
					column = 0;
					continue;
				}
				if (column >= perLine)
				{
					lines.Add(i);
					column = 0;
				}
				column++;
			}
			return lines;
		}

		/// <summary>An element was added to or removed from a text control: keeps the UI children of InlineUIContainers in the control.</summary>
		public static void OnChanged(DependencyObject owner, TextElement element, bool added)
		{
			var host = owner as FrameworkElement ?? Host(owner as TextElement);
			if (host == null) return;
			foreach (var container in Flatten(element).OfType<InlineUIContainer>())
			{
				if (container.Child == null) continue;
				if (added) host.AttachChild(container.Child);
				else host.DetachChild(container.Child);
			}
			Window.ScheduleLayout(host);
		}

		/// <summary>The UI elements held by InlineUIContainers in the text of <paramref name="root"/>.</summary>
		public static IEnumerable<UIElement> UIChildren(DependencyObject root)
			=> TopElements(root).SelectMany(Flatten).OfType<InlineUIContainer>().Select(c => c.Child).Where(c => c != null);

		private static IEnumerable<TextElement> Flatten(TextElement element)
		{
			yield return element;
			foreach (var child in element.GetChildren())
			{
				foreach (var inner in Flatten(child)) yield return inner;
			}
		}

		private static DependencyObject Root(TextElement element)
		{
			DependencyObject current = element;
			while (current is TextElement te && te.Owner != null) current = te.Owner;
			return current;
		}

		private static void Walk(TextElement element, ref int pos, Dictionary<TextElement, Positions> map)
		{
			var p = new Positions { ElementStart = pos };
			pos++;
			p.ContentStart = pos;
			pos += element.OwnText.Length;
			foreach (var child in element.GetChildren()) Walk(child, ref pos, map);
			p.ContentEnd = pos;
			pos++;
			p.ElementEnd = pos;
			map[element] = p;
		}

		private static void Collect(TextElement element, Dictionary<TextElement, Positions> map, List<KeyValuePair<char, int>> chars)
		{
			var start = map[element].ContentStart;
			var text = element.OwnText;
			for (var i = 0; i < text.Length; i++) chars.Add(new KeyValuePair<char, int>(text[i], start + i));
			var first = true;
			foreach (var child in element.GetChildren())
			{
				if (!first && child is Block) chars.Add(new KeyValuePair<char, int>('\n', map[child].ElementStart));
				first = false;
				Collect(child, map, chars);
			}
		}
	}
}

// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using System.Text;

namespace Windows.UI.Xaml
{
	/// <summary>The path of a binding: property names separated by dots.</summary>
	public sealed class PropertyPath : DependencyObject
	{
		public PropertyPath(string path)
		{
			Path = path ?? string.Empty;
		}

		public string Path { get; }

		/// <summary>The names along the path; "(Owner.Name)" parts give their Name.</summary>
		internal IReadOnlyList<string> Segments
		{
			get
			{
				var result = new List<string>();
				var depth = 0;
				var current = new StringBuilder();
				foreach (var ch in Path)
				{
					if (ch == '(') depth++;
					else if (ch == ')') depth--;
					if (ch == '.' && depth == 0)
					{
						Add(result, current.ToString());
						current.Clear();
					}
					else
					{
						current.Append(ch);
					}
				}
				Add(result, current.ToString());
				return result;
			}
		}

		private static void Add(List<string> result, string part)
		{
			part = part.Trim().Trim('(', ')');
			var dot = part.LastIndexOf('.');
			if (dot >= 0) part = part.Substring(dot + 1);
			if (part.Length > 0) result.Add(part);
		}
	}
}

using System;
using System.Collections.Generic;
using System.Linq;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;

namespace velneNex.Umbrella.Views.Extensions
{
	/// <summary>
	/// Searches of the element tree: the children (visual tree, breadth first) and the parents of
	/// an element.
	/// </summary>
	public static class DependencyObjectExtensions
	{
		/// <summary>
		/// The first child of the given type (that matches the predicate, if any): among all the
		/// descendants, nearest first, or among the direct children only.
		/// </summary>
		public static T FindFirstChild<T>(this DependencyObject reference, Func<T, bool> predicate = null, bool includeAllDescendents = true)
			where T : DependencyObject
		{
			return reference == null
				? null
				: GetDescendants(reference, includeAllDescendents ? int.MaxValue : 1)
					.OfType<T>()
					.FirstOrDefault(child => predicate == null || predicate(child));
		}

		/// <summary>
		/// Same as <see cref="FindFirstChild{T}(DependencyObject, Func{T, bool}, bool)"/>, the
		/// search going down to all the descendants when <paramref name="recursive"/>.
		/// </summary>
		public static T FindFirstChild<T>(this DependencyObject reference, Func<T, bool> predicate, bool recursive, bool includeSelf = false)
			where T : DependencyObject
		{
			if (includeSelf && reference is T self && (predicate == null || predicate(self)))
			{
				return self;
			}

			return reference.FindFirstChild(predicate, includeAllDescendents: recursive);
		}

		/// <summary>
		/// All the children of the given type, nearest first, down to the given depth (1 for the
		/// direct children), the element itself first if it is one and <paramref name="includeObj"/>.
		/// </summary>
		public static IEnumerable<T> FindAllChildren<T>(this DependencyObject reference, int depth = int.MaxValue, bool includeObj = false)
			where T : DependencyObject
		{
			if (reference == null)
			{
				return Enumerable.Empty<T>();
			}

			var children = GetDescendants(reference, depth).OfType<T>();

			return includeObj && reference is T self
				? new[] { self }.Concat(children)
				: children;
		}

		/// <summary>
		/// All the descendants of the given type, the element itself first if it is one and
		/// <paramref name="includeControl"/>.
		/// </summary>
		public static IEnumerable<T> FindAllChildren<T>(this DependencyObject reference, bool includeControl)
			where T : DependencyObject
		{
			return reference.FindAllChildren<T>(int.MaxValue, includeControl);
		}

		/// <summary>
		/// The first parent of the given type, the element itself first if
		/// <paramref name="includeSelf"/>. The parents are the logical ones (the visual ones where
		/// an element has no logical parent), or the visual ones with <paramref name="searchVisualTree"/>.
		/// </summary>
		public static T FindFirstParent<T>(this DependencyObject reference, bool includeSelf = false, bool searchVisualTree = false)
			where T : DependencyObject
		{
			return reference.FindFirstParent<T>(null, includeSelf, searchVisualTree);
		}

		/// <summary>
		/// The first parent of the given type that matches the predicate.
		/// </summary>
		public static T FindFirstParent<T>(this DependencyObject reference, Func<T, bool> predicate, bool includeSelf = false, bool searchVisualTree = false)
			where T : DependencyObject
		{
			var current = includeSelf ? reference : GetParent(reference, searchVisualTree);
			while (current != null)
			{
				if (current is T match && (predicate == null || predicate(match)))
				{
					return match;
				}

				current = GetParent(current, searchVisualTree);
			}

			return null;
		}

		private static DependencyObject GetParent(DependencyObject element, bool searchVisualTree)
		{
			if (element == null)
			{
				return null;
			}

			if (!searchVisualTree && element is FrameworkElement frameworkElement && frameworkElement.Parent != null)
			{
				return frameworkElement.Parent;
			}

			return VisualTreeHelper.GetParent(element);
		}

		/// <summary>
		/// The descendants, level by level, down to the given depth.
		/// </summary>
		private static IEnumerable<DependencyObject> GetDescendants(DependencyObject reference, int depth)
		{
			var level = new List<DependencyObject> { reference };

			for (var current = 0; current < depth && level.Count > 0; current++)
			{
				var next = new List<DependencyObject>();
				foreach (var parent in level)
				{
					var count = VisualTreeHelper.GetChildrenCount(parent);
					for (var i = 0; i < count; i++)
					{
						var child = VisualTreeHelper.GetChild(parent, i);
						if (child != null)
						{
							next.Add(child);
						}
					}
				}

				foreach (var child in next)
				{
					yield return child;
				}

				level = next;
			}
		}

		/// <summary>
		/// All the descendants of the element in the visual tree, nearest first.
		/// </summary>
		public static IEnumerable<DependencyObject> GetAllDescendents(this DependencyObject reference)
		{
			return reference == null ? Enumerable.Empty<DependencyObject>() : GetDescendants(reference, int.MaxValue);
		}

		/// <summary>
		/// The direct children of the element in the visual tree.
		/// </summary>
		public static IEnumerable<DependencyObject> GetChildren(this DependencyObject reference)
		{
			return reference == null ? Enumerable.Empty<DependencyObject>() : GetDescendants(reference, 1);
		}

		/// <summary>
		/// The parents of the element, nearest first, up to the root.
		/// </summary>
		public static IEnumerable<DependencyObject> GetParentHierarchy(this DependencyObject reference)
		{
			for (var current = GetParent(reference, false); current != null; current = GetParent(current, false))
			{
				yield return current;
			}
		}

		/// <summary>
		/// All the logical descendants of the given type (the children of panels, the child of
		/// borders, the content of content controls), nearest first, the element itself first if
		/// it is one and <paramref name="includeControl"/>.
		/// </summary>
		public static IEnumerable<T> FindAllLogicalChildren<T>(this DependencyObject reference, bool includeControl = false)
			where T : DependencyObject
		{
			if (reference == null)
			{
				return Enumerable.Empty<T>();
			}

			var children = GetLogicalDescendants(reference).OfType<T>();

			return includeControl && reference is T self
				? new[] { self }.Concat(children)
				: children;
		}

		private static IEnumerable<DependencyObject> GetLogicalDescendants(DependencyObject reference)
		{
			var level = new List<DependencyObject> { reference };
			while (level.Count > 0)
			{
				var next = level.SelectMany(GetLogicalChildren).Where(child => child != null).ToList();
				foreach (var child in next)
				{
					yield return child;
				}

				level = next;
			}
		}

		private static IEnumerable<DependencyObject> GetLogicalChildren(DependencyObject element)
		{
			switch (element)
			{
				case Panel panel:
					return panel.Children;
				case Border border:
					return new DependencyObject[] { border.Child };
				case UserControl userControl:
					return new DependencyObject[] { userControl.Content };
				case ContentControl contentControl:
					return new[] { contentControl.Content as DependencyObject };
				case ContentPresenter contentPresenter:
					return new[] { contentPresenter.Content as DependencyObject };
				default:
					return Enumerable.Empty<DependencyObject>();
			}
		}

		/// <summary>
		/// The value of the property, as the given type.
		/// </summary>
		public static T GetValue<T>(this DependencyObject reference, DependencyProperty property)
		{
			return (T)reference.GetValue(property);
		}

		/// <summary>
		/// The value of the property; when it has none, a value is created and stored first.
		/// </summary>
		public static T GetValueOrCreate<T>(this DependencyObject reference, DependencyProperty property, Func<T> factory)
			where T : class
		{
			var value = reference.GetValue(property) as T;
			if (value == null)
			{
				value = factory();
				reference.SetValue(property, value);
			}

			return value;
		}
	}
}

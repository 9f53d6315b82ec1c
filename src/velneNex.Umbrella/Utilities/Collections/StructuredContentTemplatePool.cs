using System;
using System.Collections.Generic;
using System.Linq;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;

namespace velneNex.Umbrella.Utilities.Collections
{
	/// <summary>
	/// Makes the controls of a structured content from the data templates of a templates file
	/// (a XAML resource dictionary, keyed by template name), and keeps the released ones for
	/// reuse while <see cref="Enabled"/> is set. Each control placed in a panel or presenter is
	/// registered with <see cref="SetParent(FrameworkElement, Panel)"/>, so that releasing a
	/// control also releases the controls placed inside it.
	/// </summary>
	public class StructuredContentTemplatePool
	{
		private readonly Dictionary<FrameworkElement, string> _templateNames = new Dictionary<FrameworkElement, string>();
		private readonly Dictionary<string, Stack<FrameworkElement>> _pool = new Dictionary<string, Stack<FrameworkElement>>(StringComparer.Ordinal);
		private readonly Dictionary<FrameworkElement, DependencyObject> _parents = new Dictionary<FrameworkElement, DependencyObject>();
		private ResourceDictionary _templates;
		private Uri _templatesFile;
		private bool _enabled = true;

		/// <summary>
		/// Address of the resource dictionary that holds the templates. Changing it empties the
		/// pool, as the kept controls come from the former templates.
		/// </summary>
		public Uri TemplatesFile
		{
			get { return _templatesFile; }
			set
			{
				if (Equals(_templatesFile, value))
				{
					return;
				}

				_templatesFile = value;
				_templates = null;
				_pool.Clear();
			}
		}

		/// <summary>
		/// Whether released controls are kept for reuse; disabling drops the ones kept.
		/// </summary>
		public bool Enabled
		{
			get { return _enabled; }
			set
			{
				_enabled = value;
				if (!value)
				{
					_pool.Clear();
				}
			}
		}

		/// <summary>
		/// A control of the template <paramref name="templateName"/>: a released one when the pool
		/// holds one, otherwise a new one.
		/// </summary>
		public FrameworkElement GenerateContentFromTemplate(string templateName)
		{
			if (templateName == null)
			{
				throw new ArgumentNullException("templateName");
			}

			Stack<FrameworkElement> kept;
			if (_enabled && _pool.TryGetValue(templateName, out kept) && kept.Count > 0)
			{
				var reused = kept.Pop();
				_templateNames[reused] = templateName;
				return reused;
			}

			var template = GetTemplate(templateName);
			var content = template.LoadContent() as FrameworkElement;
			if (content == null)
			{
				throw new InvalidOperationException("The template '" + templateName + "' does not make a FrameworkElement.");
			}

			_templateNames[content] = templateName;
			return content;
		}

		public void SetParent(FrameworkElement child, ContentControl parent)
		{
			Register(child, parent);
		}

		public void SetParent(FrameworkElement child, Panel parent)
		{
			Register(child, parent);
		}

		public void SetParent(FrameworkElement child, ContentPresenter parent)
		{
			Register(child, parent);
		}

		/// <summary>
		/// Takes <paramref name="element"/> out of its registered parent, releases the controls
		/// registered inside it, and keeps it for reuse if it came from a template.
		/// </summary>
		public void ReleaseTemplateInstance(UIElement element)
		{
			var frameworkElement = element as FrameworkElement;
			if (frameworkElement == null)
			{
				return;
			}

			DependencyObject parent;
			if (_parents.TryGetValue(frameworkElement, out parent))
			{
				_parents.Remove(frameworkElement);
				Detach(frameworkElement, parent);
			}

			// The controls placed in panels or presenters of this one go first.
			var inner = _parents
				.Where(registration => registration.Value != null && IsWithin(registration.Value, frameworkElement))
				.Select(registration => registration.Key)
				.ToArray();
			foreach (var child in inner)
			{
				ReleaseTemplateInstance(child);
			}

			string templateName;
			if (_templateNames.TryGetValue(frameworkElement, out templateName))
			{
				_templateNames.Remove(frameworkElement);
				if (_enabled)
				{
					frameworkElement.ClearValue(FrameworkElement.DataContextProperty);
					Stack<FrameworkElement> kept;
					if (!_pool.TryGetValue(templateName, out kept))
					{
						_pool[templateName] = kept = new Stack<FrameworkElement>();
					}

					kept.Push(frameworkElement);
				}
			}
		}

		/// <summary>
		/// Releases every registered control.
		/// </summary>
		public void ReleaseToPool()
		{
			// Outermost first: a control whose parent lies in no other registered control.
			var roots = _parents
				.Where(registration => !_parents.Keys.Any(other => other != registration.Key && registration.Value != null && IsWithin(registration.Value, other)))
				.Select(registration => registration.Key)
				.ToArray();
			foreach (var root in roots)
			{
				ReleaseTemplateInstance(root);
			}

			foreach (var rest in _parents.Keys.ToArray())
			{
				ReleaseTemplateInstance(rest);
			}
		}

		private void Register(FrameworkElement child, DependencyObject parent)
		{
			if (child == null)
			{
				throw new ArgumentNullException("child");
			}

			_parents[child] = parent;
		}

		private DataTemplate GetTemplate(string templateName)
		{
			if (_templates == null)
			{
				if (_templatesFile == null)
				{
					throw new InvalidOperationException("No templates file is set.");
				}

				_templates = new ResourceDictionary { Source = _templatesFile };
			}

			object template;
			if (!_templates.TryGetValue(templateName, out template) || !(template is DataTemplate))
			{
				throw new InvalidOperationException("No data template '" + templateName + "' in " + _templatesFile + ".");
			}

			return (DataTemplate)template;
		}

		private static void Detach(FrameworkElement child, DependencyObject parent)
		{
			var panel = parent as Panel;
			if (panel != null)
			{
				panel.Children.Remove(child);
				return;
			}

			var contentControl = parent as ContentControl;
			if (contentControl != null && ReferenceEquals(contentControl.Content, child))
			{
				contentControl.Content = null;
				return;
			}

			var presenter = parent as ContentPresenter;
			if (presenter != null && ReferenceEquals(presenter.Content, child))
			{
				presenter.Content = null;
			}
		}

		private static bool IsWithin(DependencyObject element, DependencyObject ancestor)
		{
			for (var current = element; current != null; current = VisualTreeHelper.GetParent(current) ?? (current as FrameworkElement)?.Parent)
			{
				if (ReferenceEquals(current, ancestor))
				{
					return true;
				}

				if (ReferenceEquals(VisualTreeHelper.GetParent(current), null) && ReferenceEquals((current as FrameworkElement)?.Parent, null))
				{
					break;
				}
			}

			return false;
		}
	}
}

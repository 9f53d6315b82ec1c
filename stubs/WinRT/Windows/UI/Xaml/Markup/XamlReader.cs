// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Media;

namespace Windows.UI.Xaml.Markup
{
	/// <summary>
	/// Reads XAML text into objects: elements of the XAML presentation namespace are the Windows.UI.Xaml types,
	/// "using:Namespace" elements are found among the loaded assemblies; attributes set properties (attached
	/// ones through the owner's Set method), "{Binding …}" binds, child elements go to the content property.
	/// A DataTemplate (or ControlTemplate, ItemsPanelTemplate) keeps its content and builds it anew each time.
	/// </summary>
	public static class XamlReader
	{
		private const string Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
		private const string Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";

		private static readonly string[] PlatformNamespaces =
		{
			"Windows.UI.Xaml", "Windows.UI.Xaml.Controls", "Windows.UI.Xaml.Controls.Primitives", "Windows.UI.Xaml.Documents",
			"Windows.UI.Xaml.Shapes", "Windows.UI.Xaml.Media", "Windows.UI.Xaml.Media.Animation", "Windows.UI.Xaml.Media.Imaging",
			"Windows.UI.Xaml.Data", "Windows.UI.Xaml.Input", "Windows.UI.Xaml.Navigation",
		};

		public static object Load(string xaml)
		{
			if (xaml == null) throw new ArgumentNullException(nameof(xaml));
			XElement root;
			try
			{
				root = XElement.Parse(xaml, LoadOptions.None);
			}
			catch (Exception ex)
			{
				throw new XamlParseException("The XAML text is not well-formed: " + ex.Message, ex);
			}
			return Build(root);
		}

		private static object Build(XElement element)
		{
			var type = ResolveType(element.Name);
			object instance;
			try
			{
				instance = Activator.CreateInstance(type);
			}
			catch (Exception ex)
			{
				throw new XamlParseException("Cannot create an instance of '" + type.FullName + "'.", ex is TargetInvocationException tie && tie.InnerException != null ? tie.InnerException : ex);
			}

			if (instance is FrameworkTemplate template)
			{
				var contentElement = element.Elements().FirstOrDefault(e => !e.Name.LocalName.Contains("."));
				if (contentElement != null) template.ContentFactory = () => Build(contentElement) as DependencyObject;
				SetAttributes(template, type, element);
				return template;
			}

			SetAttributes(instance, type, element);
			foreach (var child in element.Elements())
			{
				var name = child.Name.LocalName;
				var dot = name.IndexOf('.');
				if (dot > 0)
				{
					var property = type.GetRuntimeProperty(name.Substring(dot + 1)) ?? throw new XamlParseException("Unknown property '" + name + "'.");
					var values = child.Elements().Select(Build).ToList();
					AssignContent(instance, property, values);
					continue;
				}
				var content = ContentPropertyOf(type) ?? throw new XamlParseException("'" + type.Name + "' takes no content.");
				AssignContent(instance, content, new List<object> { Build(child) });
			}
			if (!element.HasElements && !string.IsNullOrWhiteSpace(element.Value))
			{
				var content = ContentPropertyOf(type);
				if (content != null) content.SetValue(instance, Convert(element.Value.Trim(), content.PropertyType));
			}
			return instance;
		}

		private static void SetAttributes(object instance, Type type, XElement element)
		{
			foreach (var attribute in element.Attributes())
			{
				if (attribute.IsNamespaceDeclaration) continue;
				var name = attribute.Name;
				if (name.NamespaceName == Xaml)
				{
					// Only x:Name is used; x:Key and the other x: attributes are skipped here,
					// while WinRT uses x:Key to key resource dictionary entries.
					if (name.LocalName == "Name") SetName(instance, attribute.Value);
					continue;
				}
				var local = name.LocalName;
				var dot = local.IndexOf('.');
				if (dot > 0)
				{
					var ownerName = XName.Get(local.Substring(0, dot), string.IsNullOrEmpty(name.NamespaceName) ? element.GetDefaultNamespace().NamespaceName : name.NamespaceName);
					var owner = ResolveType(ownerName, element);
					var property = local.Substring(dot + 1);
					var setter = owner.GetRuntimeMethods().FirstOrDefault(m => m.IsStatic && m.Name == "Set" + property && m.GetParameters().Length == 2)
						?? throw new XamlParseException("Unknown attached property '" + local + "'.");
					setter.Invoke(null, new[] { instance, Convert(attribute.Value, setter.GetParameters()[1].ParameterType) });
					continue;
				}
				if (local == "Name")
				{
					SetName(instance, attribute.Value);
					continue;
				}
				var info = type.GetRuntimeProperty(local);
				if (info == null) throw new XamlParseException("'" + type.Name + "' has no property '" + local + "'.");
				var value = attribute.Value;
				if (value.StartsWith("{Binding", StringComparison.Ordinal) && instance is DependencyObject target)
				{
					var dp = DependencyProperty.Find(type, local) ?? throw new XamlParseException("'" + local + "' is not a dependency property and cannot be bound.");
					BindingOperations.SetBinding(target, dp, ParseBinding(value));
					continue;
				}
				// Markup extensions other than Binding, such as {StaticResource Key}, reach
				// Convert as plain text here; WinRT resolves them.
				info.SetValue(instance, Convert(value, info.PropertyType));
			}
		}

		private static Binding ParseBinding(string text)
		{
			var inner = text.Substring("{Binding".Length).TrimEnd('}').Trim();
			var binding = new Binding();
			foreach (var part in inner.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Trim()))
			{
				var eq = part.IndexOf('=');
				if (eq < 0)
				{
					binding.Path = new PropertyPath(part);
					continue;
				}
				var key = part.Substring(0, eq).Trim();
				var val = part.Substring(eq + 1).Trim();
				// Only Path, Mode, ElementName and RelativeSource are read; other keys such as
				// Converter or FallbackValue are dropped here, while WinRT applies them.
				switch (key)
				{
					case "Path": binding.Path = new PropertyPath(val); break;
					case "Mode": binding.Mode = (BindingMode)Enum.Parse(typeof(BindingMode), val); break;
					case "ElementName": binding.ElementName = val; break;
					case "RelativeSource":
						if (val.Contains("TemplatedParent")) binding.RelativeSource = new RelativeSource { Mode = RelativeSourceMode.TemplatedParent };
						else if (val.Contains("Self")) binding.RelativeSource = new RelativeSource { Mode = RelativeSourceMode.Self };
						break;
				}
			}
			return binding;
		}

		private static void SetName(object instance, string name)
		{
			switch (instance)
			{
				case FrameworkElement fe: fe.Name = name; break;
				case TextElement te: te.Name = name; break;
			}
		}

		private static void AssignContent(object instance, PropertyInfo property, List<object> values)
		{
			var current = property.GetValue(instance);
			if (current is IList list && !(current is Array))
			{
				foreach (var value in values) list.Add(value);
				return;
			}
			var adder = current?.GetType().GetRuntimeMethods().FirstOrDefault(m => m.Name == "Add" && m.GetParameters().Length == 1);
			if (adder != null && !(current is string))
			{
				foreach (var value in values) adder.Invoke(current, new[] { value });
				return;
			}
			if (values.Count != 1) throw new XamlParseException("'" + property.Name + "' takes one value.");
			property.SetValue(instance, values[0]);
		}

		private static PropertyInfo ContentPropertyOf(Type type)
		{
			for (var t = type; t != null; t = t.GetTypeInfo().BaseType)
			{
				var attribute = t.GetTypeInfo().GetCustomAttribute<ContentPropertyAttribute>(false);
				if (attribute != null) return type.GetRuntimeProperty(attribute.Name);
			}
			return null;
		}

		private static Type ResolveType(XName name, XElement scope = null)
		{
			var ns = name.NamespaceName;
			var local = name.LocalName;
			// A name with no namespace is taken as a platform type here; WinRT's XamlReader.Load
			// needs the root to declare the default XAML namespace.
			if (ns == Presentation || string.IsNullOrEmpty(ns))
			{
				foreach (var platform in PlatformNamespaces)
				{
					var type = typeof(XamlReader).GetTypeInfo().Assembly.GetType(platform + "." + local);
					if (type != null) return type;
				}
			}
			else if (ns.StartsWith("using:", StringComparison.Ordinal))
			{
				var fullName = ns.Substring("using:".Length) + "." + local;
				foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
				{
					var type = assembly.GetType(fullName);
					if (type != null) return type;
				}
			}
			throw new XamlParseException("Unknown type '" + local + "' in '" + ns + "'.");
		}

		private static object Convert(string text, Type type)
		{
			var target = Nullable.GetUnderlyingType(type) ?? type;
			if (target == typeof(string) || target == typeof(object)) return text;
			if (target.GetTypeInfo().IsEnum) return Enum.Parse(target, text.Replace(" ", string.Empty), true);
			if (target == typeof(Uri)) return new Uri(text, UriKind.RelativeOrAbsolute);
			if (target == typeof(double) && (text == "Auto" || text == "NaN")) return double.NaN;
			if (target == typeof(Thickness))
			{
				var n = Numbers(text);
				return n.Length == 1 ? new Thickness(n[0]) : n.Length == 2 ? new Thickness(n[0], n[1], n[0], n[1]) : new Thickness(n[0], n[1], n[2], n[3]);
			}
			if (target == typeof(CornerRadius))
			{
				var n = Numbers(text);
				return n.Length == 1 ? new CornerRadius(n[0]) : new CornerRadius(n[0], n[1], n[2], n[3]);
			}
			if (target == typeof(GridLength))
			{
				if (text == "Auto") return GridLength.Auto;
				if (text.EndsWith("*", StringComparison.Ordinal)) return new GridLength(text.Length == 1 ? 1 : double.Parse(text.TrimEnd('*'), CultureInfo.InvariantCulture), GridUnitType.Star);
				return new GridLength(double.Parse(text, CultureInfo.InvariantCulture));
			}
			if (target == typeof(Color) || target == typeof(Brush) || target == typeof(SolidColorBrush))
			{
				var color = ParseColor(text);
				return target == typeof(Color) ? (object)color : new SolidColorBrush(color);
			}
			// Only time-span text parses here; WinRT also takes Automatic and Forever for a
			// Duration.
			if (target == typeof(Duration)) return new Duration(TimeSpan.Parse(text, CultureInfo.InvariantCulture));
			if (target == typeof(TimeSpan)) return TimeSpan.Parse(text, CultureInfo.InvariantCulture);
			return global::System.Convert.ChangeType(text, target, CultureInfo.InvariantCulture);
		}

		private static double[] Numbers(string text)
			=> text.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();

		private static Color ParseColor(string text)
		{
			if (text.StartsWith("#", StringComparison.Ordinal))
			{
				var hex = text.Substring(1);
				if (hex.Length == 6) hex = "FF" + hex;
				var value = uint.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
				return Color.FromArgb((byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value);
			}
			var named = typeof(Colors).GetRuntimeProperty(text) ?? throw new XamlParseException("Unknown colour '" + text + "'.");
			return (Color)named.GetValue(null);
		}
	}
}

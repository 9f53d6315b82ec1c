/*
 * Turns a delegate that builds a FrameworkElement into a DataTemplate. Each call registers the
 * builder under a new integer id and loads XAML whose GenericContainer carries that id. When the
 * template is instantiated, GenericContainer reads the id back and calls the builder through
 * GetTemplateBuilder.
 */
using System;
using velneNex.Umbrella.Extensions;
using System.Collections.Generic;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Markup;
using velneNex.Umbrella.Collections;

namespace velneNex.Umbrella.Views.UI.Xaml
{
	public static class DataTemplateBuilder
	{
		public static DataTemplate Create(object owner, Func<FrameworkElement> builder)
		{
			// Ids start at 0 and grow by one per call.
			var templateId = _templateIndex++;

			string template = "<DataTemplate xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" xmlns:local=\"using:velneNex.Umbrella.Views.UI.Xaml\">"
				+ "<local:GenericContainer TemplateId=\"{0}\" />"
				+ "</DataTemplate>";

			lock (_globalMap)
			{
				// Only a weak reference is kept here; the DelegateHolder attached to owner is what
				// keeps the builder alive.
				_globalMap.Add(templateId, new WeakReference(builder));
			}

			// The id fills {0}, so id 3 yields TemplateId="3".
			var result = (DataTemplate)XamlReader.Load(template.InvariantCultureFormat(templateId));

			// Keep reference if the container held this DataTemplate so it keeps reference on this holder
			// by attaached property
			_references.SetValue(owner, builder, new DelegateHolder(templateId, builder));

			return result;
		}

		internal static Func<FrameworkElement> GetTemplateBuilder(int id)
		{
			return (Func<FrameworkElement>)_globalMap[id].Target;
		}

		private class DelegateHolder
		{
			Func<FrameworkElement> _builder;
			int _templateId;

			public DelegateHolder(int templateId, Func<FrameworkElement> builder)
			{
				_builder = builder;
				_templateId = templateId;
			}

			/// <summary>
			/// When the holder is collected, its id leaves the map; the lock is needed because
			/// finalizers run on their own thread.
			/// </summary>
			~DelegateHolder()
			{
				lock (_globalMap)
				{
					_globalMap.Remove(_templateId);
				}
			}
		}

		private static WeakAttachedDictionary<object, Delegate> _references = new WeakAttachedDictionary<object, Delegate>();
		private static Dictionary<int, WeakReference> _globalMap = new Dictionary<int, WeakReference>();
		private static int _templateIndex = 0;
	}
}

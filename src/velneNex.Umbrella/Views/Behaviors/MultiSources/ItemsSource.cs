/*
 * A XAML element that wraps whatever is bound to Items and places those items after a previous
 * ICollectionPart, so chained parts read as one list. Each Items change goes through the private
 * SetValue(object), which picks a typed IList<T> path, a one-item path, an enumerated copy or an
 * empty list. That choice replaces the _indexOf, _elementAt and _count delegates, and the source's
 * change stream is pushed into _vectorChanges. Every index this part reports is offset by the
 * previous part's Count, so Init has to link the chain before the indices agree with the other
 * parts.
 */
namespace velneNex.Umbrella.Views.Behaviors.MultiSources
{
	using velneNex.Umbrella.Extensions;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Collections.Immutable;
	using System.Linq;
	using System.Reactive.Concurrency;
	using System.Reactive.Disposables;
	using System.Reactive.Linq;
	using System.Reactive.Subjects;
	using System.Reflection;
	using Windows.Foundation.Collections;
	using Windows.UI.Xaml;
	using Windows.UI.Xaml.Controls;
	using Windows.UI.Xaml.Data;
	using Windows.UI.Xaml.Markup;
	using Windows.UI.Xaml.Media;
	using F = global::Umbrella.FriendlyAttribute;
	using O = global::Umbrella.ObfuscationAttribute;
	using Unit = System.Reactive.Unit;

	[ContentProperty(Name = nameof(Items))]
	public partial class ItemsSource : FrameworkElement, ICollectionPart
	{
		/// <summary>
		/// Maps an element type to a delegate that calls SetTypedGeneric for that type on this
		/// instance. It is built in the constructor because the delegate binds to this.
		/// </summary>
		private readonly Func<Type, Action<object>> _setGenericValue;

		#region Items

		/// <summary>
		/// The one-argument call resolves to the private SetValue(object), not
		/// DependencyObject.SetValue, so every new Items value is sorted into a source.
		/// </summary>
		public static readonly DependencyProperty ItemsProperty =
			DependencyProperty
			.Register(
				name: "Items",
				propertyType: typeof(object),
				ownerType: typeof(ItemsSource),
				typeMetadata: new PropertyMetadata(
					defaultValue: default(object),
					propertyChangedCallback: (snd, e) =>
					{
						((ItemsSource)snd).SetValue(e.NewValue);
					})
			);

		public object Items
		{
			get { return (object)GetValue(ItemsProperty); }
			set { SetValue(ItemsProperty, value); }
		}
		#endregion

		#region ItemTemplate

		/// <summary>
		/// Item template definition.
		/// </summary>
		public static readonly DependencyProperty ItemTemplateProperty =
			DependencyProperty
			.Register(
				name: "ItemTemplate",
				propertyType: typeof(DataTemplate),
				ownerType: typeof(ItemsSource),
				typeMetadata: new PropertyMetadata(default(object))
			);

		/// <summary>
		/// Returns or sets the <see cref="DataTemplate" /> object used to display each item.
		/// </summary>
		public DataTemplate ItemTemplate
		{
			get { return (DataTemplate)GetValue(ItemTemplateProperty); }
			set { SetValue(ItemTemplateProperty, value); }
		}
		#endregion

		#region ItemTemplateSelector

		/// <summary>
		/// Identifies the <see cref="ItemTemplateSelector"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ItemTemplateSelectorProperty =
			DependencyProperty
			.Register(
				name: "ItemTemplateSelector",
				ownerType: typeof(ItemsSource),
				propertyType: typeof(DataTemplateSelector),
				typeMetadata: new PropertyMetadata(default(object))
			);

		/// <summary>
		/// Returns or sets the <see cref="DataTemplateSelector" /> that provides logic for selecting a template used to display each item.
		/// </summary>
		public DataTemplateSelector ItemTemplateSelector
		{
			get { return (DataTemplateSelector)GetValue(ItemTemplateSelectorProperty); }
			set { SetValue(ItemTemplateSelectorProperty, value); }
		}
		#endregion

		/// <summary>
		/// Each new source's change stream is pushed here. ObserveVectorChanged maps these streams
		/// through SelectManyDisposePrevious.
		/// </summary>
		private readonly Subject<IObservable<IVectorChangedEventArgs>> _vectorChanges = new Subject<IObservable<IVectorChangedEventArgs>>();

		/// <summary>
		/// Stays the previous part until Init replaces it.
		/// </summary>
		private ICollectionPart _previous = new EmptyCollectionPart();

		/// <summary>
		/// Returns the element type of the first IList&lt;T&gt; interface that GetInterfaces lists
		/// for a type, or null when there is none. For example, List&lt;string&gt; gives string,
		/// and ArrayList gives null. It is static, so all instances share it.
		/// </summary>
		private static readonly Func<Type, Type> _listOf = ((Func<Type, Type>)((Type type) =>
			type.GetInterfaces()
				.Where(interfaceType => interfaceType.GetTypeInfo().IsGenericType && interfaceType.GetGenericTypeDefinition() == typeof(IList<>))
				.Select(interfaceType => interfaceType.GenericTypeArguments[0])
				.FirstOrDefault()))
			.AsMemoized();

		/// <summary>
		/// These three defaults describe an empty source: no item is found, the count is 0 and any
		/// index is out of range.
		/// </summary>
		private Func<object, int> _indexOf = _ => -1;

		private Func<int, object> _elementAt = index => { throw new ArgumentOutOfRangeException(nameof(index)); };
		private Func<int> _count = () => 0;

		public ItemsSource()
			: base()
		{
			// Finds SetTypedGeneric by name, closes it over the given type and binds it to this
			// instance as an Action<object>.
			_setGenericValue = ((Func<Type, Action<object>>)((Type type) =>
				(Action<object>)typeof(ItemsSource)
				.GetTypeInfo()
				.GetDeclaredMethod(nameof(SetTypedGeneric))
				.MakeGenericMethod(type)
				.CreateDelegate(typeof(Action<object>), this)))
				.AsMemoized();
		}

		/// <summary>
		/// The checks run in order: null, ICollectionView, a typed IList&lt;T&gt;, non-generic
		/// IList, IEnumerable, and finally any other single object.
		/// </summary>
		private void SetValue(object value)
		{
			// A null Items value becomes an empty list, so this part adds zero to Count.
			if (value == null)
			{
				SetGeneric(new object[0]);
			}
			else if (value is ICollectionView)
			{
				SetGeneric((ICollectionView)value);
			}
			else
			{
				// A typed list is tried before the non-generic IList check, so a List<int> takes
				// the SetTypedGeneric path.
				var listType = _listOf(value.GetType());
				if (listType != null)
				{
					var set = _setGenericValue(listType);
					set(value);
				}
				else if (value is IList)
				{
					Set((IList)value);
				}
				else if(value is IEnumerable)
				{
					// A plain enumerable is enumerated in full now, on the calling thread, and its
					// items are copied through ToObjectArray.
					this.Log().Warn("------------------------------------------------------------\r\n"
						+ "You should not bind directly an Enumerable (or Collection) into UI. Enumeration will be executed by UI thread.\r\n"
						+ "NOTE: An a current limitation of co,posite items source, complete enumeration will be done IMMEDIATELY !!!\r\n"
						+ "----------------------------------------------------------");
					SetGeneric(((IEnumerable)value).ToObjectArray());
				}
				else
				{
					// Any other object becomes a one-item list, so binding a single value still
					// shows one item.
					SetGeneric(new object[] { value });
				}
			}
		}

		/// <summary>
		/// Reached only through _setGenericValue, which looks this method up by its name, so
		/// renaming it breaks that lookup.
		/// </summary>
		[O(Exclude = true)]
		private void SetTypedGeneric<T>(object value)
		{
			var list = (IList<T>)value;

			// An item that is not a T reports -1, so IndexOf and GetTemplate hand it to the
			// previous part.
			_indexOf = i => i is T ? list.IndexOf((T)i) : -1;
			_elementAt = index => list[index];
			_count = () => list.Count;

			UpdateVectorChanged(list);
		}

		private void SetGeneric(IList<object> list)
		{
			_indexOf = list.IndexOf;
			_elementAt = index => list[index];
			_count = () => list.Count;

			UpdateVectorChanged(list);
		}

		/// <summary>
		/// Prefixes the source's changes with a Reset at index 0. Because of Scheduler.Immediate,
		/// each subscriber gets that reset synchronously and rebuilds after a source swap.
		/// </summary>
		private void UpdateVectorChanged(object source)
		{
			_vectorChanges.OnNext(
				source
				.ObserveVectorChanged()
				.StartWith(Scheduler.Immediate, new VectorChangedEventArgs(CollectionChange.Reset, 0)));
		}

		/// <summary>
		/// Links this part after previous. From then on, ElementAt, IndexOf, Count and event
		/// indices are shifted by previous.Count.
		/// </summary>
		public void Init(ICollectionPart previous)
		{
			_previous = previous.Validation().NotNull(nameof(previous));
		}

		/// <summary>
		/// With 3 items in the previous part, index 1 reads previous[1] and index 4 reads local
		/// index 1 of this part.
		/// </summary>
		public object ElementAt(int index)
		{
			var offset = _previous.Count;

			if (index < offset)
			{
				return _previous.ElementAt(index);
			}
			else
			{
				return _elementAt(index - offset);
			}
		}

		/// <summary>
		/// This part is searched first. A local match at 2, with 3 items before it, returns 5. A
		/// miss defers to the previous part, so an item found in both parts reports this part's
		/// position.
		/// </summary>
		public int IndexOf(object item)
		{
			var index = _indexOf(item);
			if (index < 0)
			{
				return _previous.IndexOf(item);
			}
			else
			{
				return index + _previous.Count;
			}
		}

		/// <summary>
		/// An item found in this part gets ItemTemplate, or the selector's choice when ItemTemplate
		/// is null. Other items are resolved by the earlier parts.
		/// </summary>
		public DataTemplate GetTemplate(object item, DependencyObject container)
		{
			var index = _indexOf(item);

			if (index < 0)
			{
				return _previous.GetTemplate(item, container);
			}
			else
			{
				return ItemTemplate ?? ItemTemplateSelector.SelectOrDefault(s => s.SelectTemplate(item, container));
			}
		}

		/// <summary>
		/// Because each part adds the previous part's count, the last part's Count is the size of
		/// the whole chain.
		/// </summary>
		public int Count
		{
			get
			{
				return _previous.Count + _count();
			}
		}

		/// <summary>
		/// Merges the previous part's events, whose indices are already correct, with this part's
		/// events shifted by ToLocalArgs. The stream is seeded with the current Items' changes, and
		/// later sources arrive through _vectorChanges.
		/// </summary>
		public IObservable<IVectorChangedEventArgs> ObserveVectorChanged()
		{
			return _previous.ObserveVectorChanged()
				.Merge(_vectorChanges
					.StartWith(Scheduler.Immediate, Items.ObserveVectorChanged())
					.SelectManyDisposePrevious(o => o.Select(ToLocalArgs)));
		}

		/// <summary>
		/// Shifts a local change index past the previous part: with 3 items before it, local index
		/// 2 becomes 5.
		/// </summary>
		private IVectorChangedEventArgs ToLocalArgs(IVectorChangedEventArgs args)
		{
			return new VectorChangedEventArgs(args.CollectionChange, (uint)_previous.Count + args.Index);
		}
	}
}

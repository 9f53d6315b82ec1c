using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using System.Diagnostics.CodeAnalysis;
using velneNex.Umbrella.Views.Behaviors;
using Windows.UI.Xaml.Media;

namespace ApplicationFramework.Behaviors
{
	/// <summary>
	/// A behavior that provides support in a ListView for alternating the background color
	/// of odd and even rows.
	/// </summary>
	/// <remarks>
	/// For performance reasons, this behavior should only be used if the ListView has no more
	/// than 25 items since the style selector gets called for every ListViewItem for editing,
	/// adding, or removing an item.
	/// </remarks>
	public class AlternateBackgroundColorListViewBehavior : BehaviorBase<ListViewBase>
	{
		public static readonly DependencyProperty OddItemContainerStyleProperty = DependencyProperty.Register(
			"OddItemContainerStyle",
			typeof(Style),
			typeof(AlternateBackgroundColorListViewBehavior),
			new PropertyMetadata(null)
		);

		public Style OddItemContainerStyle
		{
			get { return (Style)GetValue(OddItemContainerStyleProperty); }
			set { SetValue(OddItemContainerStyleProperty, value); }
		}

		public static readonly DependencyProperty EvenItemContainerStyleProperty = DependencyProperty.Register(
			"EvenItemContainerStyle",
			typeof(Style),
			typeof(AlternateBackgroundColorListViewBehavior),
			new PropertyMetadata(null)
		);

		public Style EvenItemContainerStyle
		{
			get { return (Style)GetValue(EvenItemContainerStyleProperty); }
			set { SetValue(EvenItemContainerStyleProperty, value); }
		}

		protected override IDisposable Attach()
		{
			// An existing ItemContainerStyleSelector is never replaced, so the odd and even styles
			// take effect only when none was set.
			if (AssociatedObject.ItemContainerStyleSelector == null)
			{
				// The styles are read once at attach; later changes to OddItemContainerStyle or
				// EvenItemContainerStyle do not reach this selector.
				AssociatedObject.ItemContainerStyleSelector = new ListViewItemContainerStyleSelector(OddItemContainerStyle, EvenItemContainerStyle, AssociatedObject);
			}

			return Disposable.Empty;
		}

		private class ListViewItemContainerStyleSelector : StyleSelector
		{
			private Style _oddItemContainerStyle;
			private Style _evenItemContainerStyle;

			private ListViewBase _listView;

			public ListViewItemContainerStyleSelector(Style oddItemContainerStyle, Style evenItemContainerStyle, ListViewBase listView)
			{
				this._oddItemContainerStyle = oddItemContainerStyle;
				this._evenItemContainerStyle = evenItemContainerStyle;
				this._listView = listView;
			}

			/// <summary>
			/// Parity comes from the container's current index, so index 0 gets the even style and
			/// index 1 the odd style. After an insert or removal, rows keep their old style until
			/// the selector runs again.
			/// </summary>
			protected override Style SelectStyleCore(object item, DependencyObject container)
			{
				var listViewItem = container as ListViewItem;
				return _listView.IndexFromContainer(listViewItem) % 2 == 0 ? _evenItemContainerStyle : _oddItemContainerStyle;
			}
		}
	}
}

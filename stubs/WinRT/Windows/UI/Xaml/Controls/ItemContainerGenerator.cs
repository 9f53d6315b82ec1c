// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Controls
{
	public sealed class ItemContainerGenerator
	{
		private readonly ItemsControl _owner;

		internal ItemContainerGenerator(ItemsControl owner)
		{
			_owner = owner;
		}

		public DependencyObject ContainerFromItem(object item) => _owner.ContainerFromItem(item);

		public DependencyObject ContainerFromIndex(int index) => _owner.ContainerFromIndex(index);

		public object ItemFromContainer(DependencyObject container) => _owner.ItemFromContainer(container);

		public int IndexFromContainer(DependencyObject container) => _owner.IndexFromContainer(container);
	}
}

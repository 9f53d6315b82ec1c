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
	}
}

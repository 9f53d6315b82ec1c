// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Controls
{
	/// <summary>
	/// This does not host the owning control's items panel here, unlike WinRT, where it shows the
	/// items.
	/// </summary>
	public sealed class ItemsPresenter : FrameworkElement
	{
		public static DependencyProperty PaddingProperty { get; } = DependencyProperty.Register("Padding", typeof(Thickness), typeof(ItemsPresenter), new PropertyMetadata(new Thickness()));

		public Thickness Padding { get => (Thickness)GetValue(PaddingProperty); set => SetValue(PaddingProperty, value); }
	}
}

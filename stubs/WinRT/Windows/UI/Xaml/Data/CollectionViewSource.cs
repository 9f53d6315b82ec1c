// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Data
{
	/// <summary>Gives a view (with a current item, and groups when the source is grouped) over a collection.</summary>
	public sealed class CollectionViewSource : DependencyObject
	{
		public CollectionViewSource()
		{
		}

		public static DependencyProperty SourceProperty { get; } = DependencyProperty.Register("Source", typeof(object), typeof(CollectionViewSource), new PropertyMetadata(null, OnSourceChanged));
		public static DependencyProperty ViewProperty { get; } = DependencyProperty.Register("View", typeof(ICollectionView), typeof(CollectionViewSource), new PropertyMetadata(null));
		public static DependencyProperty IsSourceGroupedProperty { get; } = DependencyProperty.Register("IsSourceGrouped", typeof(bool), typeof(CollectionViewSource), new PropertyMetadata(false, OnSourceChanged));
		public static DependencyProperty ItemsPathProperty { get; } = DependencyProperty.Register("ItemsPath", typeof(PropertyPath), typeof(CollectionViewSource), new PropertyMetadata(null, OnSourceChanged));

		public object Source { get => GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
		public ICollectionView View => (ICollectionView)GetValue(ViewProperty);
		public bool IsSourceGrouped { get => (bool)GetValue(IsSourceGroupedProperty); set => SetValue(IsSourceGroupedProperty, value); }
		public PropertyPath ItemsPath { get => (PropertyPath)GetValue(ItemsPathProperty); set => SetValue(ItemsPathProperty, value); }

		private static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var cvs = (CollectionViewSource)d;
			(cvs.View as CollectionView)?.Detach();
			cvs.SetValue(ViewProperty, cvs.Source == null ? null : new CollectionView(cvs.Source, cvs.IsSourceGrouped, cvs.ItemsPath));
		}
	}
}

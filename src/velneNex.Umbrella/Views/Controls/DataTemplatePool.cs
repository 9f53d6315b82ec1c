using velneNex.Umbrella.Collections;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;

namespace velneNex.Umbrella.Views.Controls
{
	/// <summary>
	/// This control exists to overcome the performance issue
	/// that winrt templates inside a listview templates are quite slow
	/// to instantiate.  This is because we cannot share a static resource
	/// because winrt templates are not freezable (they derive from DependencyObject
	/// instead of Freezable).  Use this by putting an instance of this control into 
	/// the datatemplate.
	/// 
	/// <controls:DataTemplatePool Width="12">
	///<controls:DataTemplatePool.PooledDataTemplate>
	///    <DataTemplate>
	///      <Grid Background="Transparent">
	///        <Grid.RowDefinitions>
	///          <RowDefinition Height="*"/>
	///          <RowDefinition Height="Auto"/>
	///        </Grid.RowDefinitions>
	///        <Border Background="{StaticResource ApplicationForegroundBrush}"
	///            Opacity="0.4"
	///            Height="{Binding . ,Mode=OneWay,Converter={StaticResource dataundoundstackheightconverter}}"
	///            VerticalAlignment="Bottom"
	///            Grid.Row="0" Grid.RowSpan="2"/>
	///        <Line Grid.Row="1" Stroke="{StaticResource ApplicationForegroundBrush}" X2="1" Stretch="Fill"
	/// StrokeThickness="1"/>
	///      </Grid>
	///    </DataTemplate>
	///  </controls:DataTemplatePool.PooledDataTemplate>
	///</controls:DataTemplatePool>
	/// 
	/// 
	/// </summary>
	[Windows.UI.Xaml.Markup.ContentPropertyAttribute(Name = "PooledDataTemplate")]
	public class DataTemplatePool : ContentControl
	{
		public static readonly DependencyProperty PooledDataTemplateProperty = DependencyProperty.Register(
			"PooledDataTemplate",
			typeof(DataTemplate),
			typeof(DataTemplatePool),
			new PropertyMetadata(null)
			);

		public DataTemplate PooledDataTemplate
		{
			get { return (DataTemplate)GetValue(PooledDataTemplateProperty); }
			set { SetValue(PooledDataTemplateProperty, value); }
		}

		public static readonly DependencyProperty PoolNameProperty = DependencyProperty.Register(
			"PoolName",
			typeof(string),
			typeof(DataTemplatePool),
			new PropertyMetadata(null)
			);

		public string PoolName
		{
			get { return (string)GetValue(PoolNameProperty); }
			set { SetValue(PoolNameProperty, value); }
		}

		/// <summary>
		/// Reuses the most recently returned element from the pool named PoolName, otherwise loads
		/// a new one. Controls sharing a PoolName receive each other's elements, so they must use
		/// the same template.
		/// </summary>
		private DependencyObject Realize()
		{

			DependencyObject dobj = null;
			if (string.IsNullOrWhiteSpace(PoolName))
				throw new InvalidOperationException("You must specify a PoolName.  Common mistake would be to set Name instead of PoolName. Name=" + Name);
			var list = GetList(PoolName);
			if (IsPoolingEnabled)
			{
				lock (list)
				{
					if (list.Count > 0)
					{
						// The last entry is the newest, so it is the one least likely to be
						// scavenged.
						var dt = list.Last.Value;
						list.RemoveLast();
						dobj = dt.DependencyObject;
					}
				}
			}
			if (dobj == null)
			{
				try
				{
					dobj = PooledDataTemplate.LoadContent();
				}
				catch (Exception ex)
				{
					this.Log().Error("Error in DataTemplate creation (LoadContent)", ex);
					throw;
				}
			}

			return dobj;
		}

		private class TemplateEntry
		{
			public TemplateEntry(DependencyObject dependencyObject)
			{
				TimeStamp = DateTime.UtcNow;
				DependencyObject = dependencyObject;
			}

			public DateTime TimeStamp { get; private set; }
			public DependencyObject DependencyObject { get; private set; }

		}

		/// <summary>
		/// Static and keyed by PoolName. Each list is locked on every change because Scavenge runs
		/// on the thread pool.
		/// </summary>
		private static readonly SynchronizedDictionary<string, LinkedList<TemplateEntry>> _pool
			= new SynchronizedDictionary<string, LinkedList<TemplateEntry>>();

		/// <summary>
		/// There is no guarantee that a pooled element will stay in the pool any amount of time
		/// </summary>
		public static TimeSpan TimeToLive { get; set; }

		public static bool IsPoolingEnabled { get; set; }

		/// <summary>
		/// Runs once per process, so only one scavenging timer exists.
		/// </summary>
		static DataTemplatePool()
		{
			TimeToLive = TimeSpan.FromMinutes(1);
			IsPoolingEnabled = true;
			Scavenge();
		}

		private static LinkedList<TemplateEntry> GetList(string poolName)
		{
			return _pool.GetOrAdd(poolName, k => new LinkedList<TemplateEntry>());
		}

		private static void Scavenge()
		{
			// Every 60 seconds it drops entries older than TimeToLive. With the 1 minute default,
			// an entry returned at t=0 is removed at the first scan after t=60 s, so no later than
			// about t=120 s.
			Scheduler.AsPeriodic(ThreadPoolScheduler.Instance)
			.SchedulePeriodic<object>(null,
				TimeSpan.FromSeconds(60),
				state =>
				{
					try
					{
						var now = DateTime.UtcNow;
						foreach (var item in _pool)
						{
							var list = item.Value;
							lock (list)
							{
								list.Remove(t => t.TimeStamp + TimeToLive < now);
							}
						}
					}
					catch (Exception ex)
					{

						Umbrella.Logging.LogManager.GetLogger(typeof(DataTemplatePool)).Error("Error scavenging DataTemplatePool", ex);
					}
					// Returning the state keeps the periodic schedule going; the catch keeps an
					// exception from escaping onto the thread pool.
					return state;
				});

		}

		private void DataTemplatePool_Loaded(object sender, RoutedEventArgs e)
		{
			Content = Realize();
		}

		private void DataTemplatePool_Unloaded(object sender, RoutedEventArgs e)
		{
			// With pooling disabled the element is dropped instead of being returned to the pool.
			if (Content != null && IsPoolingEnabled)
			{
				var list = GetList(PoolName);
				lock (list)
				{
					list.AddLast(new TemplateEntry((DependencyObject)Content));
				}
			}

			// An element can have only one parent, so it must be detached here before another pool
			// user can host it.
			Content = null;
		}
	}
}

using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Pages.Diagnostics
{
	/// <summary>
	/// Page of the "DiagPerformance" activity (see Views/Activities/Layouts.cs). Its view model, PerformancePageViewModel,
	/// is created and set as its DataContext by the activity that shows it. Its tools, PerformanceViewModel and
	/// CacheViewModel, load with the elements named after them ("performance", "cache").
	/// </summary>
	public sealed class PerformancePage : Page
	{
		private readonly Grid _tools = new Grid();
		private readonly Grid _performance = new Grid { Name = "performance" };
		private readonly Grid _cache = new Grid { Name = "cache" };

		public PerformancePage()
		{
			_tools.Children.Add(_performance);
			_tools.Children.Add(_cache);
			Content = _tools;

			// A tool waits for the Loaded of its element, which the page raised before the tool was
			// there: as a pivot realizes its items once the page is shown, the element is loaded
			// again when the page gets its view model and when the view model announces the tool
			// (under its indexer, "Item[name]"), each time once more a moment later.
			DataContextChanged += (s, e) =>
			{
				if (e.NewValue is INotifyPropertyChanged model)
				{
					Realize(_performance);
					Realize(_cache);
					model.PropertyChanged += (m, p) =>
					{
						if (p.PropertyName == "Item[PerformanceViewModel]") Realize(_performance);
						if (p.PropertyName == "Item[CacheViewModel]") Realize(_cache);
					};
				}
			};
		}

		private async void Realize(FrameworkElement element)
		{
			await Reload(element);
			await Task.Delay(TimeSpan.FromMilliseconds(300));
			await Reload(element);
		}

		private Task Reload(FrameworkElement element)
		{
			return Dispatcher.RunAsync(CoreDispatcherPriority.Low, () =>
			{
				_tools.Children.Remove(element);
				_tools.Children.Add(element);
			}).AsTask();
		}
	}
}

/*
 * Debug-only leak finder driven by Ctrl+Alt key chords on the shell. The A chord stores weak
 * references to every element in the current window's visual tree as a baseline, and B stores a
 * second snapshot. C forces garbage collection and logs each object from the second snapshot that
 * is still alive and absent from the baseline, indented by its tree depth. Before B has run, C
 * reports nothing; before A, it reports every surviving object from B. X empties the navigation
 * frame, the controller and a stacked presenter, then forces collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Navigation;
using velneNex.Umbrella.Views.Navigation;
using velneNex.Umbrella.Views.Controls;

namespace velneNex.Umbrella.Diagnostics
{
	using Windows.UI.Xaml.Input;

	public class VisualTreeLeakUtilitiesExtension<TApplicationPages> : velneNex.Umbrella.Extensibility.IExtension<IDiagnosticsRuntime>
	{
		/// <summary>
		/// Attached value written on each visited element holding its depth below
		/// Window.Current.Content, where the root is 0; the dump reads it to indent output, and
		/// because it lives on the element, a later snapshot overwrites the depth an earlier one
		/// set.
		/// </summary>
		public static readonly DependencyProperty LevelProperty = DependencyProperty.Register("LevelProperty", typeof(int), typeof(DependencyObject), new PropertyMetadata(0));

		/// <summary>
		/// Baseline snapshot filled by the A chord; weak references mean holding a snapshot never
		/// keeps an element alive.
		/// </summary>
		private List<WeakReference<DependencyObject>> _initial = new List<WeakReference<DependencyObject>>();
		/// <summary>
		/// Second snapshot filled by the B chord; only its survivors are ever reported.
		/// </summary>
		private List<WeakReference<DependencyObject>> _forward = new List<WeakReference<DependencyObject>>();

		private UIElement _shell;
		private Panel _navigationFrame;
		private KeepAliveNavigationController<TApplicationPages> _navigationController;

		public VisualTreeLeakUtilitiesExtension(UIElement shell, Panel navigationFrame, INavigationController<TApplicationPages> navigationController) 
		{
			_shell = shell;
			_navigationFrame = navigationFrame;
			// Only a KeepAliveNavigationController is accepted; any other controller fails the
			// NotNull validation with the message below.
			_navigationController = navigationController
				.SelectOrDefault(x => x as KeepAliveNavigationController<TApplicationPages>)
				.Validation()
				.NotNull("This extension can only be used with a KeepAlive navigation controller");

			_shell.KeyDown += _shell_KeyDown;

			// Turned off for the whole app, not just this instance, and never turned back on here.
			DataTemplatePool.IsPoolingEnabled = false;
			this.Log().Warn("********* DISABLED DATA TEMPLATE POOLING");
		}

		private async void _shell_KeyDown(object sender, KeyRoutedEventArgs e)
		{
			// Menu is the Alt key, so every chord below needs both Ctrl and Alt held down.
			if ((Windows.UI.Core.CoreWindow.GetForCurrentThread().GetKeyState(Windows.System.VirtualKey.Control) & Windows.UI.Core.CoreVirtualKeyStates.Down) == Windows.UI.Core.CoreVirtualKeyStates.Down
				&& (Windows.UI.Core.CoreWindow.GetForCurrentThread().GetKeyState(Windows.System.VirtualKey.Menu) & Windows.UI.Core.CoreVirtualKeyStates.Down) == Windows.UI.Core.CoreVirtualKeyStates.Down)
			{
				if (e.Key == Windows.System.VirtualKey.A)
				{
					HardGCCollect();

					CollectReferences(_initial);
					await new MessageDialog("Collected base state").ShowAsync();
				}
				else if (e.Key == Windows.System.VirtualKey.B)
				{
					HardGCCollect();

					CollectReferences(_forward);
					await new MessageDialog("Collected peak state").ShowAsync();
				}
				else if (e.Key == Windows.System.VirtualKey.C)
				{
					HardGCCollect();

					// Example: a Grid seen at A and still alive is dropped because its target
					// matches a baseline target, while a page created after A and still reachable
					// is kept and logged.
					var alive = _forward
						.Select(elementAndLevel => elementAndLevel.GetTarget())
						.Trim()
						.Where(forwardTarget => _initial.FirstOrDefault(initial => initial.GetTarget() == forwardTarget) == null);
					
					this.Log().Warn("---------------- ALIVE OBJECT FROM FORWARD ---------");
					foreach (var aliveObject in alive)
					{
						var builder = new StringBuilder();
						// One dot per depth level, so an element at level 3 prints as '...Border'.
						for (int i = 0; i < (int)aliveObject.GetValue(VisualTreeLeakUtilitiesExtension<TApplicationPages>.LevelProperty); i++)
						{
							builder.Append(".");
						}
						builder.Append(GetDisplayName(aliveObject));

						this.Log().Warn(builder.ToString());
					}
					this.Log().Warn("---------------- END OF ALIVE OBJECT FROM FORWARD ---------");

					await new MessageDialog("Dumped uncollected state").ShowAsync();
				} if(e.Key == Windows.System.VirtualKey.X) {
					// Frame children go first, then controller and presenter state, so the
					// collection that follows can reclaim pages nothing else holds.
					_navigationFrame.Children.Clear();
					_navigationController.Clear();

					(_navigationController.NavigationPresenter as StackedNavigationPresenter).Maybe(navPresenter =>
					{
						navPresenter.Clear();
					});

					HardGCCollect();
				}
			}
		}

		private void CollectReferences(List<WeakReference<DependencyObject>> toList)
		{
			// Each snapshot replaces the previous contents of that list.
			toList.Clear();

			var visitor = new VisualTreeVisitor();
			visitor.Visit(Window.Current.Content, (element, level) =>
			{
				element.SetValue(VisualTreeLeakUtilitiesExtension<TApplicationPages>.LevelProperty, level);

				{
					toList.Add(new WeakReference<DependencyObject>(element));
				}
			});
		}

		/// <summary>
		/// A named FrameworkElement gets its Name in parentheses, e.g. a Button named Ok gives
		/// 'Button (Ok)'; anything else gives only the type name.
		/// </summary>
		private string GetDisplayName(DependencyObject dependencyObject)
		{
			var element = dependencyObject as FrameworkElement;

			if (element != null && element.Name.HasValue())
			{
				return dependencyObject.GetType().Name + " (" + element.Name + ")";
			}
			else
			{
				return dependencyObject.GetType().Name;
			}
		}

		private class VisualTreeVisitor
		{
			public void Visit(DependencyObject root, Action<DependencyObject, int> elementFoundAtLevel)
			{
				Visit(root, 0, elementFoundAtLevel);
			}

			/// <summary>
			/// Depth-first pre-order walk: the callback sees a parent before its children, with
			/// level rising by one per step down, and recursion depth equals tree depth.
			/// </summary>
			private void Visit(DependencyObject root, int currentLevel, Action<DependencyObject, int> elementFoundAtLevel)
			{
				elementFoundAtLevel(root, currentLevel);

				var childrenCount = VisualTreeHelper.GetChildrenCount(root);
				for (int i = 0; i < childrenCount; i++)
				{
					this.Visit(VisualTreeHelper.GetChild(root, i), currentLevel + 1, elementFoundAtLevel);
				}
			}
		}

		/// <summary>
		/// The second collection reclaims objects whose finalizers ran during the wait, so objects
		/// reported afterwards are still reachable.
		/// </summary>
		private void HardGCCollect()
		{
			GC.Collect();
			GC.WaitForPendingFinalizers();
			GC.Collect();
		}

		#region IExtension<IDiagnosticsRuntime> Members

		/// <summary>
		/// All work happens in the constructor and key handler; applying the extension to a runtime
		/// does nothing.
		/// </summary>
		void velneNex.Umbrella.Extensibility.IExtension<IDiagnosticsRuntime>.ApplyTo(IDiagnosticsRuntime target)
		{
		}

		void velneNex.Umbrella.Extensibility.IExtension.ApplyTo(object target)
		{
		}

		#endregion
	}
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using CommonServiceLocator;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using Solridex.Business.Contracts;
using Solridex.Presentation.Content.Library;
using Solridex.Views;
using Solridex.Views.Pages.Discover;
using Windows.ApplicationModel.Activation;
using Windows.ApplicationModel.Core;
using Windows.Foundation.Collections;
using Windows.Phone.UI.Input;
using Windows.Storage;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Media;
using Xunit;
using Xunit.Sdk;

namespace Solridex.Tests.Start
{
	/// <summary>
	/// The program, started once for the process as the host starts it: its Main on a thread of its
	/// own (Application.Start runs the app on the stand-in's UI thread until the window closes),
	/// against the story server and data folder that StoryHubServer names in SOLRIDEX_SERVER and
	/// SOLRIDEX_DATA. What it shows is read on the UI thread: the page in the shell's
	/// NavigationFrame that is visible (the pages it leaves are faded out, not removed).
	/// </summary>
	public sealed class RunningProgram : IDisposable
	{
		public static readonly TimeSpan Timeout = TimeSpan.FromSeconds(20);

		private Thread _host;
		private Task<(Page Page, object ViewModel)> _launch;
		private Task _signIn;

		/// <summary>Starts the program (once) and gives the first screen it shows.</summary>
		public Task<(Page Page, object ViewModel)> Launch()
		{
			lock (this)
			{
				if (_launch == null)
				{
					_host = new Thread(() => App.Main(new string[0])) { IsBackground = true, Name = "Host" };
					_host.Start();
					_launch = WaitForPage<Page>();
				}
				return _launch;
			}
		}

		/// <summary>
		/// Signs a reader in (once) on the first screen, as a person does: the login form's fields,
		/// then its Login command; waits for the Discover that the launch asked for, which waited on
		/// the sign-in.
		/// </summary>
		public Task SignIn(string username, string password)
		{
			lock (this)
			{
				return _signIn ?? (_signIn = SignInCore(username, password));
			}
		}

		private async Task SignInCore(string username, string password)
		{
			var first = await Launch();
			var login = await Until(first.ViewModel, "LoginViewModel", v => v != null);
			await Write(login, "Username", username);
			await Write(login, "Password", password);
			await TapWhenEnabled(login, "Login");
			await WaitForPage<DiscoverPage>();
		}

		/// <summary>Waits until the top page shown is a <typeparamref name="TPage"/>; gives it with its DataContext.</summary>
		public async Task<(Page Page, object ViewModel)> WaitForPage<TPage>() where TPage : Page
		{
			var deadline = DateTime.UtcNow + Timeout;
			var shown = new (Page Page, object ViewModel)[0];
			while (DateTime.UtcNow < deadline)
			{
				shown = await OnUiThread(() => ShownPages().Select(p => (p, p.DataContext)).ToArray());
				// The page's own view model: until the presenter sets it, the page inherits the one
				// of the element holding it.
				if (shown.Length >= 1 && shown.Last().Page is TPage && await OnUiThread(() => shown.Last().Page.ReadLocalValue(FrameworkElement.DataContextProperty) != DependencyProperty.UnsetValue))
				{
					return shown.Last();
				}
				await Task.Delay(100);
			}
			throw new XunitException(string.Format("{0} was not shown within {1} s; shown: [{2}]",
				typeof(TPage).Name, Timeout.TotalSeconds, string.Join(", ", shown.Select(s => s.Page.GetType().Name))));
		}

		/// <summary>Waits until the controller's stack holds <paramref name="activity"/> (or no longer does).</summary>
		public static async Task Shown(IViewActivitiesController controller, string activity, bool shown)
		{
			var deadline = DateTime.UtcNow + Timeout;
			var stack = new string[0];
			while (DateTime.UtcNow < deadline)
			{
				stack = (await controller.GetAndObserveStack().FirstAsync()).GlobalStack.Select(a => a.Activity.Name).ToArray();
				if (stack.Contains(activity) == shown)
				{
					return;
				}
				await Task.Delay(100);
			}
			throw new XunitException(activity + (shown ? " not shown" : " still shown") + "; stack: " + string.Join(",", stack));
		}

		/// <summary>The main window's container, as the shell's view model holds it.</summary>
		public Task<IServiceLocator> Container() =>
			OnUiThread(() => ((ViewModelBase)((Shell)Window.Current.Content).DataContext).ServiceLocator);

		/// <summary>The program's container, once clara_reads is signed in.</summary>
		public async Task<IServiceLocator> SignedIn()
		{
			await SignIn("clara_reads", "readwrite1");
			return await Container();
		}

		/// <summary>
		/// The host activates the app with the end of a file pick (no file picked) and the picker's
		/// continuation data, as after the app was terminated while the picker ran. The stand-in's
		/// FileOpenPicker reports a running app, for which Module.Init leaves the screen as it is,
		/// and it has no public way to report another state: its own activation path
		/// (Application.ActivateFromHost, to App.OnActivated on the UI thread) is reached here.
		/// </summary>
		public static void ContinueAfterFilePick(ValueSet continuationData)
		{
			var args = typeof(FileOpenPickerContinuationEventArgs)
				.GetConstructors(BindingFlags.NonPublic | BindingFlags.Instance).Single()
				.Invoke(new object[] { new StorageFile[0], continuationData, ApplicationExecutionState.Terminated });
			typeof(Application)
				.GetMethod("ActivateFromHost", BindingFlags.NonPublic | BindingFlags.Static)
				.Invoke(null, new[] { args });
		}

		/// <summary>
		/// Reads a binding path on the UI thread, as a XAML binding would: each segment is a dynamic
		/// property of a view model (vm["X"]) or a CLR property.
		/// </summary>
		public static Task<object> Read(object root, string path) => OnUiThread(() => ReadPath(root, path));

		private static object ReadPath(object value, string path)
		{
			foreach (var segment in path.Split('.', StringSplitOptions.RemoveEmptyEntries))
			{
				if (value == null)
				{
					return null;
				}
				value = value is ViewModelBase model
					? model[segment]
					: (value.GetType().GetProperty(segment, BindingFlags.Public | BindingFlags.Instance) ?? throw new XunitException(value.GetType().Name + " has no " + segment)).GetValue(value);
			}
			return value;
		}

		/// <summary>Reads a binding path until <paramref name="ok"/> holds; gives the value.</summary>
		public static async Task<object> Until(object root, string path, Func<object, bool> ok)
		{
			var deadline = DateTime.UtcNow + Timeout;
			object value = null;
			while (DateTime.UtcNow < deadline)
			{
				value = await Read(root, path);
				if (ok(value))
				{
					return value;
				}
				await Task.Delay(100);
			}
			throw new XunitException(path + " stayed " + (value ?? "null"));
		}

		/// <summary>The value of the async value at <paramref name="path"/>, once it is present and <paramref name="ok"/> holds.</summary>
		public static async Task<object> UntilValue(object root, string path, Func<object, bool> ok)
		{
			var state = (AsyncValueState)await Until(root, path + ".CurrentFullState",
				s => s is AsyncValueState a && a.State == AsyncValueDataState.ValuePresent && ok(a.ValueContext?.Value));
			return state.ValueContext.Value;
		}

		/// <summary>The story id of a list item: a library item, a story, or a reading list's item.</summary>
		public static string Id(object item) =>
			(item as LibraryItemViewModel)?.Story.Id ?? (item as StoryData)?.Id ?? (item?.GetType().GetProperty("Item")?.GetValue(item) as StoryData)?.Id;

		/// <summary>
		/// The items the async value at <paramref name="path"/> shows once <paramref name="ok"/>
		/// holds (by default: some): its view is initialized as its presenter does, and a paged
		/// list is asked for its first page as a list view asks it; read by index on the UI thread.
		/// </summary>
		public static async Task<List<object>> Items(object root, string path, Func<List<object>, bool> ok = null)
		{
			var avvm = await Bind(root, path);
			var deadline = DateTime.UtcNow + Timeout;
			while (true)
			{
				var value = await Read(avvm, "CurrentFullState.ValueContext.Value");
				var empty = Equals(await Read(avvm, "CurrentFullState.State"), AsyncValueDataState.Empty);
				var items = await OnUiThread(() => value is IList list ? Enumerable.Range(0, list.Count).Select(i => list[i]).ToList() : ((value as IEnumerable) ?? new object[0]).Cast<object>().ToList());
				if ((value != null || empty) && (ok ?? (l => l.Count > 0))(items))
				{
					return items;
				}
				if (DateTime.UtcNow > deadline)
				{
					throw new XunitException(path + " stayed " + items.Count + " items: " + string.Join(", ", items.Select(Id)));
				}
				if (value is ISupportIncrementalLoading paged && items.Count == 0 && await OnUiThread(() => paged.HasMoreItems))
				{
					await OnUiThread(() => { paged.LoadMoreItemsAsync(10); return 0; });
				}
				await Task.Delay(100);
			}
		}

		/// <summary>
		/// A press of the phone's back button (the stand-in's event has no public raiser), pressed
		/// again until a page handles it: Discover takes back over once its activity is active in the
		/// controller's stack, which is published 200 ms after it settles.
		/// </summary>
		public static async Task PressBack()
		{
			var deadline = DateTime.UtcNow + Timeout;
			while (!await OnUiThread(() =>
			{
				var args = (BackPressedEventArgs)Activator.CreateInstance(typeof(BackPressedEventArgs), true);
				((Delegate)typeof(HardwareButtons).GetField("BackPressed", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null))?.DynamicInvoke(null, args);
				return args.Handled;
			}))
			{
				Assert.True(DateTime.UtcNow < deadline, "back was not handled");
				await Task.Delay(100);
			}
		}

		/// <summary>
		/// A tap on a control bound to the command at <paramref name="path"/>, once the page has the
		/// command and it is enabled, as a person waits for the button; false when it stays disabled.
		/// </summary>
		public static async Task<bool> Tap(object root, string path, object parameter = null)
		{
			var deadline = DateTime.UtcNow + Timeout;
			while (true)
			{
				var command = await OnUiThread(() => ReadPath(root, path) as System.Windows.Input.ICommand);
				if (await OnUiThread(() => command != null && command.CanExecute(parameter) && Execute(command, parameter)))
				{
					return true;
				}
				if (DateTime.UtcNow > deadline)
				{
					return command != null ? false : throw new XunitException(path + " is not a command");
				}
				await Task.Delay(100);
			}
		}

		/// <summary>A tap that has to happen: fails when the command stays missing or disabled.</summary>
		public static async Task TapWhenEnabled(object root, string path, object parameter = null)
		{
			Assert.True(await Tap(root, path, parameter), path + " stayed disabled");
		}

		/// <summary>
		/// What an AsyncValuePresenter bound to the async value at <paramref name="path"/> does:
		/// once the value is there, tells it a view shows it.
		/// </summary>
		public static async Task<IAsyncValueViewModel> Bind(object root, string path)
		{
			var value = (IAsyncValueViewModel)await Until(root, path, v => v is IAsyncValueViewModel);
			await OnUiThread(() => { value.ViewInitialized(); return 0; });
			return value;
		}

		private static bool Execute(System.Windows.Input.ICommand command, object parameter)
		{
			command.Execute(parameter);
			return true;
		}

		/// <summary>Sets a two-way bound value, as an edit in the view would.</summary>
		public static Task Write(object root, string path, object value) => OnUiThread(() =>
		{
			var dot = path.LastIndexOf('.');
			var target = dot < 0 ? root : ReadPath(root, path.Substring(0, dot));
			var name = path.Substring(dot + 1);
			if (target is ViewModelBase model)
			{
				model[name] = value;
			}
			else
			{
				target.GetType().GetProperty(name).SetValue(target, value);
			}
			return 0;
		});

		public static async Task<T> OnUiThread<T>(Func<T> read)
		{
			var result = default(T);
			await CoreApplication.MainView.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => result = read()).AsTask().WaitAsync(Timeout);
			return result;
		}

		private static IEnumerable<Page> ShownPages()
		{
			var shell = Window.Current.Content as Shell;
			return shell == null ? Enumerable.Empty<Page>() : ShownPages(shell.NavigationFrame);
		}

		private static IEnumerable<Page> ShownPages(DependencyObject element)
		{
			var ui = element as UIElement;
			if (ui != null && (ui.Visibility != Visibility.Visible || ui.Opacity <= 0))
			{
				return Enumerable.Empty<Page>();
			}
			if (element is Page page)
			{
				return new[] { page };
			}
			return Enumerable.Range(0, VisualTreeHelper.GetChildrenCount(element))
				.SelectMany(i => ShownPages(VisualTreeHelper.GetChild(element, i)))
				.ToArray();
		}

		/// <summary>Closes the window (the UI thread ends), then signs out whoever the tests signed in.</summary>
		public void Dispose()
		{
			if (_launch == null)
			{
				return;
			}
			var auth = _launch.IsCompletedSuccessfully ? Container().GetAwaiter().GetResult().GetInstance<IAuthenticationService>() : null;
			OnUiThread(() => { Window.Current.Close(); return 0; }).GetAwaiter().GetResult();
			_host.Join(Timeout);
			auth?.Logout(CancellationToken.None).WaitAsync(Timeout).GetAwaiter().GetResult();
		}
	}
}

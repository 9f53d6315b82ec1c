// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using System.Reflection;
using Windows.UI.Xaml.Navigation;

namespace Windows.UI.Xaml.Controls
{
	/// <summary>
	/// Shows pages: Navigate creates the page (or takes the cached one), raises Navigating (cancellable),
	/// Navigated or NavigationFailed, and calls the pages' OnNavigatingFrom/OnNavigatedFrom/OnNavigatedTo;
	/// the pages left are kept on BackStack for GoBack.
	/// </summary>
	public class Frame : ContentControl
	{
		private readonly Dictionary<Type, Page> _cache = new Dictionary<Type, Page>();
		private object _currentParameter;

		public Frame()
		{
		}

		public IList<PageStackEntry> BackStack { get; } = new List<PageStackEntry>();

		public bool CanGoBack => BackStack.Count > 0;

		public Type CurrentSourcePageType { get; private set; }

		public Type SourcePageType
		{
			get => CurrentSourcePageType;
			set => Navigate(value);
		}

		public event NavigatingCancelEventHandler Navigating;

		public event NavigatedEventHandler Navigated;

		public event NavigationFailedEventHandler NavigationFailed;

		public event NavigationStoppedEventHandler NavigationStopped;

		public bool Navigate(Type sourcePageType) => Navigate(sourcePageType, null);

		public bool Navigate(Type sourcePageType, object parameter)
		{
			if (sourcePageType == null) throw new ArgumentNullException(nameof(sourcePageType));
			return NavigateCore(sourcePageType, parameter, NavigationMode.New);
		}

		/// <summary>
		/// Going back here keeps no forward entry, while the Windows Runtime Frame moves the page
		/// being left onto ForwardStack for GoForward.
		/// </summary>
		public void GoBack()
		{
			if (!CanGoBack) throw new InvalidOperationException("The frame has no page to go back to.");
			var entry = BackStack[BackStack.Count - 1];
			if (NavigateCore(entry.SourcePageType, entry.Parameter, NavigationMode.Back)) BackStack.RemoveAt(BackStack.Count - 1);
		}

		private bool NavigateCore(Type pageType, object parameter, NavigationMode mode)
		{
			var navigating = new NavigatingCancelEventArgs(pageType, parameter, mode);
			Navigating?.Invoke(this, navigating);
			var oldPage = Content as Page;
			if (!navigating.Cancel) oldPage?.OnNavigatingFrom(navigating);
			if (navigating.Cancel)
			{
				NavigationStopped?.Invoke(this, new NavigationEventArgs(null, parameter, pageType, mode));
				return false;
			}

			object content;
			try
			{
				content = CreatePage(pageType);
			}
			catch (Exception ex)
			{
				var failed = new NavigationFailedEventArgs(ex is TargetInvocationException tie && tie.InnerException != null ? tie.InnerException : ex, pageType);
				NavigationFailed?.Invoke(this, failed);
				if (!failed.Handled) throw;
				return false;
			}

			var args = new NavigationEventArgs(content, parameter, pageType, mode);
			oldPage?.OnNavigatedFrom(args);
			if (mode == NavigationMode.New && CurrentSourcePageType != null) BackStack.Add(new PageStackEntry(CurrentSourcePageType, _currentParameter));
			CurrentSourcePageType = pageType;
			_currentParameter = parameter;
			if (content is Page page) page.Frame = this;
			Content = content;
			Navigated?.Invoke(this, args);
			(content as Page)?.OnNavigatedTo(args);
			return true;
		}

		private object CreatePage(Type pageType)
		{
			if (_cache.TryGetValue(pageType, out var cached)) return cached;
			var content = Activator.CreateInstance(pageType);
			// Pages with Enabled and Required caching are both kept here with no limit; the
			// Windows Runtime Frame caps Enabled pages by its CacheSize.
			if (content is Page page && page.NavigationCacheMode != NavigationCacheMode.Disabled) _cache[pageType] = page;
			return content;
		}
	}
}

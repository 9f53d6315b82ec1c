/*
 * Links two ContentSwitcher controls through OtherContentSwitcher so that their IsActive flags
 * stay opposite and one Content object moves to whichever switcher is active. Changes to the
 * partner link, IsActive, Content and DataContext all lead into AdjustData. AdjustData picks an
 * active side when neither is active, marks the switcher that first held content as the data
 * source, moves the content across, and can re-apply the source switcher's DataContext to that
 * content. A reentrancy flag stops AdjustData from recursing into itself while it writes these
 * properties. SwitchToActive and SwitchToInactive expose commands that flip IsActive.
 */
using System.Reactive;
using System.Reactive.Subjects;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using velneNex.Umbrella.Client.Commands;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation;
using velneNex.Umbrella.Presentation.Extensions;
using velneNex.Umbrella.Views.Extensions;
using Windows.UI.Xaml.Markup;

namespace velneNex.Umbrella.Views.Controls
{
	/// <summary>
	/// Control used to associate 2 contents that should be displayed mutually exclusively.
	/// 
	/// </summary>
	/// <remarks>
	/// It also provides the benefit of:
	///		- keeping the original data context independently that the content is active or not
	/// </remarks>
	[ContentProperty(Name = "Content")]
	public partial class ContentSwitcher : Control, IDataContextChanged<ContentSwitcher>
	{
		/// <summary>
		/// Its change callback mirrors the new value, inverted, onto the partner switcher.
		/// </summary>
		public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register(
			"IsActive",
			typeof(bool),
			typeof(ContentSwitcher),
			new PropertyMetadata(false, IsActiveChanged));

		public static readonly DependencyProperty ContentProperty = DependencyProperty.Register(
			"Content",
			typeof(object),
			typeof(ContentSwitcher),
			new PropertyMetadata(null, ContentChanged));

		public static readonly DependencyProperty OtherContentSwitcherProperty = DependencyProperty.Register(
			"OtherContentSwitcher",
			typeof(ContentSwitcher),
			typeof(ContentSwitcher),
			new PropertyMetadata(null, SwitcherChanged));

		/// <summary>
		/// Pushed after each IsActive change on a paired switcher, and passed to both commands
		/// along with their can-execute predicates.
		/// </summary>
		private readonly Subject<Unit> _isActiveChanged = new Subject<Unit>();

		public ContentSwitcher OtherContentSwitcher
		{
			get { return (ContentSwitcher) GetValue(OtherContentSwitcherProperty); }
			set { SetValue(OtherContentSwitcherProperty, value); }
		}

		public bool IsActive
		{
			get { return (bool) GetValue(IsActiveProperty); }
			set { SetValue(IsActiveProperty, value); }
		}

		public object Content
		{
			get { return GetValue(ContentProperty); }
			set { SetValue(ContentProperty, value); }
		}

		/// <summary>
		/// A plain CLR property set to true by the constructor; it is not backed by a dependency
		/// property here, so XAML bindings cannot target it.
		/// </summary>
		public bool KeepOriginalDataContext { get; set; }

		/// <summary>
		/// Keeps the link symmetric: setting A.OtherContentSwitcher to B makes B point back to A.
		/// That reciprocal assignment re-enters this callback on B, and its echo back to A assigns
		/// a value A already holds, which the equality check ignores.
		/// </summary>
		static void SwitcherChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if (e.NewValue == e.OldValue)
			{
				return;
			}

			var control = d as ContentSwitcher;
			if (control == null)
			{
				return;
			}

			var oldSwitcher = e.OldValue as ContentSwitcher;
			// The old partner is unlinked only if it still points here, so a partner that has
			// already paired with another switcher keeps its new link.
			if (oldSwitcher != null
				&& oldSwitcher.OtherContentSwitcher != null
				&& oldSwitcher.OtherContentSwitcher == control)
			{
				oldSwitcher.OtherContentSwitcher = null;
			}

			var newSwicher = e.NewValue as ContentSwitcher;
			if (newSwicher != null)
			{
				newSwicher.OtherContentSwitcher = control;
			}

			control.AdjustData();
		}
		
		/// <summary>
		/// An unpaired switcher returns early, so it neither re-evaluates content nor signals the
		/// commands.
		/// </summary>
		static void IsActiveChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var currentControl = d as ContentSwitcher;
			if (currentControl == null)
			{
				return;
			}

			var otherSwitcher = currentControl.OtherContentSwitcher;
			if (otherSwitcher == null)
			{
				return;
			}

			// This re-enters the callback on the partner, which sets this switcher to the opposite
			// of the partner, the value it already has, so the exchange stops after one round.
			otherSwitcher.IsActive = !currentControl.IsActive;
			currentControl.AdjustData();

			currentControl._isActiveChanged.OnNext();
		}

		static void ContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var control = d as ContentSwitcher;
			if (control == null)
			{
				return;
			}

			control.AdjustData();
		}

        /// <summary>
        /// Re-running AdjustData lets the content that was moved pick up the new DataContext.
        /// </summary>
        void IDataContextChanged<ContentSwitcher>.OnDataContextChanged(ContentSwitcher sender, DataContextChangedEventArgs e)
        {
            AdjustData();
        }

	    /// <summary>
	    /// Set on whichever switcher held Content first while neither was marked; only that
	    /// switcher pushes its DataContext onto the content.
	    /// </summary>
	    bool _isDataContentSource;
		/// <summary>
		/// Reentrancy guard: property writes inside AdjustData fire callbacks that call AdjustData
		/// on this same instance, and those calls return at once.
		/// </summary>
		bool _settingData;

		private void AdjustData()
		{
			if (_settingData)
			{
				return;
			}

			try
			{
				_settingData = true;

				var other = OtherContentSwitcher;
				if (other == null)
				{
					return;
				}

				// No control is giving the state
				if (!IsActive && !other.IsActive)
				{
					// We select this one if it has a content
					if (Content != null)
					{
						// Setting IsActive here fires IsActiveChanged, which sets the partner
						// inactive and calls AdjustData on this instance, which the flag turns
						// back.
						IsActive = true;
					}
						// No content, ok the other one is used
					else if (other.Content != null)
					{
						// This triggers IsActiveChanged on the partner, which runs a full nested
						// AdjustData on the partner, because the partner's own flag is still
						// clear.
						other.IsActive = true;
					}
				}

				// No one has been used to get the data
				if (!_isDataContentSource && !other._isDataContentSource)
				{
					if (Content != null && other.Content == null)
					{
						_isDataContentSource = true;
					}
					else if (Content == null && other.Content != null)
					{
						// The partner gets the source mark and is told to re-adjust, so its own
						// content and DataContext rules apply from its side.
						other._isDataContentSource = true;
						other.AdjustData();
					}
				}

				// Example: A becomes active while B still holds element X. B.Content is cleared
				// first, then A.Content is set to X. Clearing first detaches X before it is
				// assigned here, because a XAML element can sit in only one parent at a time.
				if (IsActive
					&& Content == null
					&& other.Content != null)
				{
					var content = other.Content;
					other.Content = null;
					Content = content;
				}

				// Only the source switcher re-applies its DataContext: onto its own content when
				// it is active, otherwise onto the partner's content, so the content keeps the
				// source's DataContext on either side.
				if (KeepOriginalDataContext && _isDataContentSource)
				{
					if (IsActive)
					{
						var element = Content as FrameworkElement;
						if (element != null && element.DataContext != DataContext)
						{
							element.DataContext = DataContext;
						}
					}
					else if (other != null)
					{
						var element = other.Content as FrameworkElement;
						if (element != null && element.DataContext != DataContext)
						{
							element.DataContext = DataContext;
						}
					}
				}
			}
			finally
			{
				// Runs on every exit, including the early return when there is no partner, so the
				// guard never stays set.
				_settingData = false;
			}
		}

		public ContentSwitcher()
		{
			DefaultStyleKey = typeof(ContentSwitcher);
			KeepOriginalDataContext = true;

		    // Routes DataContext changes to the explicit OnDataContextChanged implementation.
		    DataContextChangedHelper<ContentSwitcher>.Bind(this);
		}

	    /// <summary>
	    /// Each read builds a new command, resolving schedulers from the service locator found from
	    /// this element; it can execute only while the switcher is inactive.
	    /// </summary>
	    public ICommand SwitchToActive
	    {
	        get
	        {
	            var s = this.FindServiceLocator().GetInstance<Concurrency.ISchedulers>();
	            return new ReactiveAsyncCommand<object, Unit>(
	                                                             "SwitchToActive",
	                                                             s.Immediate,
	                                                             s.Dispatcher,
	                                                             _isActiveChanged,
	                                                             _ => !IsActive,
	                                                             UseCommand,
	                                                             Actions<Unit>.Null,
	                                                             async (ex, ct) => { });
	        }
	    }

        /// <summary>
        /// Runs through to completion without awaiting anything; IsActive callbacks then update the
        /// partner and signal _isActiveChanged.
        /// </summary>
        async Task<Unit> UseCommand(object _, CancellationToken ct)
	    {
	        IsActive = true;
	        return new Unit();
	    }

	    /// <summary>
	    /// Mirror of SwitchToActive: a new command on each read, and it can execute only while the
	    /// switcher is active.
	    /// </summary>
	    public ICommand SwitchToInactive
	    {
            get
            {
                var s = this.FindServiceLocator().GetInstance<Concurrency.ISchedulers>();
                return new ReactiveAsyncCommand<object, Unit>(
                                                                     "SwitchToInactive",
                                                                     s.Immediate,
                                                                     s.Dispatcher,
                                                                     _isActiveChanged,
                                                                     _ => IsActive,
                                                                     UseCommand2,
                                                                     Actions<Unit>.Null,
                                                                     async (ex, ct) => { });
            }
        }

        async Task<Unit> UseCommand2(object _, CancellationToken ct)
	    {
	        IsActive = false;
	        return new Unit();
	    }
	}
}

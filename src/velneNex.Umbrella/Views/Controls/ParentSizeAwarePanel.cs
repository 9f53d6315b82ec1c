namespace velneNex.Umbrella.Views.Controls
{
	using System;
	using System.Linq;
	using System.Reactive.Disposables;
	using System.Reactive.Linq;
	using velneNex.Umbrella.Extensions;
	using velneNex.Umbrella.Views.Extensions;
	using Windows.Foundation;
	using Windows.UI.Xaml;
	using Windows.UI.Xaml.Controls;

	/// <summary>
	/// Provides the base for a panel with a <see cref="FrameworkElement.Parent"/> 
	/// aware of its own size.
	/// </summary>
	/// <remarks>
	/// The <see cref="FrameworkElement.Parent"/> own size is fetched the first time
	/// it has a valid size, at that moment the <see cref="ParentSizeAwarePanel"/> 
	/// subscribes to its <see cref="FrameworkElement.SizeChanged"/> and refreshes 
	/// itself based on those value.
	/// </remarks>
	public abstract class ParentSizeAwarePanel : Panel
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ParentSizeAwarePanel"/> class.
		/// </summary>
		protected ParentSizeAwarePanel()
		{
		}

		/// <summary>
		/// When implemented in a derived class, returns class-specific layout size 
		/// information for a <see cref="ParentSizeAwarePanel"/> element.
		/// </summary>
		/// <param name="availableSize">The available size that was given by the 
		/// parent element.</param>
		/// <param name="parentSize">The resolved size for the parent element, i.e.
		/// the size the parent element is sizing.</param>
		/// <param name="canSkipMeasureChildren">Allow for significant performance 
		/// improvement by not calling <see cref="FrameworkElement.Measure"/> on all 
		/// Children.</param>
		/// <returns>The desired size of element, in layout.</returns>
		protected abstract Size MeasureOverride(Size availableSize, Size parentSize, bool canSkipMeasureChildren = false);

		/// <summary>
		/// When implemented in a derived class, returns class-specific layout size 
		/// information for a <see cref="ParentSizeAwarePanel"/> element.
		/// </summary>
		/// <param name="finalSize">The final size that was given by the 
		/// parent element.</param>
		/// <param name="parentSize">The resolved size for the parent element, i.e. 
		/// the size the parent element is sizing.</param>
		/// <returns>The desired size of element, in layout.</returns>
		protected abstract Size ArrangeOverride(Size finalSize, Size parentSize);

		/// <summary>
		/// Assigning a new Disposable disposes the previous one, so repeated measure passes keep
		/// one subscription at most.
		/// </summary>
		private SerialDisposable _sizeChangedSubscription = new SerialDisposable();

		/// <summary>
		/// Size.Empty means the parent size has not been resolved yet.
		/// </summary>
		private Size _parentSize = Size.Empty;
		/// <summary>
		/// Gets the size of the parent.
		/// </summary>
		/// <value>
		/// The size of the parent.
		/// </value>
		protected Size ParentSize
		{
			get
			{
				return _parentSize;
			}

			private set
			{
				// OnParentSizeChanged fires only when the size actually differs, so repeated
				// layout passes with the same size raise nothing.
				if (_parentSize != value)
				{
					_parentSize = value;

					this.OnParentSizeChanged(value);
				}
			}
		}

		/// <summary>
		/// Provides the behavior for the Measure pass of layout. 
		/// Classes can override this method to define their own Measure pass 
		/// behavior.
		/// </summary>
		/// <param name="availableSize">The available size that was given by the 
		/// parent. Child elements can make decisions about the desired size to 
		/// provide based on the size that is available from the parent 
		/// element.</param>
		/// <returns>
		/// The size that this panel has determined it needs during layout.
		/// </returns>
		/// <remarks>
		/// See <see cref="MeasureOverride(Size, Size, bool)"/>.
		/// </remarks>
		protected override Size MeasureOverride(Size availableSize)
		{
			// Runs on every measure pass: it re-reads the parent size and replaces the parent
			// SizeChanged subscription.
			this.VerifyParent();

			// Until a parent size is known, the panel measures as 0x0, so the derived measure
			// never sees Size.Empty.
			if (_parentSize.IsEmpty)
			{
				return new Size(0, 0);
			}
			else
			{
				return this.MeasureOverride(availableSize, _parentSize);
			}
		}

		/// <summary>
		/// Provides the behavior for the Arrange pass of layout. 
		/// Classes can override this method to define their own Arrange pass 
		/// behavior.
		/// </summary>
		/// <param name="finalSize">The final area within the parent that this 
		/// object should use to arrange itself and its children.</param>
		/// <returns>
		/// The actual size of this <see cref="ParentSizeAwarePanel"/> that should 
		/// be used after the panel has been arranged.
		/// </returns>
		/// <remarks>
		/// See <see cref="ArrangeOverride(Size, Size)"/>.
		/// </remarks>
		protected override Size ArrangeOverride(Size finalSize)
		{
			var parent = this.FindFirstParent<FrameworkElement>();
			if (parent?.ActualHeight != 0 || parent?.ActualWidth != 0)
			{
				this.ParentSize = parent.GetActualSize();
			}

			// The parent still reports no size, so the arrange size stands in for it. It is
			// written to the field directly, so OnParentSizeChanged is not raised.
			if (_parentSize.IsEmpty)
			{
				_parentSize = finalSize;
				// The next measure pass then runs the derived measure with this size instead of
				// returning 0x0.
				this.InvalidateMeasure();
				return finalSize;
			}
			else
			{
				return this.ArrangeOverride(finalSize, _parentSize);
			}
		}

		/// <summary>
		/// Called when <see cref="ParentSize"/> change.
		/// </summary>
		/// <param name="value">The value of the new parent size.</param>
		protected virtual void OnParentSizeChanged(Size value)
		{
		}

		private void VerifyParent()
		{
			var parent = this.FindFirstParent<FrameworkElement>();
			if (parent?.ActualHeight != 0 || parent?.ActualWidth != 0)
			{
				this.ParentSize = parent.GetActualSize();
			}

			// Clearing first disposes the previous parent's subscription, so a change of parent
			// never leaves two subscriptions active.
			_sizeChangedSubscription.Disposable = null;

			if (parent != null)
			{
				// Throttle keeps only the last size from a burst, taken once 250 ms pass without a
				// change. The setter runs on the dispatcher. After an error the subscription ends,
				// and only the next measure pass subscribes again.
				_sizeChangedSubscription.Disposable =
					parent.ObserveSizeChanged().Select(ep => ep.EventArgs.NewSize).Throttle(TimeSpan.FromMilliseconds(250), this.GetDispatcherScheduler())
						.Subscribe(size => ParentSize = size,
							error => this.Log().Error("Observing parent size for size-aware panel.", error)
						);
			}
		}
	}
}

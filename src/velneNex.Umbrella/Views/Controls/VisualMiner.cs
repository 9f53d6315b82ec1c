/*
 * Draws an overlay that marks the elements under RootPanel according to their Depth attached
 * value. Once RootPanel is set, Initialize starts a single timer that rebuilds the overlay on the
 * UI thread every second while the canvas is visible. On each rebuild, DrawVisualLayers clears the
 * canvas and adds a faint red Border over each element whose Depth reaches LayerThreshold. Two
 * labels then show the threshold and the largest Depth seen. Key presses adjust LayerThreshold and
 * toggle visibility.
 */
#region

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using System.Reactive;
using System.Reactive.Linq;
using velneNex.Umbrella.Views.Extensions;
using Windows.Foundation;
using Windows.System;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Text;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;

#endregion

namespace velneNex.Umbrella.Views.Controls
{
    public class VisualMiner : Canvas
    {
        #region DepthProperty Attached Implementation

        /// <summary>
        /// Elements that never set Depth read as 0, so with the default LayerThreshold of 0 every
        /// FrameworkElement under RootPanel gets an overlay.
        /// </summary>
        public static readonly DependencyProperty DepthProperty =
            DependencyProperty.RegisterAttached("Depth",
            typeof(int),
            typeof(VisualMiner),
            new PropertyMetadata(0, null));


        public static int GetDepth(DependencyObject obj)
        {
            return (int)obj.GetValue(DepthProperty);
        }

        public static void SetDepth(DependencyObject obj, int value)
        {
            obj.SetValue(DepthProperty, value);
        }
        #endregion

        #region RootPanelProperty DP Implementation

        public static readonly DependencyProperty RootPanelProperty =
            DependencyProperty.Register("RootPanel", typeof(FrameworkElement),
            typeof(VisualMiner),
            new PropertyMetadata(null, (o, e) =>
            {
                OnRootPanelChanged(o, e);
            }));

        /// <summary>
        /// Each change calls Initialize, which starts the timer only the first time a non-null
        /// panel arrives. Later panels are still used, because each tick reads RootPanel again.
        /// </summary>
        private static void OnRootPanelChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ((VisualMiner)o).Initialize();
        }

        public FrameworkElement RootPanel
        {
            get { return (FrameworkElement)this.GetValue(RootPanelProperty); }
            set { this.SetValue(RootPanelProperty, value); }
        }

        #endregion
        /// <summary>
        /// Identifies the LayerThreshold dependency property.
        /// </summary>
        public static readonly DependencyProperty LayerThresholdProperty =
            DependencyProperty.Register("LayerThreshold", typeof(int), typeof(VisualMiner),
            new PropertyMetadata(default(int)));
        public int LayerThreshold
        {
            get
            {
                return (int)GetValue(LayerThresholdProperty);
            }
            set
            {
                SetValue(LayerThresholdProperty, value);
            }
        }

        /// <summary>
        /// Allows human readable adjustment (should probably be keyboard driven) to help you get rid of items you know you want to ignore
        /// This brute forces the darker colors that usually crowd what you are WAY of
        /// </summary>
        private const int _defaultLayerThreshold = 25;

        #region Keyboardhandling overrides
        private void OnKeyDown(VirtualKey key)
        {
            // Plus raises the threshold, while minus lowers it only from 1 upward, so the keys
            // never take it below 0.
            if (key == VirtualKey.Add)
            {
                LayerThreshold++;  //can get rid of - overlays with this key
            }
            else if ((key == VirtualKey.Subtract && LayerThreshold >= 1))
            {
                LayerThreshold--;  //can get rid of - overlays with this key
            }

            var ctrlState = Window.Current.CoreWindow.GetKeyState(VirtualKey.Control);
            var shiftState = Window.Current.CoreWindow.GetKeyState(VirtualKey.Shift);

            // Modifier states are read at the moment of the key press. When the miner is collapsed
            // it also stops redrawing, because of the Where filter in Initialize.
            if ((ctrlState == CoreVirtualKeyStates.Down) && (shiftState == CoreVirtualKeyStates.Down) && (key == VirtualKey.I))
            {
                Visibility = (Visibility == Visibility.Visible) ? Visibility.Collapsed : Visibility.Visible;
            }
        }
        #endregion
        #region Drawing and initialization overrides
        /// <summary>
        /// hook the relevant framework events we need to get to work.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            //Expose the useful keyboard features of VisualMiner
            if (Window.Current.CoreWindow != null)
            {
                Window.Current.CoreWindow.KeyDown += OnCoreWindowKeyDown;
            }

            //make us opaque to controls behind 'us' in z-order
            Background = new SolidColorBrush(Colors.White)
            {
                Opacity = .9
            };

            // Initialize returns early while RootPanel is null and does nothing once it has
            // already run.
            Initialize();
        }

        private void OnCoreWindowKeyDown(CoreWindow sender, KeyEventArgs e)
        {
            this.OnKeyDown(e.VirtualKey);
        }

        private IDisposable _depthMiningSubscription;
        private int _currentMaxDepth = 0;
        /// <summary>
        /// The flag is set only after a subscription exists, so a call made while RootPanel is null
        /// can be retried.
        /// </summary>
        private bool _isInitialized = false;

        /// <summary>
        /// Initializes the VisualMiner
        /// </summary>
        private void Initialize()
        {
            if (!_isInitialized)
            {
                if (RootPanel == null) return;

                // The timer ticks on Schedulers.Default, and ObserveOn moves each tick to this
                // control's dispatcher, since creating and adding elements needs the UI thread.
                // The Selects run in order: DrawVisualLayers clears Children first, so the two
                // labels added after it survive until the next tick. Their Unit results are
                // discarded. Under Rx rules, an exception is logged and ends the subscription, so
                // no later ticks are drawn.
                _depthMiningSubscription = Observable
                    .Timer(TimeSpan.FromSeconds(2),TimeSpan.FromSeconds(1), Schedulers.Default) //first tick after two seconds, then every second there after
                    .ObserveOn(this.GetDispatcherScheduler())
                    .Where(time => this.Visibility == Visibility.Visible)
                    .Select(time => DrawVisualLayers())
                    .Select(time => DrawThreshold())
                    .Select(time => DrawMaxDepth())
                    .Subscribe(unit => { }, ex => this.Log().Error("Calculating Deepness levels has failed", ex));

                _isInitialized = true;
            }
        }

        private Unit DrawThreshold()
        {
            var thresholdLabel = new TextBlock
            {
                Text = string.Format(CultureInfo.InvariantCulture, "Threshold: {0} (Use +/- to change, ctrl+shift+I to hide)", LayerThreshold.ToStringInvariant()),
                FontSize = 15,
                Foreground = new SolidColorBrush(Colors.DeepPink)
            };

            // Left is never set, so both labels sit at the canvas's left edge, 20 and 40 units
            // from the top.
            Canvas.SetTop(thresholdLabel, 20);

            Children.Add(thresholdLabel);

            // Returning Unit lets the method serve as a Select step in the timer pipeline.
            return Unit.Default;
        }

        private Unit DrawMaxDepth()
        {
            var maxDepthLabel = new TextBlock
            {
                Text = string.Format(CultureInfo.InvariantCulture, "Max Depth: {0}", _currentMaxDepth.ToStringInvariant()),
                FontSize = 15,
                Foreground = new SolidColorBrush(Colors.DeepPink)
            };

            Canvas.SetTop(maxDepthLabel, 40);

            Children.Add(maxDepthLabel);

            return Unit.Default;
        }

        private Unit DrawVisualLayers()
        {
            // The maximum is reset on each tick, so the Max Depth label reflects only the current
            // tree.
            _currentMaxDepth = 0;

            var descendents = RootPanel.GetAllDescendents().OfType<FrameworkElement>().ToArray();

            var panelOverlays = new List<Border>();
            for (var i = 0; i < descendents.Length; ++i)
            {
                FrameworkElement descendElement = descendents[i];
                int depth = GetDepth(descendElement);
                if (depth > _currentMaxDepth)
                {
                    _currentMaxDepth = depth;
                }

                // For example, with LayerThreshold 2, elements of depth 0 and 1 only count toward
                // the maximum, while depth 2 and above each get a Border.
                if (depth >= LayerThreshold)
                {
                    Border rectCanvas = CreateLayer(RootPanel, descendElement);
                    panelOverlays.Add(rectCanvas);
                }

            }
            // Last tick's overlays and labels are removed in one step and replaced by this tick's
            // overlays.
            Children.Clear();
            Children.AddRange(panelOverlays);

            return Unit.Default;
        }

        private Border CreateLayer(FrameworkElement root, FrameworkElement itemToDuplicate)
        {
            //Convert item to draw highlights around (could be behind by two layers (e.g. Grid>Data Image) and make it relative to layer 0's Canvas
            Rect bounds = itemToDuplicate.GetRelativeRect(root, new Point(0, 0));
            // Size comes from GetRelativeRect and the top-left corner from GetRelativePosition,
            // both taken against root, so a Border lines up only if this canvas shares root's
            // origin.
            Point p = itemToDuplicate.GetRelativePosition(root, new Point(0, 0));

            // Borders skip hit testing so input still reaches the real controls. At 0.04 opacity,
            // overlaps compound: ten nested elements give about 1 − 0.96^10 ≈ 34% red, so deep
            // stacks stand out.
            Border rectCanvas = new Border
            {
                IsHitTestVisible = false,
                Background = new SolidColorBrush(Colors.Red)
                {
                    Opacity = .04
                }
            };

            rectCanvas.Height = bounds.Height;
            rectCanvas.Width = bounds.Width;
            Canvas.SetLeft(rectCanvas, p.X);
            Canvas.SetTop(rectCanvas, p.Y);

            return rectCanvas;
        }

        #endregion
    }
}

/*
 * Binds a RichEditBox to dependency properties: it loads starting RTF once, mirrors the document
 * back out as RTF and plain text, reports whether undo and redo are possible, and keeps the bold,
 * italic and underline flags in step with the selection in both directions. Attach fills the box
 * first and then creates the event subscriptions, returning them as one CompositeDisposable so
 * that disposing it removes all of them. When IsBold, IsItalic or IsUnderline changes, that format
 * is written to the selection. Selection changes read the format back into those flags. Changing
 * UndoCount or RedoCount runs one Undo or Redo on the document.
 */
using System;
using System.Windows.Input;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation;
using velneNex.Umbrella.Views.Behaviors;
using Windows.UI.Input;
using Windows.UI.Text;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.Foundation;
using Windows.UI;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using Windows.UI.ViewManagement;
using System.Diagnostics.CodeAnalysis;
using velneNex.Umbrella.Services.Contract;

namespace ApplicationFramework.Behaviors
{
	public class RichEditBehavior : BehaviorBase<RichEditBox>
	{
		/// <summary>
		/// The three commands call the toggle methods below, which flip the selection's format
		/// directly and do not set the matching Is… flag themselves.
		/// </summary>
		public RichEditBehavior()
		{
			ToggleBoldCommand = new DelegateCommand(ToggleBold);
			ToggleItalicCommand = new DelegateCommand(ToggleItalic);
			ToggleUnderlineCommand = new DelegateCommand(ToggleUnderline);
        }

        public ICommand ToggleBoldCommand { get; }
        public ICommand ToggleItalicCommand { get; }
        public ICommand ToggleUnderlineCommand { get; }

        /// <summary>
        /// Read only by PopulateRichEditBox, which loads it as RTF. The shown code never writes to
        /// it.
        /// </summary>
        public string InitText
		{
			get { return (string)GetValue(InitTextProperty); }
			set { SetValue(InitTextProperty, value); }
		}
		public static readonly DependencyProperty InitTextProperty =
			DependencyProperty.Register("InitText", typeof(string), typeof(RichEditBehavior), new PropertyMetadata(default(string), ReAttachOnValueChanged));

		/// <summary>
		/// Defaults to true. While it is false, PopulateRichEditBox returns at once and leaves the
		/// box's content untouched. No shown code sets it.
		/// </summary>
		public bool IsFirstLoad
		{
			get { return (bool)GetValue(IsFirstLoadProperty); }
			set { SetValue(IsFirstLoadProperty, value); }
		}
		public static readonly DependencyProperty IsFirstLoadProperty =
			DependencyProperty.Register("IsFirstLoad", typeof(bool), typeof(RichEditBehavior), new PropertyMetadata(true));

		/// <summary>
		/// Holds the document as RTF. It is written after loading and after each throttled text
		/// change, and is never read back into the box here.
		/// </summary>
		public string Text
		{
			get { return (string)GetValue(TextProperty); }
			set { SetValue(TextProperty, value); }
		}
		public static readonly DependencyProperty TextProperty =
			DependencyProperty.Register("Text", typeof(string), typeof(RichEditBehavior), new PropertyMetadata(default(string)));

		public string PlainText
		{
			get { return (string)GetValue(PlainTextProperty); }
			set { SetValue(PlainTextProperty, value); }
		}
		public static readonly DependencyProperty PlainTextProperty =
			DependencyProperty.Register("PlainText", typeof(string), typeof(RichEditBehavior), new PropertyMetadata(default(string)));

		public bool CanUndo
		{
			get { return (bool)GetValue(CanUndoProperty); }
			set { SetValue(CanUndoProperty, value); }
		}
		public static readonly DependencyProperty CanUndoProperty =
			DependencyProperty.Register("CanUndo", typeof(bool), typeof(RichEditBehavior), new PropertyMetadata(default(bool)));

		public bool CanRedo
		{
			get { return (bool)GetValue(CanRedoProperty); }
			set { SetValue(CanRedoProperty, value); }
		}
		public static readonly DependencyProperty CanRedoProperty =
			DependencyProperty.Register("CanRedo", typeof(bool), typeof(RichEditBehavior), new PropertyMetadata(default(bool)));

		/// <summary>
		/// The number itself is ignored, because any change runs exactly one Undo. For example,
		/// going from 3 to 4 undoes once, and going from 4 back to 3 also undoes once rather than
		/// redoing. Setting the same value again does nothing, since the changed callback only
		/// fires when the value differs.
		/// </summary>
		public int UndoCount
		{
			get { return (int)GetValue(UndoCountProperty); }
			set { SetValue(UndoCountProperty, value); }
		}
		public static readonly DependencyProperty UndoCountProperty =
			DependencyProperty.Register("UndoCount", typeof(int), typeof(RichEditBehavior), new PropertyMetadata(default(int), OnUndoCountChanged));

		private static void OnUndoCountChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as RichEditBehavior).Maybe(behavior => behavior.AssociatedObject?.Document.Undo());
		}

		/// <summary>
		/// Works like UndoCount: any change to the value runs one Redo on the document.
		/// </summary>
		public int RedoCount
		{
			get { return (int)GetValue(RedoCountProperty); }
			set { SetValue(RedoCountProperty, value); }
		}
		public static readonly DependencyProperty RedoCountProperty =
			DependencyProperty.Register("RedoCount", typeof(int), typeof(RichEditBehavior), new PropertyMetadata(default(int), OnRedoCountChanged));

		private static void OnRedoCountChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as RichEditBehavior).Maybe(behavior => behavior.AssociatedObject?.Document.Redo());
		}

		/// <summary>
		/// Two-way. UpdateStyle sets it from the selection, and OnBoldChanged then writes the same
		/// state back to the selection inside an undo group.
		/// </summary>
		public bool IsBold
		{
			get { return (bool)GetValue(IsBoldProperty); }
			set { SetValue(IsBoldProperty, value); }
		}
		public static readonly DependencyProperty IsBoldProperty =
			DependencyProperty.Register("IsBold", typeof(bool), typeof(RichEditBehavior), new PropertyMetadata(false, OnBoldChanged));

		public bool IsItalic
		{
			get { return (bool)GetValue(IsItalicProperty); }
			set { SetValue(IsItalicProperty, value); }
		}
		public static readonly DependencyProperty IsItalicProperty =
			DependencyProperty.Register("IsItalic", typeof(bool), typeof(RichEditBehavior), new PropertyMetadata(false, OnItalicChanged));

		public bool IsUnderline
		{
			get { return (bool)GetValue(IsUnderlineProperty); }
			set { SetValue(IsUnderlineProperty, value); }
		}
		public static readonly DependencyProperty IsUnderlineProperty =
			DependencyProperty.Register("IsUnderline", typeof(bool), typeof(RichEditBehavior), new PropertyMetadata(false, OnUnderlineChanged));

		public static readonly DependencyProperty IsEditingProperty =
			DependencyProperty.Register("IsEditing", typeof(bool), typeof(RichEditBehavior), new PropertyMetadata(false));

		public bool IsEditing
		{
			get { return (bool)GetValue(IsEditingProperty); }
			set { SetValue(IsEditingProperty, value); }
		}

		/// <summary>
		/// Defaults to 10 and becomes the default paragraph SpaceAfter. It is applied only while
		/// PopulateRichEditBox runs, so a later change has no effect on an attached box.
		/// </summary>
		public static readonly DependencyProperty ParagraphMarginProperty =
			DependencyProperty.Register("ParagraphMargin", typeof(int), typeof(RichEditBehavior), new PropertyMetadata(10));

		public int ParagraphMargin
		{
			get { return (int)GetValue(ParagraphMarginProperty); }
			set { SetValue(ParagraphMarginProperty, value); }
		}
		/// <summary>
		/// Maps the flag to On or Off and never to Toggle, so the selection ends in the stated
		/// state whatever it held before.
		/// </summary>
		private static void OnBoldChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
		{
			var behavior = dependencyObject as RichEditBehavior;
			behavior.ToggleStyle<FormatEffect>((t, f) => t.Bold = f, behavior.IsBold ? FormatEffect.On : FormatEffect.Off);
		}

		private static void OnItalicChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
		{
			var behavior = dependencyObject as RichEditBehavior;
			behavior.ToggleStyle<FormatEffect>((t, f) => t.Italic = f, behavior.IsItalic ? FormatEffect.On : FormatEffect.Off);
		}

		private static void OnUnderlineChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
		{
			var behavior = dependencyObject as RichEditBehavior;
			// Words underline already counts as underlined, so it is kept as it is.
			if(behavior.IsUnderline && behavior.AssociatedObject?.Document.Selection.CharacterFormat.Underline == UnderlineType.Words)
			{
				return;
			}
			// Turning the flag off writes None, which also clears a Words underline.
			behavior.ToggleStyle<UnderlineType>((t, f) => t.Underline = f, behavior.IsUnderline ? UnderlineType.Single : UnderlineType.None);
		}

		[SuppressMessage( "velnenex.Usage", "NV2005", Justification = "reviewed" )]
		protected override IDisposable Attach()
		{
			// The content is loaded, and Text, PlainText and the style flags are pushed directly,
			// before any subscription exists.
			PopulateRichEditBox();
			return new CompositeDisposable(
				SubscribeToSelectionChangedForStyle(AssociatedObject),
				SubscribeToTextChangedForTextUpdate(AssociatedObject),
				SubscribeToGotFocusForIsEditing(AssociatedObject),
				SubscribeToLostFocusForIsEditing(AssociatedObject),
				SubscribeToInputPaneShowingForHandling(AssociatedObject),
				SubscribeToClipboardEvents(AssociatedObject)
			);
		}

		private void PopulateRichEditBox()
		{
			if(!IsFirstLoad)
			{
				return;
			}

			// With the undo limit at 0, loading the starting content is not recorded as a step the
			// user could undo. The limit is restored afterwards.
			DeactivateUndoStack();

			if(InitText.HasValueTrimmed())
			{
				AssociatedObject.Document.SetText(TextSetOptions.FormatRtf, InitText);
				UpdateDefaultFormat(AssociatedObject.Document);
				UpdateText();
				UpdateStyle();
			}
			else
			{
				AssociatedObject.Document.SetText(TextSetOptions.None, string.Empty);
				UpdateDefaultFormat(AssociatedObject.Document);
			}

			ActivateUndoStack();
		}

		/// <summary>
		/// The default allows 100 undo steps.
		/// </summary>
		private void ActivateUndoStack(uint undoLimit = 100)
		{
			AssociatedObject.Document.UndoLimit = undoLimit;
		}

		private void DeactivateUndoStack()
		{
			AssociatedObject.Document.UndoLimit = 0;
		}

		private IDisposable SubscribeToSelectionChangedForStyle(RichEditBox editBox)
		{
			// Throttle runs UpdateStyle only after 300 ms with no further selection change, on the
			// dispatcher. For example, arrow-key moves every 50 ms cause a single update 300 ms
			// after the last one. After an error is logged the sequence has ended and stops
			// reacting.
			return Observable.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(h => editBox.SelectionChanged += h, h => editBox.SelectionChanged -= h, DispatcherScheduler)
				.Throttle(TimeSpan.FromMilliseconds(300), DispatcherScheduler)
				.Subscribe(
					_ =>
					{
						UpdateStyle();
					},
					e =>
					{
						this.Log().Error("An error occurred in RichEditBehavior SelectionChanged subscription.", e);
					}
				);
		}

		private IDisposable SubscribeToTextChangedForTextUpdate(RichEditBox editBox)
		{
			// Text, PlainText, CanUndo and CanRedo lag the typing by the 300 ms quiet period. They
			// are refreshed together once the burst of edits stops.
			return Observable.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(h => editBox.TextChanged += h, h => editBox.TextChanged -= h, DispatcherScheduler)
				.Throttle(TimeSpan.FromMilliseconds(300), DispatcherScheduler)
				.Subscribe(
					_ =>
					{
						UpdateText();
						UpdateUndoRedo();
					},
					ex =>
					{
						this.Log().Error("An error occurred in RichEditBehavior TextChanged subscription.", ex);
					}
				);
		}

		private IDisposable SubscribeToGotFocusForIsEditing(RichEditBox editBox)
		{
			// GotFocus waits 50 ms with no further GotFocus before setting IsEditing. LostFocus
			// below clears it at once.
			return Observable.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(h => editBox.GotFocus += h, h => editBox.GotFocus -= h, DispatcherScheduler)
				.Throttle(TimeSpan.FromMilliseconds(50), DispatcherScheduler)
				.Subscribe(
					_ =>
					{
						IsEditing = true;
					},
					ex =>
					{
						this.Log().Error("An error occurred in RichEditBehavior GotFocus subscription.", ex);
					}
				);
		}

		private IDisposable SubscribeToLostFocusForIsEditing(RichEditBox editBox)
		{
			return Observable.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(h => editBox.LostFocus += h, h => editBox.LostFocus -= h, DispatcherScheduler)
				.Subscribe(
					_ =>
					{
						IsEditing = false;
					},
					ex =>
					{
						this.Log().Error("An error occurred in RichEditBehavior LostFocus subscription.", ex);
					}
				);
		}

		private IDisposable SubscribeToInputPaneShowingForHandling(RichEditBox editBox)
		{
			// Uses the on-screen keyboard pane of the current view.
			var pane = InputPane.GetForCurrentView();

			return Observable.FromEventPattern<TypedEventHandler<InputPane, InputPaneVisibilityEventArgs>, InputPaneVisibilityEventArgs>(h => pane.Showing += h, h => pane.Showing -= h, DispatcherScheduler)
				.Subscribe(
					args =>
					{
						if(FocusManager.GetFocusedElement() as RichEditBox == editBox)
						{
							// This runs only when this box holds focus. Setting the flag tells the
							// system the app is keeping the focused element visible, so the system
							// does not move the view itself.
							args.EventArgs.EnsuredFocusedElementInView = true;
						}
					},
					e => this.Log().Error("Subscription to RichEditBehavior pane showing error", null)
				);
		}

		private IDisposable SubscribeToClipboardEvents(RichEditBox editBox)
		{
			return Disposable.Empty;
		}

		/// <summary>
		/// The default paragraph format is fetched, given SpaceAfter, and written back with
		/// SetDefaultParagraphFormat. When the document's visible text is empty, the document is
		/// first reset to an empty plain-text string.
		/// </summary>
		private void UpdateDefaultFormat(ITextDocument document)
		{
			var defaultFormat = document.GetDefaultParagraphFormat();
			defaultFormat.SpaceAfter = ParagraphMargin;
			string value = null;
			document.GetText(TextGetOptions.NoHidden, out value);
			if(string.IsNullOrEmpty(value))
			{
				document.SetText(TextSetOptions.None, string.Empty);
			}
			document.SetDefaultParagraphFormat(defaultFormat);
		}

		/// <summary>
		/// Makes two reads: the full document as RTF into Text, and the text without hidden content
		/// into PlainText.
		/// </summary>
		private void UpdateText()
		{
			string text = null;
			AssociatedObject.Document.GetText(TextGetOptions.FormatRtf, out text);
			Text = text;
			string value = null;
			AssociatedObject.Document.GetText(TextGetOptions.NoHidden, out value);
			PlainText = value;
		}

		private void UpdateUndoRedo()
		{
			// With no associated box, both flags drop to false.
			CanUndo = AssociatedObject?.Document.CanUndo() ?? false;
			CanRedo = AssociatedObject?.Document.CanRedo() ?? false;
		}

		/// <summary>
		/// If there is no associated box, each switch value is null, matches no case and leaves the
		/// flags unchanged. Every flag that does change sets off its own changed callback, which
		/// reapplies the same format to the selection.
		/// </summary>
		private void UpdateStyle()
		{
			switch((AssociatedObject?.Document.Selection.CharacterFormat.Bold))
			{
				case FormatEffect.Off:
					IsBold = false;
					break;
				case FormatEffect.On:
					IsBold = true;
					break;
				case FormatEffect.Toggle:
				case FormatEffect.Undefined:
					// if toggle or undefined we do nothing
					break;
			}

			switch((AssociatedObject?.Document.Selection.CharacterFormat.Italic))
			{
				case FormatEffect.Off:
					IsItalic = false;
					break;
				case FormatEffect.On:
					IsItalic = true;
					break;
				case FormatEffect.Toggle:
				case FormatEffect.Undefined:
					// if toggle or undefined we do nothing
					break;
			}

			// Single and Words both count as underlined. Other underline kinds, such as Double,
			// leave IsUnderline as it was.
			switch((AssociatedObject?.Document.Selection.CharacterFormat.Underline))
			{
				case UnderlineType.None:
					IsUnderline = false;
					break;
				case UnderlineType.Single:
				case UnderlineType.Words:
					IsUnderline = true;
					break;
				default:
					// if any other value we do nothing
					break;
			}
		}

		private void ToggleBold()
		{
			ToggleStyle<FormatEffect>((t, f) => t.Bold = f, FormatEffect.Toggle);
		}

		private void ToggleItalic()
		{
			ToggleStyle<FormatEffect>((t, f) => t.Italic = f, FormatEffect.Toggle);
		}

		private void ToggleUnderline()
		{
			// Only None becomes Single. Any other underline kind, Words or Double for example,
			// becomes None.
			ToggleStyle<UnderlineType>((t, f) => t.Underline = f, AssociatedObject?.Document.Selection.CharacterFormat.Underline == UnderlineType.None ? UnderlineType.Single : UnderlineType.None);
		}

		/// <summary>
		/// Reads the selection's character format, changes it through the delegate, and assigns it
		/// back to the selection. The begin and end undo-group calls make the change a single undo
		/// step. Because the group is closed in finally, a throw inside it still ends the group.
		/// With no associated box, nothing happens.
		/// </summary>
		private void ToggleStyle<T>(Action<ITextCharacterFormat, T> setStyle, T value)
		{
			AssociatedObject?.Document.BeginUndoGroup();
			try
			{
				var selection = AssociatedObject?.Document.Selection;
				if(selection != null)
				{
					var format = selection.CharacterFormat;
					setStyle(format, value);
					selection.CharacterFormat = format;
				}
			}
			finally
			{
				AssociatedObject?.Document.EndUndoGroup();
			}
		}
	}
}

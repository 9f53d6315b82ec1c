namespace velneNex.Umbrella.Views.Controls
{
    using System;
    using System.Linq;
    using System.Reactive.Concurrency;
    using System.Reactive.Disposables;
    using System.Reactive.Linq;
    using System.Windows.Input;
    using velneNex.Umbrella.Binding;
    using velneNex.Umbrella.Extensions;
    using velneNex.Umbrella.Presentation.PageState;
    using velneNex.Umbrella.Presentation.StructuredContent;
    using velneNex.Umbrella.Presentation.StructuredContent.Fields;
    using Windows.UI.Xaml;

    /// <summary>
    /// The data context of the control generated for one field or group of a structured content:
    /// it follows the field (value, reference, enability, validation messages, contextual command
    /// and index range) on the dispatcher, and, for a writable field, hands a value set on
    /// <see cref="Value"/> (e.g. by a two-way binding) back to the field.
    /// </summary>
#if !NET_4_0
    [Windows.UI.Xaml.Data.Bindable]
#endif
    [velneNex.Umbrella.Binding.Bindable]
    public class StructuredContentDataContext : DependencyObject, IDisposable
    {
        private readonly CompositeDisposable _subscriptions = new CompositeDisposable();

        /// <summary>
        /// Set while a value that comes from the field is written to <see cref="Value"/>, so that it
        /// is not handed back to the field.
        /// </summary>
        private bool _isUpdatingFromField;

        public StructuredContentDataContext(IContentFieldBase field, IScheduler dispatcher, IObservable<Tuple<double, double>> indexSource, IObservable<ICommand> contextualCommand)
        {
            if (field == null)
            {
                throw new ArgumentNullException("field");
            }
            if (dispatcher == null)
            {
                throw new ArgumentNullException("dispatcher");
            }

            Field = field;
            Name = field.Name;
            Label = field.Label;

            var readableField = field as IContentReadableField;
            IsField = readableField != null;
            IsReadOnly = readableField != null && !(field is IContentWritableField);

            // The worst level of the results (Success when there are none) drives the states, e.g.
            // ValidationState["Error"] or ValidationState["Warning|Error"].
            var validationState = new EnumObservableSource<RuleResultLevel>(
                () => field.ValidationResult.Select(results => results == null || results.Length == 0
                    ? RuleResultLevel.Success
                    : results.Max(result => result.Level)),
                dispatcher);
            ValidationState = validationState;
            _subscriptions.Add(validationState);

            Subscribe(indexSource, dispatcher, range => Index = range.Item1);
            Subscribe(field.Enability, dispatcher, isEnabled => IsEnabled = isEnabled);
            Subscribe(contextualCommand, dispatcher, command => ContextualCommand = command);
            Subscribe(field.ValidationResult, dispatcher, OnValidationResult);

            if (readableField != null)
            {
                Subscribe(readableField.Values, dispatcher, OnFieldValue);
                Subscribe(readableField.Reference, dispatcher, reference => Reference = reference);
            }
        }

        /// <summary>
        /// The field or group this data context stands for.
        /// </summary>
        public IContentFieldBase Field { get; private set; }

        /// <summary>
        /// Whether the field is a value field, rather than a group.
        /// </summary>
        public bool IsField { get; private set; }

        /// <summary>
        /// A value field whose value cannot be changed.
        /// </summary>
        public bool IsReadOnly { get; private set; }

        public string Name { get; private set; }

        /// <summary>
        /// The worst level of the current validation results, as conditions (see <see cref="RuleResultLevel"/>).
        /// </summary>
        public IEnumObservableSource ValidationState { get; private set; }

        #region Index
        /// <summary>
        /// The start of the index range given to the field (0 to 1 over the whole content).
        /// </summary>
        public double Index
        {
            get { return (double)GetValue(IndexProperty); }
            set { SetValue(IndexProperty, value); }
        }

        public static readonly DependencyProperty IndexProperty = DependencyProperty.Register(
            "Index", typeof(double), typeof(StructuredContentDataContext), new PropertyMetadata(0.0));
        #endregion

        #region Label
        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register(
            "Label", typeof(string), typeof(StructuredContentDataContext), new PropertyMetadata(null));
        #endregion

        #region Value
        /// <summary>
        /// The current value of the field; for a group, what the group hands to its template (its
        /// children controls with ControlsAsValue).
        /// </summary>
        public object Value
        {
            get { return (object)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(object), typeof(StructuredContentDataContext), new PropertyMetadata(null,
                (d, e) => ((StructuredContentDataContext)d).OnValueChanged(e.NewValue)));
        #endregion

        #region Reference
        public object Reference
        {
            get { return (object)GetValue(ReferenceProperty); }
            set { SetValue(ReferenceProperty, value); }
        }

        public static readonly DependencyProperty ReferenceProperty = DependencyProperty.Register(
            "Reference", typeof(object), typeof(StructuredContentDataContext), new PropertyMetadata(null));
        #endregion

        #region IsEnabled
        public bool IsEnabled
        {
            get { return (bool)GetValue(IsEnabledProperty); }
            set { SetValue(IsEnabledProperty, value); }
        }

        public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.Register(
            "IsEnabled", typeof(bool), typeof(StructuredContentDataContext), new PropertyMetadata(true));
        #endregion

        #region Warnings
        public string[] Warnings
        {
            get { return (string[])GetValue(WarningsProperty); }
            set { SetValue(WarningsProperty, value); }
        }

        public static readonly DependencyProperty WarningsProperty = DependencyProperty.Register(
            "Warnings", typeof(string[]), typeof(StructuredContentDataContext), new PropertyMetadata(new string[0]));
        #endregion

        #region Warning
        /// <summary>
        /// The first of <see cref="Warnings"/>, or null.
        /// </summary>
        public string Warning
        {
            get { return (string)GetValue(WarningProperty); }
            set { SetValue(WarningProperty, value); }
        }

        public static readonly DependencyProperty WarningProperty = DependencyProperty.Register(
            "Warning", typeof(string), typeof(StructuredContentDataContext), new PropertyMetadata(null));
        #endregion

        #region ContextualCommand
        public ICommand ContextualCommand
        {
            get { return (ICommand)GetValue(ContextualCommandProperty); }
            set { SetValue(ContextualCommandProperty, value); }
        }

        public static readonly DependencyProperty ContextualCommandProperty = DependencyProperty.Register(
            "ContextualCommand", typeof(ICommand), typeof(StructuredContentDataContext), new PropertyMetadata(null));
        #endregion

        #region Errors
        public string[] Errors
        {
            get { return (string[])GetValue(ErrorsProperty); }
            set { SetValue(ErrorsProperty, value); }
        }

        public static readonly DependencyProperty ErrorsProperty = DependencyProperty.Register(
            "Errors", typeof(string[]), typeof(StructuredContentDataContext), new PropertyMetadata(new string[0]));
        #endregion

        #region Error
        /// <summary>
        /// The first of <see cref="Errors"/>, or null.
        /// </summary>
        public string Error
        {
            get { return (string)GetValue(ErrorProperty); }
            set { SetValue(ErrorProperty, value); }
        }

        public static readonly DependencyProperty ErrorProperty = DependencyProperty.Register(
            "Error", typeof(string), typeof(StructuredContentDataContext), new PropertyMetadata(null));
        #endregion

        private void Subscribe<T>(IObservable<T> source, IScheduler dispatcher, Action<T> onNext)
        {
            if (source == null)
            {
                return;
            }

            _subscriptions.Add(source
                .ObserveOn(dispatcher)
                .Subscribe(onNext, e => this.Log().Error("Structured content field '{0}' failed".InvariantCultureFormat(Name), e)));
        }

        private void OnFieldValue(object value)
        {
            _isUpdatingFromField = true;
            try
            {
                Value = value;
            }
            finally
            {
                _isUpdatingFromField = false;
            }
        }

        private void OnValueChanged(object value)
        {
            if (_isUpdatingFromField)
            {
                return;
            }

            var writableField = Field as IContentWritableField;
            if (writableField != null)
            {
                writableField.SetNewValue(value);
            }
        }

        private void OnValidationResult(IRuleValidationResult[] results)
        {
            results = results ?? new IRuleValidationResult[0];

            var warnings = results.Where(r => r.Level == RuleResultLevel.Warning).Select(r => r.Message).Where(m => m != null).ToArray();
            var errors = results.Where(r => r.Level == RuleResultLevel.Error).Select(r => r.Message).Where(m => m != null).ToArray();

            Warnings = warnings;
            Warning = warnings.FirstOrDefault();
            Errors = errors;
            Error = errors.FirstOrDefault();
        }

        public void Dispose()
        {
            _subscriptions.Dispose();
        }

        public override string ToString()
        {
            return "StructuredContent DataContext - " + Name;
        }
    }
}

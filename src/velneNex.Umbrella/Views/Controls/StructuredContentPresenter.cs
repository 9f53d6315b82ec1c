/*
 * Builds a UI tree for a structured content source by turning each field into a control made from
 * a named template, taken from a template pool, and giving it a data context. The source's root
 * field is generated once the template file, the source and the root template part are all
 * present. Group fields keep their child controls in step with an observable children list,
 * adding, removing and reordering them on the dispatcher. Each child also receives a sub-range of
 * its parent's index range. Subscriptions are stored on the generated controls through private
 * attached properties and collected upward so that Clear can dispose them. A small converter in
 * the same namespace filters tab items down to the visible ones.
 */
namespace velneNex.Umbrella.Views.Controls {
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Reactive.Concurrency;
    using System.Reactive.Disposables;
    using System.Reactive.Linq;
    using System.Reactive.Subjects;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows.Input;
    using Extensions;
    using velneNex.Umbrella.Observables;
    using velneNex.Umbrella.Presentation;
    using velneNex.Umbrella.Presentation.Extensions;
    using velneNex.Umbrella.Presentation.Light;
    using velneNex.Umbrella.Presentation.StructuredContent;
    using velneNex.Umbrella.Presentation.StructuredContent.Fields;
    using velneNex.Umbrella.Utilities.Core;
    using Umbrella.Extensions;
    using Umbrella.Utilities;
    using Umbrella.Utilities.Collections;
    using Views.Extensions;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;
    using Windows.UI.Xaml.Input;
    using ObjectExtensions = Umbrella.Extensions.ObjectExtensions;

    [TemplatePart(Name = RootPanelPartName, Type = typeof(ContentControl))]
    public partial class StructuredContentPresenter : Control {
        /// <summary>
        /// Marks an element inside a template as the host for nested content; FindContentPresenter
        /// returns the first element that has this flag.
        /// </summary>
        public static readonly DependencyProperty ContentPresenterControlProperty = DependencyProperty.RegisterAttached("ContentPresenterControl", typeof(bool), typeof(StructuredContentPresenter), new PropertyMetadata(false));
        /// <summary>
        /// When true on a group's template root, child controls are placed in a collection that
        /// becomes the data context's Value, instead of a panel's Children.
        /// </summary>
        public static readonly DependencyProperty ControlsAsValueProperty = DependencyProperty.RegisterAttached("ControlsAsValue", typeof(bool), typeof(StructuredContentPresenter), new PropertyMetadata(false));
        /// <summary>
        /// Holds the disposable that keeps a generated control's group subscriptions alive, so the
        /// parent group or the presenter can dispose it.
        /// </summary>
        private static readonly DependencyProperty ListeningSubscriptionProperty = DependencyProperty.RegisterAttached("ListeningSubscription", typeof(IDisposable), typeof(StructuredContentPresenter), new PropertyMetadata(null));
        /// <summary>
        /// Holds the per-child subject through which the parent group pushes the child's (start,
        /// end) index range.
        /// </summary>
        private static readonly DependencyProperty IndexPositionsProperty = DependencyProperty.RegisterAttached("IndexPositions", typeof(ISubject<Tuple<double, double>>), typeof(StructuredContentPresenter), new PropertyMetadata(null));

        /// <summary>
        /// Created lazily and shared by every readable field that has no contextual command of its
        /// own.
        /// </summary>
        public ICommand _defaultContextualCommand;
        private const string RootPanelPartName = "PART_Root";
        private readonly CompositeDisposable _subscriptions = new CompositeDisposable();
        private bool _isInitialized;
        private ContentControl _root;
        private IScheduler _dispatcherScheduler;
        private readonly StructuredContentTemplatePool _pool;

        /// <summary>
        /// The control, field and index parameters do not affect the result; every caller receives
        /// the same instance.
        /// </summary>
        private ICommand GetOrCreateDefaultContextualCommand(FrameworkElement control, IContentReadableField singleField,
            IObservable<Tuple<double, double>> indexSource)
        {
            if (_defaultContextualCommand == null)
            {
                // Executing the command moves keyboard focus to the next focusable element.
                _defaultContextualCommand = new DelegateCommand(() => FocusManager.TryMoveFocus(FocusNavigationDirection.Next));
            }
            return _defaultContextualCommand;
        }

        /// <summary>
        /// Use this for an element that is used as a container to display the content, e.g. a ContentPresenter.
        /// </summary>
        public static void SetContentPresenterControl(DependencyObject element, bool value) {
            element.SetValue(ContentPresenterControlProperty, value);
        }

        public static bool GetContentPresenterControl(DependencyObject element) {
            return (bool)element.GetValue(ContentPresenterControlProperty);
        }

        public static void SetControlsAsValue(DependencyObject element, bool value) {
            element.SetValue(ControlsAsValueProperty, value);
        }

        public static bool GetControlsAsValue(DependencyObject element) {
            return (bool)element.GetValue(ControlsAsValueProperty);
        }

        private static void SetListeningSubscription(DependencyObject element, IDisposable value) {
            element.SetValue(ListeningSubscriptionProperty, value);
        }

        private static IDisposable GetListeningSubscription(DependencyObject element) {
            return (IDisposable)element.GetValue(ListeningSubscriptionProperty);
        }

        private static void SetIndexPositions(DependencyObject element, ISubject<Tuple<double, double>> value) {
            element.SetValue(IndexPositionsProperty, value);
        }

        private static ISubject<Tuple<double, double>> GetIndexPositions(DependencyObject element) {
            return (ISubject<Tuple<double, double>>)element.GetValue(IndexPositionsProperty);
        }

        public IStructuredContentSource Source {
            get { return (IStructuredContentSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        /// <summary>
        /// Setting a new non-null source clears the generated tree and builds it again through
        /// OnSourcePropertyChanged.
        /// </summary>
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(object), typeof(StructuredContentPresenter), new PropertyMetadata(
                null, OnSourcePropertyChanged));

        public bool PoolingEnabled
        {
            get { return (bool) GetValue(PoolingEnabledProperty); }
            set { SetValue(PoolingEnabledProperty, value); }
        }

        /// <summary>
        /// Defaults to true, and each change is forwarded to the template pool.
        /// </summary>
        public static readonly DependencyProperty PoolingEnabledProperty = DependencyProperty.Register(
            "PoolingEnabled", typeof (bool), typeof (StructuredContentPresenter), new PropertyMetadata(true,
                (s, e) => (s as StructuredContentPresenter)?.OnPoolingEnabledChanged(e)));

        private void OnPoolingEnabledChanged(DependencyPropertyChangedEventArgs e)
        {
            _pool.Enabled = (bool) e.NewValue;
        }

        private static void OnSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            var sourceHost = d as StructuredContentPresenter;
            if (sourceHost == null)
                return;

            // Clearing runs before Initialize, because Initialize returns early while
            // _isInitialized is still set.
            if (e.NewValue == null || e.NewValue != e.OldValue)
                sourceHost.Clear();

            if (e.NewValue != null)
                sourceHost.Initialize();
        }

        private void PartialInitialize() {
            DefaultStyleKey = typeof(StructuredContentPresenter);
        }

        private void StructuredContentPresenter_Unloaded(object sender, RoutedEventArgs e) {
            // The tree is kept across unload unless the data context has gone, in which case the
            // pooled controls and subscriptions are released.
            if (DataContext == null)
                Clear();
        }

        protected override void OnApplyTemplate() {
            // When the template has no PART_Root ContentControl, a detached ContentControl is
            // used, so generation still succeeds but nothing from it is shown.
            _root = GetTemplateChild(RootPanelPartName) as ContentControl ?? new ContentControl();

            // The dispatcher scheduler must exist before Initialize, because group generation and
            // data contexts observe on it.
            InitializeDispatcher();

            Initialize();
        }

        private void Clear() {
            // Hands the generated controls back to the pool, then disposes all tracked
            // subscriptions, including the data contexts and the root's listening subscription.
            _pool.ReleaseToPool();
            _subscriptions.Clear();
            _isInitialized = false;
        }

        /// <summary>
        /// Runs at most once until Clear; it is called from the source, template-file and
        /// apply-template paths and does nothing until all three preconditions hold.
        /// </summary>
        private void Initialize() {
            if (_isInitialized)
                return;

            if (!IsTemplateFileReady() || Source == null || _root == null)
                return;

            GenerateStructure();
            _isInitialized = true;
        }

        private void GenerateStructure() {
            // The root owns the whole range from 0 to 1, which groups then split among their
            // children.
            var fullSpace = Observable.Return(Tuple.Create(0.0, 1.0), Scheduler.Immediate);
            FrameworkElement control = GenerateField(Source.ContentRoot, fullSpace);
            var rootSubscription = GetListeningSubscription(control);
            // Adding the root's group subscriptions here lets Clear dispose the whole subscription
            // tree in one step.
            if (rootSubscription != null)
                _subscriptions.Add(rootSubscription);
            _root.Content = control;
            _pool.SetParent(control, _root);
        }

        /// <summary>
        /// Returns the group's control; valueContext is the child collection when ControlsAsValue
        /// is set, and null otherwise.
        /// </summary>
        private FrameworkElement GenerateGroup(IContentGroup group, IObservable<Tuple<double, double>> indexSource, out object valueContext) {
            var control = GenerateFieldContent(group);
            Panel groupPanel = null;
            IList<UIElement> childrenControls;
            var groupSubscriptions = new CompositeDisposable(5);

            // With ControlsAsValue, the children are not added to any panel; the template binds to
            // them through the data context's Value.
            if (GetControlsAsValue(control)) {
                childrenControls = new ObservableCollection<UIElement>();
                valueContext = childrenControls;
            }
            else {
                groupPanel = FindContentPresenter<Panel>(control);
                if (groupPanel == null)
                    throw new InvalidOperationException(
                        "No panel found in template for group {0}. Try using the ControlsAsValue property instead.".InvariantCultureFormat(group.Name));
                childrenControls = groupPanel.Children;
                valueContext = null;
            }

            // Each new children list or distinct parent range triggers one reconciliation pass on
            // the dispatcher; Aggregate threads the current field list through the passes, and its
            // final value is discarded.
            Observable.CombineLatest(group.ChildrenSource, indexSource.DistinctUntilChanged(), (fields, indexes) => Tuple.Create(fields, indexes))
                .ObserveOn(_dispatcherScheduler)
                .Aggregate(
                    new List<IContentFieldBase>(5),
                    (currentFields, x) =>
                    {
                        var childrenFields = x.Item1;
                        var indexStart = x.Item2.Item1;
                        // The range is split into count + 1 equal slots. For example, (0, 1) with
                        // 3 children gives a slot of 0.25, so the children get (0, 0.25), (0.25,
                        // 0.5) and (0.5, 0.75), and the last slot is left unused.
                        var spacePerIndex = (x.Item2.Item2 - indexStart)/(childrenFields.Length + 1);

                        // currentFields and childrenControls stay parallel: the control at index i
                        // always belongs to the field at index i.
                        var fieldsToRemove = currentFields.Except(childrenFields).ToArray();
                        var fieldsToAdd = childrenFields.Except(currentFields).ToArray();
                        foreach (var field in fieldsToRemove)
                        {
                            var i = currentFields.IndexOf(field);
                            var childrenControl = childrenControls[i];
                            childrenControls.RemoveAt(i);
                            currentFields.RemoveAt(i);

                            var listeningSubscription = GetListeningSubscription(childrenControl);
                            // Removing the subscription from the CompositeDisposable also disposes
                            // it, which stops the removed child's own group updates.
                            if (listeningSubscription != null && groupSubscriptions.Contains(listeningSubscription))
                                groupSubscriptions.Remove(listeningSubscription);

                            ObjectExtensions.Maybe<IDisposable>(GetIndexPositions(childrenControl), s => s.Dispose());

                            // The removed control goes back to the pool only after its
                            // subscription and index subject have been disposed.
                            _pool.ReleaseTemplateInstance(childrenControl);
                        }
                        foreach (var field in fieldsToAdd)
                        {
                            // New fields are inserted in the order of the new list, at their
                            // position in that list; any mismatch in order is left for the loop
                            // below.
                            var indexOf = childrenFields.IndexOf(field);
                            // Each child gets its own subject, so later passes can push new ranges
                            // to it without rebuilding the control.
                            var indexSubject = new ReplayOneSubject<Tuple<double, double>>(Scheduler.Immediate);
                            currentFields.Insert(indexOf, field);
                            var fieldControl = GenerateField(field, indexSubject);
                            childrenControls.Insert(indexOf, fieldControl);
                            // groupPanel is null when the children go into the value collection.
                            _pool.SetParent(fieldControl, groupPanel);
                            var groupSubscription = GetListeningSubscription(fieldControl);
                            if (groupSubscription != null)
                                groupSubscriptions.Add(groupSubscription);
                            SetIndexPositions(fieldControl, indexSubject);
                        }

                        // Moves each field and its control to the position it has in the new list,
                        // then pushes that position's range. For example, current [A, B] with new
                        // [B, A]: at i = 0, B is moved from 1 to 0, and at i = 1, A already
                        // matches.
                        for (var i = 0; i < currentFields.Count; i++)
                        {
                            var currentField = currentFields[i];
                            var childrenField = childrenFields[i];
                            var indexPosStart = indexStart + i*spacePerIndex;

                            var indexPositions = Tuple.Create(indexPosStart, indexPosStart + spacePerIndex);

                            if (currentField.Equals(childrenField))
                            {
                                var subject = GetIndexPositions(childrenControls[i]);
                                if (subject == null)
                                    throw new InvalidOperationException("Unable to find IndexPosition Subject.");
                                subject.OnNext(indexPositions);
                            }
                            else
                            {
                                var childControlIndex = currentFields.IndexOf(childrenField);
                                var childControl = childrenControls[childControlIndex];
                                childrenControls.RemoveAt(childControlIndex);
                                childrenControls.Insert(i, childControl);
                                var childrenField1 = currentFields[childControlIndex];
                                currentFields.RemoveAt(childControlIndex);
                                currentFields.Insert(i, childrenField1);

                                var subject = GetIndexPositions(childControl);
                                if (subject == null)
                                    throw new InvalidOperationException("Unable to find IndexPosition Subject.");
                                subject.OnNext(indexPositions);
                            }
                        }
                        return currentFields;
                    }).Subscribe(
                        _ => { },
                        (Exception ex) => { this.Log().Error(ex); }
                    ).DisposeWith(groupSubscriptions);
            // Attaching the subscriptions to the control lets the parent group remove them when
            // this group is removed, and lets containers and the root carry them upward.
            if (groupSubscriptions.Any())
                SetListeningSubscription(control, groupSubscriptions);
            return control;
        }

        /// <summary>
        /// Finds the first element that has the content presenter control property with true as a value.
        /// Otherwise, the element itself is returned if it matches, or else the last element found.
        /// </summary>
        private T FindContentPresenter<T>(FrameworkElement control, IEnumerable<T> children) where T : FrameworkElement {
            T firstChild = null;
            foreach (var child in children) {
                if (GetContentPresenterControl(child))
                    return child;
                firstChild = child;
            }
            // When no element is flagged and the control itself is not a T, the last child
            // enumerated is returned, or null when there are none.
            return control as T ?? firstChild;
        }

        /// <summary>
        /// Builds the field's control, wraps it in its containers and sets the data context on the
        /// outermost control; each data context is disposed by Clear.
        /// </summary>
        private FrameworkElement GenerateField(IContentFieldBase field, IObservable<Tuple<double, double>> indexSource) {
            FrameworkElement control;
            StructuredContentDataContext dataContext;
            var contentGroup = field as IContentGroup;
            if (contentGroup != null) {
                object valueContext;
                control = GenerateGroup(contentGroup, indexSource, out valueContext);
                // A group's data context exposes valueContext, which is the child collection under
                // ControlsAsValue and null otherwise.
                dataContext = new StructuredContentDataContext(contentGroup, _dispatcherScheduler, indexSource, null).DisposeWith(_subscriptions);
                dataContext.Value = valueContext;
            }
            else {
                var singleField = field as IContentReadableField;
                if (singleField == null)
                    throw new InvalidOperationException("Unknown field type.");
                control = GenerateFieldContent(singleField);
                // The control is named after the field, but only readable fields get a name;
                // groups keep their template's name.
                control.Name = field.Name;
                var contextualCommand = GetContextualCommand(control, singleField, indexSource);
                dataContext = new StructuredContentDataContext(field, _dispatcherScheduler, indexSource, contextualCommand).DisposeWith(_subscriptions);
            }
            // Process containers if there is one.
            if (field.Definition != null && field.Definition.Containers.Any())
                control = field.Definition.Containers.Aggregate(
                    control,
                    (current, containerName) => GenerateContainer(containerName, current));
            control.DataContext = dataContext;
            return control;
        }

        private IObservable<ICommand> GetContextualCommand(FrameworkElement control, IContentReadableField singleField,
            IObservable<Tuple<double, double>> indexSource) {
            // The field's own command observable takes priority; otherwise a one-value observable
            // with the shared focus-next command is used.
            return singleField.ContextualCommand ?? GetDefaultContextualCommand(control, singleField, indexSource);
        }

        private IObservable<ICommand> GetDefaultContextualCommand(FrameworkElement control, IContentReadableField singleField,
            IObservable<Tuple<double, double>> indexSource)
        {
            return Observable.Return(GetOrCreateDefaultContextualCommand(control, singleField, indexSource));
        }

        private FrameworkElement GenerateContainer(string containerName, FrameworkElement innerControl) {
            var control = _pool.GenerateContentFromTemplate(containerName);
            // A ContentPresenter host is preferred; a ContentControl host is tried only when none
            // is found, and finding neither throws.
            var presenter = FindContentPresenter<ContentPresenter>(control);
            // The inner control's parent is registered as the ContentPresenter or ContentControl
            // that hosts it.
            if (presenter != null) {
                presenter.Content = innerControl;
                _pool.SetParent(innerControl, presenter);
            }
            else {
                var presenter2 = FindContentPresenter<ContentControl>(control);
                if (presenter2 != null) {
                    presenter2.Content = innerControl;
                    _pool.SetParent(innerControl, presenter2);
                }
                else
                    throw new InvalidOperationException("No ContentPresenter or ContentControl found in template for container " + containerName);
            }
            // Copies the inner control's subscription to the wrapper, because the wrapper replaces
            // it in the group's child list and in the root lookup.
            SetListeningSubscription(control, GetListeningSubscription(innerControl));
            return control;
        }

        private FrameworkElement GenerateFieldContent(IContentFieldBase field) {
            if (field == null || field.Definition == null)
                throw new InvalidOperationException("Field Template is null for field " + field);
            // A readable field without a template name falls back to the full name of its value
            // type; a group must name its template.
            var templateName = field.Definition.TemplateName;
            if (string.IsNullOrEmpty(templateName)) {
                var readableField = field as IContentReadableField;
                if (readableField != null)
                    templateName = readableField.Type.FullName;
                else
                    throw new InvalidOperationException("Field " + field + " needs a template name");
            }
            return _pool.GenerateContentFromTemplate(templateName);
        }

        public static readonly DependencyProperty TemplatesFileProperty =
            DependencyProperty.Register(
                "TemplatesFile",
                typeof(Uri),
                typeof(StructuredContentPresenter),
                new PropertyMetadata(null, TemplateFileChanged));

        public Uri TemplatesFile {
            get { return (Uri)GetValue(TemplatesFileProperty); }
            set { SetValue(TemplatesFileProperty, value); }
        }

        private static void TemplateFileChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            var control = d as StructuredContentPresenter;
            // A null file is ignored: the pool keeps its previous file and no initialization is
            // attempted.
            if (control != null && control.TemplatesFile != null) {
                control._pool.TemplatesFile = (Uri)e.NewValue;
                control.Initialize();
            }
        }

        private bool IsTemplateFileReady() {
            return TemplatesFile != null;
        }

        private void InitializeDispatcher() {
            // Design tools use the current synchronization context in place of the core
            // dispatcher.
            if (DesignTimeHelper.IsInDesignTool) {
                _dispatcherScheduler = new SynchronizationContextScheduler(SynchronizationContext.Current);
            }
            else {
                _dispatcherScheduler = CoreDispatcherScheduler.Current.NoRequeue(DispatcherPriority.Normal);
            }
        }

        private T FindContentPresenter<T>(FrameworkElement control) where T : FrameworkElement {
            // Visual children are searched first; logical children are searched only when that
            // search finds nothing at all.
            var element = FindContentPresenter(control, control.FindAllChildren<T>(includeControl: true));
            return element ?? FindContentPresenter(control, control.FindAllLogicalChildren<T>(includeControl: true));
        }
    }

    /// <summary>
    /// Converts a tab item sequence into only its visible items; any other input gives null.
    /// </summary>
    internal class FromTabControlItemsToFilteredListConverter : Windows.UI.Xaml.Data.IValueConverter {
        public object Convert(object value, Type targetType, object parameter, string language) {
            var target = value as IEnumerable<TabControlItem>;
            if (target == null) return null;
            // The result is a deferred LINQ query, so visibility is checked again each time it is
            // enumerated.
            return target.Where(t => t.Visibility == Visibility.Visible);
        }

        /// <summary>
        /// One-way only: converting back always throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, string language) {
            throw new NotSupportedException();
        }
    }
}

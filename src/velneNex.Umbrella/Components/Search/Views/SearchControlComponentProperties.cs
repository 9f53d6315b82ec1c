/*
 * Connects the SearchComponent in the owning control's view model to dependency properties that
 * the control's template can bind to. The constructor binds Component through the control's
 * ViewModel indexer under a fixed key. Each time a component arrives, SetBindings binds SearchTerm
 * two-way and the three commands one-way, each by that component property's name through the same
 * indexer. A SearchTerm change can also be forwarded to an optional callback.
 */
using System;
using System.Windows.Input;
using velneNex.Umbrella.Components.Search.Presentation;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;

namespace velneNex.Umbrella.Components.Search.Views
{
    [Bindable] // necessary to have it usable like a property in XAML
    public class SearchControlComponentProperties : FrameworkElement
    {
        /// <summary>
        /// Source of every binding here. All paths start at its ViewModel property.
        /// </summary>
        private readonly Control _control;
        private readonly Action<string> _onSearchTermChanged;

        public static readonly DependencyProperty ComponentProperty = DependencyProperty.Register(
            "Component", typeof(object), typeof(SearchControlComponentProperties), new PropertyMetadata(null, OnComponentChanged));

        /// <summary>
        /// A value that is null or not a SearchComponent makes SetBindings return early, so the
        /// bindings from an earlier component stay in place.
        /// </summary>
        private static void OnComponentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((SearchControlComponentProperties) d).SetBindings(e.NewValue as SearchComponent);
        }

        public SearchComponent Component
        {
            get { return (SearchComponent) GetValue(ComponentProperty); }
            set { SetValue(ComponentProperty, value); }
        }

        public static readonly DependencyProperty SearchTermProperty = DependencyProperty.Register(
            "SearchTerm", typeof(string), typeof(SearchControlComponentProperties), new PropertyMetadata(null, OnSearchTermChanged));

        /// <summary>
        /// Runs for changes from either side of the two-way binding. Without a callback, as when
        /// SearchControl creates the instance, it does nothing.
        /// </summary>
        private static void OnSearchTermChanged(DependencyObject snd, DependencyPropertyChangedEventArgs e)
        {
            var callback = ((SearchControlComponentProperties) snd)._onSearchTermChanged;
            if (callback != null)
            {
                callback(e.NewValue as string);
            }
        }

        public string SearchTerm
        {
            get { return (string) GetValue(SearchTermProperty); }
            set { SetValue(SearchTermProperty, value); }
        }

        public static readonly DependencyProperty SelectSuggestionProperty = DependencyProperty.Register(
            "SelectSuggestion", typeof(ICommand), typeof(SearchControlComponentProperties), new PropertyMetadata(null));

        public ICommand SelectSuggestion
        {
            get { return (ICommand) GetValue(SelectSuggestionProperty); }
            set { SetValue(SelectSuggestionProperty, value); }
        }

        public static readonly DependencyProperty SelectResultProperty = DependencyProperty.Register(
            "SelectResult", typeof(ICommand), typeof(SearchControlComponentProperties), new PropertyMetadata(null));

        public ICommand SelectResult
        {
            get { return (ICommand)GetValue(SelectResultProperty); }
            set { SetValue(SelectResultProperty, value); }
        }

        public static readonly DependencyProperty SubmitProperty = DependencyProperty.Register(
            "Submit", typeof(ICommand), typeof(SearchControlComponentProperties), new PropertyMetadata(null));

        public ICommand Submit
        {
            get { return (ICommand)GetValue(SubmitProperty); }
            set { SetValue(SubmitProperty, value); }
        }

        /// <summary>
        /// Internal, so only code in this assembly, such as SearchControl's constructor, creates
        /// instances.
        /// </summary>
        internal SearchControlComponentProperties(Control control, Action<string> onSearchTermChanged = null)
        {
            _control = control;
            _onSearchTermChanged = onSearchTermChanged;

            // When the search component is attached to the ViewModel, we bind all the component values
            SetBinding(ComponentProperty, CreateBinding("ViewModel_Components_Search_Component", BindingMode.OneWay));
        }

        private void SetBindings(SearchComponent component)
        {
            if (component == null)
            {
                return;
            }
            
            // TwoWay lets text typed in the template write back into the component's property. The
            // commands only need to be read, so they use the OneWay default.
            SetBinding(SearchTermProperty, CreateBinding(component.SearchTerm, BindingMode.TwoWay));
            SetBinding(SelectSuggestionProperty, CreateBinding(component.SelectSuggestion));
            SetBinding(SelectResultProperty, CreateBinding(component.SelectResult));
            SetBinding(SubmitProperty, CreateBinding(component.Submit));
        }

        private global::Windows.UI.Xaml.Data.Binding CreateBinding(
            IDynamicProperty property,
            BindingMode mode = BindingMode.OneWay
            )
        {
            // The dynamic property's Name becomes the indexer key.
            return CreateBinding(property.Name, mode);
        }

        private global::Windows.UI.Xaml.Data.Binding CreateBinding(
            string propertyName,
            BindingMode mode = BindingMode.OneWay
            )
        {
            return new global::Windows.UI.Xaml.Data.Binding()
            {
                // For example, the constructor's key gives the path
                // ViewModel[ViewModel_Components_Search_Component], which is resolved against
                // _control.
                Path = new PropertyPath("ViewModel[{0}]".InvariantCultureFormat(propertyName)),
                Source = _control,
                Mode = mode
            };
        }
    }
}

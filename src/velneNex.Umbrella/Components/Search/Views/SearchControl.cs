/*
 * Templated search control that holds the styles, templates and watermark its template uses. Its
 * constructor creates a SearchControlComponentProperties whose bindings read search state and
 * commands through this control's ViewModel. OnApplyTemplate looks up the search box and results
 * presenter parts and gives them the styles stored so far. Later style changes go through
 * ApplyStyle, which clears the part's local style when the new value is null. If the template has
 * neither part, an error is logged.
 */
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Views.Controls;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;

namespace velneNex.Umbrella.Components.Search.Views
{
    /// <summary>
    /// Both parts are optional. Only a template that has neither of them is reported.
    /// </summary>
    [TemplatePart(Name = _searchBoxPartName, Type = typeof(FrameworkElement))]
    [TemplatePart(Name = _resultsPresenterPartName, Type = typeof(AsyncValuePresenter))]
    public class SearchControl : Control
    {
        private const string _searchBoxPartName = "PART_SearchBox";
        private const string _resultsPresenterPartName = "PART_ResultsPresenter";

        public static readonly DependencyProperty ViewModelProperty = DependencyProperty.Register(
            "ViewModel", typeof(object), typeof(SearchControl), new PropertyMetadata(null));

        /// <summary>
        /// SearchControlComponentProperties binds to this property with paths of the form
        /// ViewModel[key], so its indexed lookups run on whatever view model is set here.
        /// </summary>
        public ViewModelBase ViewModel
        {
            get { return (ViewModelBase)GetValue(ViewModelProperty); }
            set { SetValue(ViewModelProperty, value); }
        }

        public static readonly DependencyProperty SearchPropertiesProperty = DependencyProperty.Register(
          "SearchProperties", typeof(SearchControlComponentProperties), typeof(SearchControl), new PropertyMetadata(null));

        /// <summary>
        /// Set in the constructor to an instance whose bindings use this control as their source.
        /// </summary>
        public SearchControlComponentProperties SearchProperties
        {
            get { return (SearchControlComponentProperties)GetValue(SearchPropertiesProperty); }
            set { SetValue(SearchPropertiesProperty, value); }
        }

        /// <summary>
        /// Both are null until OnApplyTemplate finds them, and they stay null if the part is
        /// missing. ApplyStyle returns early on a null element.
        /// </summary>
        private AsyncValuePresenter _resultsPresenter;
        private FrameworkElement _searchBox;

        public static readonly DependencyProperty SearchBoxStyleProperty = DependencyProperty.Register(
            "SearchBoxStyle", typeof(Style), typeof(SearchControl), new PropertyMetadata(null, OnSearchBoxStyleChanged));

        /// <summary>
        /// Before the template is applied, _searchBox is null and nothing changes. OnApplyTemplate
        /// picks up the stored style later.
        /// </summary>
        private static void OnSearchBoxStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            d.Maybe<SearchControl>(control => ApplyStyle(control._searchBox, e.NewValue as Style));
        }

        public Style SearchBoxStyle
        {
            get { return (Style)GetValue(SearchBoxStyleProperty); }
            set { SetValue(SearchBoxStyleProperty, value); }
        }

        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.Register(
            "Watermark", typeof(object), typeof(SearchControl), new PropertyMetadata(null));

        public object Watermark
        {
            get { return GetValue(WatermarkProperty); }
            set { SetValue(WatermarkProperty, value); }
        }

        public static readonly DependencyProperty ResultsPresenterStyleProperty = DependencyProperty.Register(
            "ResultsPresenterStyle", typeof(Style), typeof(SearchControl), new PropertyMetadata(null, OnResultsPresenterStyleChanged));

        /// <summary>
        /// Same flow as the search box style, aimed at the results presenter part.
        /// </summary>
        private static void OnResultsPresenterStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            d.Maybe<SearchControl>(control => ApplyStyle(control._resultsPresenter, e.NewValue as Style));
        }

        public Style ResultsPresenterStyle
        {
            get { return (Style) GetValue(ResultsPresenterStyleProperty); }
            set { SetValue(ResultsPresenterStyleProperty, value); }
        }

        public static readonly DependencyProperty SuggestionTemplateProperty = DependencyProperty.Register(
            "SuggestionTemplate", typeof(DataTemplate), typeof(SearchControl), new PropertyMetadata(null));

        public DataTemplate SuggestionTemplate
        {
            get { return (DataTemplate)GetValue(SuggestionTemplateProperty); }
            set { SetValue(SuggestionTemplateProperty, value); }
        }

        public static readonly DependencyProperty ResultTemplateProperty = DependencyProperty.Register(
            "ResultTemplate", typeof(DataTemplate), typeof(SearchControl), new PropertyMetadata(null));

        public DataTemplate ResultTemplate
        {
            get { return (DataTemplate)GetValue(ResultTemplateProperty); }
            set { SetValue(ResultTemplateProperty, value); }
        }

        public static readonly DependencyProperty ResultContainerStyleProperty = DependencyProperty.Register(
            "ResultContainerStyle", typeof(Style), typeof(SearchControl), new PropertyMetadata(null));

        public Style ResultContainerStyle
        {
            get { return (Style)GetValue(ResultContainerStyleProperty); }
            set { SetValue(ResultContainerStyleProperty, value); }
        }

        public static readonly DependencyProperty IsAutoFocusProperty = DependencyProperty.Register(
            "IsAutoFocus", typeof(bool), typeof(SearchControl), new PropertyMetadata(true));

        public bool IsAutoFocus
        {
            get { return (bool)GetValue(IsAutoFocusProperty); }
            set { SetValue(IsAutoFocusProperty, value); }
        }

        public SearchControl()
        {
            // Makes default template lookup use this type's style.
            DefaultStyleKey = typeof(SearchControl);

            // No search-term callback is passed, so SearchTerm changes reach the view model only
            // through its two-way binding.
            SearchProperties = new SearchControlComponentProperties(this);
        }

        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The as cast treats a part of the wrong type the same as a missing one.
            _searchBox = GetTemplateChild(_searchBoxPartName) as FrameworkElement;
            if(_searchBox != null)
            {
                // Reapplies a style that was set before the template existed, since the change
                // callback had no part to set it on then.
                SearchBoxStyle.Maybe(style => _searchBox.Style = style);
            }
            
            _resultsPresenter = GetTemplateChild(_resultsPresenterPartName) as AsyncValuePresenter;
            if(_resultsPresenter != null)
            {
                ResultsPresenterStyle.Maybe(style => _resultsPresenter.Style = style);
            }

            // Logs the error but does not throw, and the control stays in place with no parts.
            if(_searchBox == null && _resultsPresenter == null)
            {
                this.Log().Error("You need at least a SearchBox or an results AVP in the template, otherwise the control does nothing.");
            }
        }

        /// <summary>
        /// Shared by both style-change callbacks, so a null element or a null style is handled the
        /// same way for each part.
        /// </summary>
        private static void ApplyStyle(FrameworkElement element, Style style)
        {
            if (element == null)
            {
                return;
            }

            if (style == null)
            {
                // Setting UnsetValue removes the local Style, unlike assigning null, so an
                // implicit or default style can apply again.
                element.SetValue(StyleProperty, DependencyProperty.UnsetValue);
            }
            else
            {
                element.Style = style;
            }
        }
    }
}

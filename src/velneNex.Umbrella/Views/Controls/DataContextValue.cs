using Windows.UI.Xaml;

namespace velneNex.Umbrella.Views.Controls
{
#if !NET_4_0
    [Windows.UI.Xaml.Data.Bindable]
#endif

	[velneNex.Umbrella.Binding.Bindable]
    public class DataContextValue : DependencyObject
    {
        public object Data
        {
            get { return (object)GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }

        public static readonly DependencyProperty DataProperty = DependencyProperty.Register(
          "Data",
          typeof(object),
          typeof(DataContextValue),
          new PropertyMetadataHelper(null, null));

        public object Parent
        {
            get { return (object)GetValue(ParentProperty); }
            set { SetValue(ParentProperty, value); }
        }

        public static readonly DependencyProperty ParentProperty = DependencyProperty.Register(
          "Parent",
          typeof(object),
          typeof(DataContextValue),
          new PropertyMetadataHelper(null, null));


        public object Error
        {
            get { return (object)GetValue(ErrorProperty); }
            set { SetValue(ErrorProperty, value); }
        }

        public static readonly DependencyProperty ErrorProperty = DependencyProperty.Register(
          "Error",
          typeof(object),
          typeof(DataContextValue),
          new PropertyMetadataHelper(null, null));

        public object Presenter
        {
            get { return (object)GetValue(PresenterProperty); }
            set { SetValue(PresenterProperty, value); }
        }

        public static readonly DependencyProperty PresenterProperty = DependencyProperty.Register(
          "Presenter",
          typeof(object),
          typeof(DataContextValue),
          new PropertyMetadataHelper(null, null));

        public override string ToString()
        {
            if (Data != null)
                return "AVP DataContext - " + Data.ToString();
            else
                return "AVP DataContext - NULL";
        }

    }
}

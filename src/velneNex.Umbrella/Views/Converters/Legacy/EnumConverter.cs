/*
 * Turns a value into display text by looking up a key built from the value's type and text, either
 * in a ResourceManager or through an IResourcesService, depending on which constructor was used.
 * Conversion runs one way only.
 */
using System;
using System.Resources;
using velneNex.Umbrella.Presentation.Light.Resources;
using Windows.UI.Xaml.Data;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Views.Converters.Legacy
{
    [Legacy("NV0054")]
    public class EnumConverter : IValueConverter
    {
        private ResourceManager resManager;
        private IResourcesService resService;

        /// <summary>
        /// Each constructor sets only one lookup source and leaves the other field null.
        /// </summary>
        public EnumConverter(IResourcesService resService)
        {
            this.resService = resService;
        }

        public EnumConverter(ResourceManager resManager)
        {
            this.resManager = resManager;
        }

        public object Convert(object value, Type targetType, object parameter, string culture)
        {
            if (value != null)
                if ((targetType == typeof(string)) || (targetType == typeof(object)))
                {
                    // The key joins the runtime type name and the value's text, so the value Red
                    // of an enum Color gives the key Color_Red.
                    var result = GetString(value.GetType().Name + "_" + value);
                    // The parameter chooses the letter case: "U" for upper, "L" for lower, in any
                    // letter case. Anything else leaves the text as it is.
                    switch ((parameter ?? "").ToString().ToUpperInvariant())
                    {
                        case "U":
                            result = result?.ToUpper();
                            break;
                        case "L":
                            result = result?.ToLower();
                            break;
                    }
                    return result;
                }

            // A null value or an unsupported target type gives an empty string.
            return "";
        }

        private string GetString(string key)
        {
            // The service lookup is passed as the fallback argument, so it is evaluated on every
            // call, before the resource manager is tried.
            return resManager.SelectOrDefault(rm => rm.GetString(key), resService.SelectOrDefault(rs => rs.Get(key), String.Empty));
        }

        public object ConvertBack(object value, Type targetType, object parameter, string culture)
        {
            // Only one-way bindings are supported; converting back always throws.
            throw new NotSupportedException();
        }
    }
}

/*
 * Turns an enum value into a localized string looked up under the key made of its type name, an
 * underscore and the value. The lookup uses either a ResourceManager or an IResourcesService,
 * depending on which constructor is used. The text can then be upper- or lower-cased, and
 * conversion back is not supported.
 */
using System;
using System.Resources;
using Windows.UI.Xaml.Data;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light.Resources;

namespace velneNex.Umbrella.Views.Converters.Injected
{
    public class FromEnumToStringConverter : IValueConverter
    {
        private ResourceManager _resourceManager;
        private IResourcesService _resourcesService;

        /// <summary>
        /// Only one of the two lookup sources is set per instance; the other stays null.
        /// </summary>
        public FromEnumToStringConverter(IResourcesService resService)
        {
            _resourcesService = resService;
            CharacterCasing = CharacterCasingOption.None;
        }

        public FromEnumToStringConverter(ResourceManager resManager)
        {
            _resourceManager = resManager;
            CharacterCasing = CharacterCasingOption.None;
        }

        public CharacterCasingOption CharacterCasing { get; set; }

        public object Convert(object value, Type targetType, object parameter, string culture)
        {
            if (parameter != null)
                throw new ArgumentException("This converter does not use any parameters");

            // Any target type other than string or object gets an empty string rather than an
            // exception.
            if ((value == null) || ((targetType != typeof(string)) && (targetType != typeof(object))))
            {
                return "";
            }
            
            // For an enum named Status with value Active, the key is "Status_Active".
            var result = GetString(value.GetType().Name + "_" + value);
            switch (CharacterCasing)
            {
                case CharacterCasingOption.UpperCase:
                    // ToUpper and ToLower without arguments use the current culture's casing
                    // rules.
                    result = result.ToUpper();
                    break;
                case CharacterCasingOption.LowerCase:
                    result = result.ToLower();
                    break;
            }
            
            return result;
        }

        private string GetString(string key)
        {
            // The ResourceManager lookup is tried first, with the service lookup and then
            // String.Empty given as its default.
            return _resourceManager.SelectOrDefault(rm => rm.GetString(key), _resourcesService.SelectOrDefault(rs => rs.Get(key), String.Empty));
        }

        public object ConvertBack(object value, Type targetType, object parameter, string culture)
        {
            throw new NotSupportedException();
        }
    }
}

using System;
using System.Reflection;

namespace velneNex.Umbrella.Views.Converters
{
    /// <summary>
    /// WinRT converter which converts the null value from a nullable value
    /// to a "default" value. The null value in and the default value out are both optional. 
    /// If the default null value supplied is null, then the default value for the target
    /// type is supplied.
    /// </summary>
    public class FromNullableToDefaultValueConverter : ConverterBase
    {
        public FromNullableToDefaultValueConverter()
        {
            this.ValueIfNull = null;
            this.ValueIfNotNull = null;
        }

        public object ValueIfNull { get; set; }

        public object ValueIfNotNull { get; set; }

        protected override object Convert(object value, Type targetType, object parameter)
        {
            if (parameter != null)
                throw new ArgumentException("This converter does not use any parameters");

            if (value == null)
            {
                
                // Without ValueIfNull, null becomes the target type's default: 0 or false for
                // value types, null for reference types.
                return this.ValueIfNull ?? GetDefaultValue(targetType);
            }
            else
            {
                // When ValueIfNotNull is set, every non-null input maps to that one value.
                // Otherwise the input passes through.
                return this.ValueIfNotNull ?? value;
            }
		}

        private static object GetDefaultValue(Type targetType)
        {
            if (!targetType.GetTypeInfo().IsValueType)
                return null;
            // A nullable target type is a value type whose default boxes to null.
            return Activator.CreateInstance(targetType);
        }
    }    
}

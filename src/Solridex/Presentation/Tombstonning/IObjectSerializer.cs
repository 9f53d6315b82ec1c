/*
 * Converts objects to and from strings or streams, taking the target type when reading back.
 * IsSerializable tells whether a value can be handled.
 */
using System.IO;

namespace Solridex.Presentation.Tombstonning {
    /// <remarks/>
    public interface IObjectSerializer {
        bool IsSerializable(object value);
        string ToString(object value);
        Stream ToStream(object value);
        object FromString(string value, System.Type targetType);
        object FromStream(Stream stream, System.Type targetType);
    }
}

using System;

namespace SongsOfConquest.Common.Map
{
    /// <summary>
    /// Turns the value of one field of a component's overridable data into the text a map entity
    /// stores for it, and back. Values of derived types keep their type in the text.
    /// </summary>
    public interface IObjectSerializer
    {
        string Serialize(object value, Type type);

        /// <summary>
        /// Returns null when the text cannot be read as the given type.
        /// </summary>
        object Deserialize(string serialized, Type type);
    }
}

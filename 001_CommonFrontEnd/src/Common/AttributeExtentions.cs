using System;
using System.ComponentModel;
using System.Reflection;

namespace CommonFrontEnd.Common
{
    /// <summary>
    /// Reads the attributes put on enum values, such as the display text of [Description].
    /// </summary>
    public static class AttributeExtentions
    {
        /// <summary>The attribute of type T on the enum value, or null.</summary>
        public static T GetAttribute<T>(this Enum value) where T : Attribute
        {
            if (value == null)
                return null;
            FieldInfo field = value.GetType().GetField(value.ToString());
            return field == null ? null : field.GetCustomAttribute<T>(false);
        }

        /// <summary>The [Description] text of the enum value, or its name when it has none.</summary>
        public static string GetEnumDescription(this Enum value)
        {
            if (value == null)
                return string.Empty;
            DescriptionAttribute attribute = value.GetAttribute<DescriptionAttribute>();
            return attribute == null ? value.ToString() : attribute.Description;
        }
    }
}

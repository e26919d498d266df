/*
 * Copies public fields and properties from src to dst by matching names through reflection.
 * Constants, members missing from dst and read-only properties are skipped. Member types must be
 * assignable, or SetValue throws.
 */
namespace CommonFrontEnd.Common
{
    public static class StructCloneClass
    {
        public static void CopyData(this object dst, object src)
        {
            var type1 = src.GetType();
            var type2 = dst.GetType();
            foreach (var field in type1.GetFields())
            {
                var dstField = type2.GetField(field.Name);
                if (dstField == null || dstField.IsLiteral) continue;
                dstField.SetValue(dst, field.GetValue(src));
            }
            foreach (var property in type1.GetProperties())
            {
                var dstProperty = type2.GetProperty(property.Name);
                if (dstProperty == null || !dstProperty.CanWrite) continue;
                dstProperty.SetValue(dst, property.GetValue(src, null), null);
            }
        }
    }
}

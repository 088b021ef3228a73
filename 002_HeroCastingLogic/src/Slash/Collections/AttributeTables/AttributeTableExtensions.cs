/*
 * Typed reads over IAttributeTable.TryGetValue. The generic reads need the stored object to
 * already be of the requested type, while the bool and int reads parse stored strings.
 */
namespace Slash.Collections.AttributeTables
{
    using System.Globalization;

    /// <summary>
    /// Typed reads from an attribute table. TryGetBool and TryGetInt leave their ref value alone
    /// unless the key holds text that converts to it ("true", "3").
    /// </summary>
    public static class AttributeTableExtensions
    {
        #region Public Methods and Operators

        /// <summary>
        /// Only an exact type matches, so a stored "3" read as int gives defaultValue; use
        /// TryGetInt for text.
        /// </summary>
        public static T GetValueOrDefault<T>(this IAttributeTable attributeTable, string key, T defaultValue)
        {
            T value;
            return attributeTable.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static bool TryGetBool(this IAttributeTable attributeTable, string key, ref bool value)
        {
            object obj;
            bool result;
            // A non-string value, such as a list, becomes null here and fails the parse; bool
            // parsing ignores case, so "True" counts.
            if (attributeTable.TryGetValue(key, out obj) && bool.TryParse(obj as string, out result))
            {
                value = result;
                return true;
            }

            return false;
        }

        public static bool TryGetInt(this IAttributeTable attributeTable, string key, ref int value)
        {
            object obj;
            int result;
            // Invariant culture with NumberStyles.Integer allows surrounding spaces and a sign, so
            // " -12 " gives -12, while "1.5", "1,000" or a number beyond Int32 fails and leaves
            // value as it was.
            if (attributeTable.TryGetValue(key, out obj)
                && int.TryParse(obj as string, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
            {
                value = result;
                return true;
            }

            return false;
        }

        public static bool TryGetValue<T>(this IAttributeTable attributeTable, string key, out T value)
        {
            object obj;
            if (attributeTable.TryGetValue(key, out obj) && obj is T)
            {
                value = (T)obj;
                return true;
            }

            value = default(T);
            return false;
        }

        #endregion
    }
}

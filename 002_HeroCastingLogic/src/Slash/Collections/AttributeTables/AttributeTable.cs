namespace Slash.Collections.AttributeTables
{
    using System.Collections.Generic;

    /// <summary>
    /// Attributes by key: strings, lists of strings, or text that TryGetInt and TryGetBool convert.
    /// </summary>
    public class AttributeTable : IAttributeTable
    {
        #region Fields

        private readonly Dictionary<string, object> attributes = new Dictionary<string, object>();

        #endregion

        #region Public Indexers

        public object this[string key]
        {
            set
            {
                this.attributes[key] = value;
            }
        }

        #endregion

        #region Public Methods and Operators

        public bool TryGetValue(string key, out object value)
        {
            return this.attributes.TryGetValue(key, out value);
        }

        #endregion
    }
}

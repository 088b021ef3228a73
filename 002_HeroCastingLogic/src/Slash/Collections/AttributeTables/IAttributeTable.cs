namespace Slash.Collections.AttributeTables
{
    /// <summary>
    /// Read access to attributes by key; the typed reads are in AttributeTableExtensions.
    /// </summary>
    public interface IAttributeTable
    {
        #region Public Methods and Operators

        bool TryGetValue(string key, out object value);

        #endregion
    }
}

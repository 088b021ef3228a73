namespace Slash.Collections.Utils
{
    using System;
    using System.Collections.Generic;

    public static class CollectionExtensions
    {
        #region Static Fields

        private static readonly Random Random = new Random();

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Any item of the list, each with the same chance; the list must not be empty.
        /// </summary>
        public static T RandomItem<T>(this IList<T> list)
        {
            return list[Random.Next(list.Count)];
        }

        #endregion
    }
}

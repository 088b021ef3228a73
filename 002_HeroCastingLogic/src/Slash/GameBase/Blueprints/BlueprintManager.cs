/*
 * Keeps the blueprints that entities are made from, each under its own id.
 */
namespace Slash.GameBase.Blueprints
{
    using System.Collections.Generic;

    /// <summary>
    /// Blueprints by id.
    /// </summary>
    public class BlueprintManager
    {
        #region Fields

        private readonly Dictionary<string, Blueprint> blueprints = new Dictionary<string, Blueprint>();

        #endregion

        #region Public Methods and Operators

        public void AddBlueprint(string blueprintId, Blueprint blueprint)
        {
            // Dictionary.Add throws on an id already present or on a null id.
            this.blueprints.Add(blueprintId, blueprint);
        }

        public Blueprint GetBlueprint(string blueprintId)
        {
            Blueprint blueprint;
            // The null check comes first because TryGetValue throws on a null key, so a null id
            // and an unknown id both give the same KeyNotFoundException.
            if (blueprintId == null || !this.blueprints.TryGetValue(blueprintId, out blueprint))
            {
                throw new KeyNotFoundException(string.Format("Blueprint not found: {0}", blueprintId));
            }

            return blueprint;
        }

        #endregion
    }
}

using System.Collections.Generic;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Utils
{
    /// <summary>
    /// The Studio's system property lists: per model type, the list that holds the defaults every
    /// property list of that type falls back to, and the map details that say which properties the
    /// type has; per default object, the list of its defaults. A model type gets its list and its
    /// map on first use.
    /// </summary>
    public static class StudioSystem
    {
        private static Dictionary<DefObj, MagicSystemPropList> defObjPropLists;

        /// <summary>
        /// Indexed by model type; reading a type not seen yet creates its empty system list.
        /// </summary>
        public static readonly SystemTable<MagicSystemPropList> DefaultPropLists =
            new SystemTable<MagicSystemPropList>(modelType => new MagicSystemPropList(modelType));

        /// <summary>
        /// The map details of each model type's properties, keyed by property.
        /// </summary>
        public static readonly SystemTable<Dictionary<PropType, MapDetails>> SystemMapDetails =
            new SystemTable<Dictionary<PropType, MapDetails>>(modelType => new Dictionary<PropType, MapDetails>());

        public static Dictionary<DefObj, MagicSystemPropList> DefObjPropLists
        {
            get
            {
                if (defObjPropLists == null)
                {
                    defObjPropLists = PropertyManager.InitDefaultDefObjPropLists();
                }
                return defObjPropLists;
            }
        }

        /// <summary>
        /// Null when the model type has no such property.
        /// </summary>
        public static MapDetails GetMapDetails(ModelType modelType, PropType propType)
        {
            MapDetails mapDetails;
            SystemMapDetails[modelType].TryGetValue(propType, out mapDetails);
            return mapDetails;
        }

        public static HashSet<PropType> GetAllModelsPropKeys(ModelType modelType)
        {
            return new HashSet<PropType>(SystemMapDetails[modelType].Keys);
        }

        /// <summary>
        /// A table with one entry per model type, made on first read.
        /// </summary>
        public class SystemTable<T>
        {
            private readonly Dictionary<ModelType, T> entries = new Dictionary<ModelType, T>();
            private readonly System.Func<ModelType, T> create;

            internal SystemTable(System.Func<ModelType, T> create)
            {
                this.create = create;
            }

            public T this[ModelType modelType]
            {
                get
                {
                    T entry;
                    if (!entries.TryGetValue(modelType, out entry))
                    {
                        entry = create(modelType);
                        entries.Add(modelType, entry);
                    }
                    return entry;
                }
                set { entries[modelType] = value; }
            }
        }
    }
}

/*
 * Base for reflection-driven copiers: subclasses supply caching and copying, while this class
 * pairs up properties and builds the cache key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace ZalsaZo.DalmeNia.Utils
{
    public abstract class ObjectCopyBase
    {
        public abstract void MapTypes(Type source, Type target);
        public abstract void Copy(object source, object target, Boolean skipNull = true);

        /// <summary>
        /// Each source property is tried against each target property. A pair is kept when the
        /// names match exactly (case-sensitive), the source is readable, the target is writable and
        /// the types are identical, so int? never pairs with int.
        /// </summary>
        protected virtual IList<PropertyMap> GetMatchingProperties(Type sourceType, Type targetType)
        {
            var sourceProperties = sourceType.GetProperties();
            var targetProperties = targetType.GetProperties();

            var matching = sourceProperties.SelectMany(s => targetProperties, (s, t) => new { s, t })
                .Where(a => a.s.Name == a.t.Name && a.s.CanRead && a.t.CanWrite && a.s.PropertyType == a.t.PropertyType)
                .Select(a => new PropertyMap
                {
                    SourceProperty = a.s,
                    TargetProperty = a.t,
                })
                .ToList();

            return matching;
        }

        /// <summary>
        /// Joins both full type names after turning dots and plus signs into underscores. For
        /// example, PropertyMap to itself gives
        /// Copy_ZalsaZo_DalmeNia_Utils_PropertyMap_ZalsaZo_DalmeNia_Utils_PropertyMap.
        /// </summary>
        protected virtual String GetMapKey(Type sourceType, Type targetType)
        {
            String key = "Copy_";
            key += sourceType.FullName.Replace(".", "_").Replace("+", "_");
            key += "_";
            key += targetType.FullName.Replace(".", "_").Replace("+", "_");
            return key;
        }
    }
}

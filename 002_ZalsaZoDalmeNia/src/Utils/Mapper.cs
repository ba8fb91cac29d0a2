/*
 * Copies same-named, same-typed property values from one object to another by reflection. It
 * caches the matched property pairs per source-target type pair, so each pair is matched only
 * once.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalsaZo.DalmeNia.Utils
{
    public class Mapper : ObjectCopyBase
    {
        private readonly Dictionary<String, PropertyMap[]> _maps = new Dictionary<string, PropertyMap[]>();

        public override void MapTypes(Type source, Type target)
        {
            var key = GetMapKey(source, target);
            // Returning early keeps Dictionary.Add from throwing on a pair that is already mapped.
            if (_maps.ContainsKey(key))
            {
                return;
            }

            var matching = GetMatchingProperties(source, target);

            _maps.Add(key, matching.ToArray());
        }

        public override void Copy(object source, object target, Boolean skipNull = true)
        {
            // Runtime types decide the map, so an argument typed as object still maps by its
            // actual class; both arguments must be non-null.
            var sourceType = source.GetType();
            var targetType = target.GetType();

            var key = GetMapKey(sourceType, targetType);

            if (!_maps.ContainsKey(key))
            {
                MapTypes(sourceType, targetType);
            }

            var maps = _maps[key];

            for (int i = 0; i < maps.Length; i++)
            {
                var map = maps[i];
                var valueToSet = map.SourceProperty.GetValue(source, null);

                // With skipNull, a null source value leaves the target's value untouched. Boxed
                // value types are never null, so an int 0 or a false is still copied.
                if (skipNull)
                {
                    if (valueToSet != null)
                    {
                        map.TargetProperty.SetValue(target, valueToSet, null);
                    }
                }
                else
                {
                    map.TargetProperty.SetValue(target, valueToSet, null);
                }
            }

        }
    }
}

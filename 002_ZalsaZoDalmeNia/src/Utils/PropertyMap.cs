/*
 * One matched pair: the property read on the source and the property written on the target.
 */
using System.Reflection;

namespace ZalsaZo.DalmeNia.Utils
{
    public class PropertyMap
    {
        public PropertyInfo SourceProperty { get; set; }
        public PropertyInfo TargetProperty { get; set; }
    }
}

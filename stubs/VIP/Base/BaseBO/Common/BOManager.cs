// Stand-in for the ERP framework (VIP.Base.BaseBO.Common): BOManager, which makes a business-object list by the
// object's name, written from its callers.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using VIP.BaseInterfaces.BaseBO.Base;

namespace VIP.Base.BaseBO.Common
{
    public static class BOManager
    {
        /// <summary>
        /// A new, empty list of the business objects named <paramref name="objectName"/>, found in the assembly
        /// <paramref name="dllName"/> of folder <paramref name="binPath"/>: the editable ("live") list when
        /// <paramref name="live"/> is set, else the read-only one. Null when the assembly has no such list.
        /// </summary>
        public static object GetInstance(string objectName, bool live, string dllName, string binPath)
        {
            var path = Path.GetFullPath(Path.Combine(binPath ?? string.Empty, dllName ?? string.Empty));
            var assembly = AppDomain.CurrentDomain.GetAssemblies()
                .FirstOrDefault(a => !a.IsDynamic && string.Equals(SafeLocation(a), path, StringComparison.OrdinalIgnoreCase))
                ?? Assembly.LoadFrom(path);

            foreach (var type in LoadableTypes(assembly).Where(t => !t.IsAbstract && !t.ContainsGenericParameters && typeof(IVIPBusinessCommonList).IsAssignableFrom(t)
                                                               && t.GetConstructor(Type.EmptyTypes) != null
                                                               && (t.Namespace != null && t.Namespace.EndsWith(".ReadOnly")) != live))
            {
                var list = (IVIPBusinessCommonList)Activator.CreateInstance(type);
                if (!typeof(IVIPBusinessCommon).IsAssignableFrom(list.ChildObjectType)
                    || list.ChildObjectType.GetConstructor(Type.EmptyTypes) == null
                    || ((IVIPBusinessCommon)Activator.CreateInstance(list.ChildObjectType)).GetObjectName() != objectName)
                {
                    continue;
                }
                return list;
            }
            return null;
        }

        private static Type[] LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null).ToArray();
            }
        }

        private static string SafeLocation(Assembly assembly)
        {
            try
            {
                return assembly.Location;
            }
            catch (NotSupportedException)
            {
                return null;
            }
        }
    }
}

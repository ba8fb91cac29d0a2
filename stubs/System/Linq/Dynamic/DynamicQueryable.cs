// Stand-in for System.Linq.Dynamic (System.Linq.Dynamic): the untyped query operators, written from their callers.
// The package is not served here; each operator hands on to the served System.Linq.Dynamic.Core.
namespace System.Linq.Dynamic
{
    public static class DynamicQueryable
    {
        /// <summary>Whether the untyped query has any element.</summary>
        public static bool Any(this IQueryable source)
        {
            return System.Linq.Dynamic.Core.DynamicQueryableExtensions.Any(source);
        }
    }
}

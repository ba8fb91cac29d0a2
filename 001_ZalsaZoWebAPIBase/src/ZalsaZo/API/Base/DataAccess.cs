using System;
using System.Collections.Generic;
using System.Linq;
using VIP.Base.BaseCsla;
using VIP.Base.Si.Base;

namespace ZalsaZo.API.Base
{
    /// <summary>
    /// Base of the generated data-access inputs (<c>iX</c>): the input's own fields select the rows, plus the
    /// security by-pass flag and the custom SQL pieces some queries take.
    /// </summary>
    public abstract class DataAccessInput
    {
        public bool ByPassSecurity { get; set; }

        public List<CustomSQL> CustomSqlList { get; } = new List<CustomSQL>();
    }

    /// <summary>
    /// Reads the rows a generated query returns. The ERP database is the VIP store: each output row type
    /// (<c>oX</c>) has its table, named after the type, and a query returns the rows whose columns equal the
    /// input's set fields.
    /// </summary>
    internal static class DataAccess
    {
        private static readonly string[] _notColumns = { nameof(DataAccessInput.ByPassSecurity) };

        /// <summary>The rows of <typeparamref name="T"/>'s table that match the input's fields.</summary>
        public static List<T> Query<T>(object input, params string[] ignore) where T : new()
        {
            return VIPStore.Match(typeof(T).Name, input, ignore.Concat(_notColumns).ToArray()).Select(Fill<T>).ToList();
        }

        /// <summary>A command's answer: its first row, or an answer with no values set when there is none.</summary>
        public static T Command<T>(object input, params string[] ignore) where T : new()
        {
            return Query<T>(input, ignore).FirstOrDefault() ?? new T();
        }

        public static T Fill<T>(VIPRow row) where T : new()
        {
            var item = new T();
            foreach (var p in typeof(T).GetProperties().Where(p => p.CanWrite && p.GetIndexParameters().Length == 0))
            {
                if (row.ContainsKey(p.Name))
                {
                    p.SetValue(item, VIPStore.ConvertTo(row[p.Name], p.PropertyType));
                }
            }
            return item;
        }
    }
}

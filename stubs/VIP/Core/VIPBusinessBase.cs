// Stand-in for the ERP business-object framework (VIP.*, built on CSLA): the base of every business object and
// list. An object holds its property values; fetching reads them from the in-memory store (VIPStore), saving
// writes them back. Rules and field access are registered per type, as the framework's own objects do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Csla.Validation;
using VIP.Base.BaseBO.Common;
using VIP.BaseInterfaces.BaseBO.Base;
using VIP.NavBarFrameworkUtils.FrameworkCommon;

namespace VIP.Base.BaseCsla
{
    /// <summary>The name (and friendly name) of a registered property: <c>XProperty.Name</c>.</summary>
    public class VIPPropertyInfo<P> : IVIPPropertyInfo, IVIPPropertyInfoItem
    {
        public VIPPropertyInfo(string name, string friendlyName = null)
        {
            Name = name;
            FriendlyName = friendlyName ?? name;
        }

        public string Name { get; }
        public string FriendlyName { get; }
        public string PropertyName => Name;
        public IVIPPropertyInfo OwnerProperty => this;
    }

    public class VIPPropInfoList : IVIPPropertyInfoList
    {
        private readonly Type _type;
        public VIPPropInfoList(Type type) { _type = type; }

        public IVIPPropertyInfoItem GetPropInfo(string propertyName)
        {
            var p = _type.GetProperty(propertyName);
            return p == null ? null : new VIPPropertyInfo<object>(p.Name, VIPBusinessCommon.FriendlyName(p.Name));
        }
    }

    /// <summary>Common part of every business object: the value bag, rules, access and store mapping.</summary>
    public abstract class VIPBusinessCommon : IVIPBusinessCommon
    {
        private static readonly Dictionary<Type, List<Tuple<string, RuleSeverity, string, Func<object, bool>>>> _rules =
            new Dictionary<Type, List<Tuple<string, RuleSeverity, string, Func<object, bool>>>>();

        protected readonly VIPRow Values = new VIPRow();
        private readonly BrokenRulesCollection _brokenRules = new BrokenRulesCollection();

        protected VIPBusinessCommon()
        {
            IsNew = true;
        }

        /// <summary>The store table: the object's name, shared by its editable and read-only forms.</summary>
        public virtual string TableName => GetType().Name;

        public bool IsNew { get; protected set; }
        public bool IsDeleted { get; protected set; }
        public bool IsDirty { get; protected set; }
        public bool IsChild { get; protected set; }
        public bool IsValid { get { RecheckAllRules(); return _brokenRules.ErrorCount == 0; } }
        public virtual bool IsSavable => IsValid;
        public IVIPPropertyInfoList PropInfo => new VIPPropInfoList(GetType());
        public BrokenRulesCollection BrokenRulesCollection { get { RecheckAllRules(); return _brokenRules; } }

        #region Values

        protected T Get<T>([CallerMemberName] string name = null)
        {
            return (T)VIPStore.ConvertTo(Values.Value(name), typeof(T));
        }

        protected void Set<T>(T value, [CallerMemberName] string name = null)
        {
            Values[name] = value;
            IsDirty = true;
        }

        public object GetRealPropertyValue(string propertyName, bool throwOnMissing = false)
        {
            var p = GetType().GetProperty(propertyName);
            if (p != null) return p.GetValue(this);
            if (throwOnMissing) throw new MissingMemberException(GetObjectName(), propertyName);
            return Values.Value(propertyName);
        }

        public void SetRealPropertyValue(string propertyName, object value, bool throwOnMissing = false)
        {
            var p = GetType().GetProperty(propertyName);
            if (p != null && p.CanWrite)
                p.SetValue(this, VIPStore.ConvertTo(value, p.PropertyType));
            else if (throwOnMissing)
                throw new MissingMemberException(GetObjectName(), propertyName);
            else
                Values[propertyName] = value;
            IsDirty = true;
        }

        internal void Load(VIPRow row)
        {
            foreach (var kv in row) Values[kv.Key] = kv.Value;
            IsNew = false;
            IsDirty = false;
        }

        #endregion

        #region Keys and names

        public virtual string GetKeyFieldName() => TableName + "ID";
        public object GetKeyValue() => GetRealPropertyValue(GetKeyFieldName());
        public virtual string GetObjectName() => GetType().Name;

        #endregion

        #region Rules and access

        /// <summary>Registers a rule for every object of type T: the rule is broken while <paramref name="isBroken"/> holds.</summary>
        public static void AddRule<T>(string property, RuleSeverity severity, string description, Func<T, bool> isBroken)
        {
            lock (_rules)
            {
                if (!_rules.TryGetValue(typeof(T), out var list)) _rules[typeof(T)] = list = new List<Tuple<string, RuleSeverity, string, Func<object, bool>>>();
                list.Add(Tuple.Create(property, severity, description, (Func<object, bool>)(o => isBroken((T)o))));
            }
        }

        public static void ClearRulesAndAccess()
        {
            lock (_rules) _rules.Clear();
        }

        /// <summary>The stand-in restricts no field.</summary>
        public eFieldAccess GetAccess(string propertyName) => eFieldAccess.None;

        public void RecheckAllRules()
        {
            _brokenRules.Clear();
            List<Tuple<string, RuleSeverity, string, Func<object, bool>>> rules;
            lock (_rules) rules = _rules.Where(r => r.Key.IsInstanceOfType(this)).SelectMany(r => r.Value).ToList();
            foreach (var r in rules.Where(r => r.Item4(this)))
                _brokenRules.Add(new BrokenRule { RuleName = r.Item1, Property = r.Item1, PropertyFriendlyName = FriendlyName(r.Item1), Description = r.Item3, Severity = r.Item2 });
        }

        internal static string FriendlyName(string name) =>
            System.Text.RegularExpressions.Regex.Replace(name, "(?<=[a-z])(?=[A-Z])", " ");

        #endregion

        #region Save and delete

        public void Delete()
        {
            IsDeleted = true;
            IsDirty = true;
        }

        public virtual void DeleteChildren()
        {
            foreach (var p in GetType().GetProperties().Where(p => typeof(IVIPBusinessCommonList).IsAssignableFrom(p.PropertyType)))
                if (Values.Value("~" + p.Name) is IVIPBusinessCommonList list)
                    foreach (var child in list.OfType<IVIPBusinessCommon>().ToList()) child.Delete();
        }

        /// <summary>Writes the object to the store (or removes it when deleted), with its loaded child lists.</summary>
        protected void SaveToStore()
        {
            if (!IsDeleted && !IsValid)
                throw new Csla.Validation.ValidationException("Object is not valid and can not be saved");
            var table = VIPStore.Table(TableName);
            var key = GetKeyFieldName();
            lock (VIPStore._lock)
            {
                var existing = IsNew ? null : table.FirstOrDefault(r => VIPStore.AreEqual(r.Value(key), Values.Value(key)));
                if (IsDeleted)
                {
                    if (existing != null) table.Remove(existing);
                }
                else
                {
                    var keyProp = GetType().GetProperty(key);
                    var keyValue = Values.Value(key);
                    if (IsNew && keyProp != null && (keyValue == null || VIPStore.AreEqual(keyValue, 0) && keyProp.PropertyType != typeof(Guid)))
                    {
                        var t = Nullable.GetUnderlyingType(keyProp.PropertyType) ?? keyProp.PropertyType;
                        if (t == typeof(int)) Values[key] = VIPStore.NextKey(TableName, key);
                    }
                    if (IsNew && keyProp != null && (Nullable.GetUnderlyingType(keyProp.PropertyType) ?? keyProp.PropertyType) == typeof(Guid)
                        && (keyValue == null || (Guid)VIPStore.ConvertTo(keyValue, typeof(Guid)) == Guid.Empty))
                        Values[key] = Guid.NewGuid();
                    var row = new VIPRow(Values.Where(kv => !kv.Key.StartsWith("~")).ToDictionary(kv => kv.Key, kv => kv.Value));
                    if (existing != null) table[table.IndexOf(existing)] = row;
                    else table.Add(row);
                }
            }
            foreach (var kv in Values.Where(kv => kv.Key.StartsWith("~")).ToList())
                if (kv.Value is VIPBusinessListCommon children)
                    children.SaveChildren(this);
            IsNew = IsDeleted;
            IsDirty = false;
        }

        public void SaveCurrent(ref IVIPBusinessCommon current)
        {
            SaveToStore();
            current = this;
        }

        #endregion

        #region Children

        /// <summary>A child list, loaded once from the rows whose <paramref name="foreignKey"/> equals this object's key.</summary>
        protected TList Children<TList>(string foreignKey = null, [CallerMemberName] string name = null) where TList : VIPBusinessListCommon, new()
        {
            if (Values.Value("~" + name) is TList list) return list;
            list = new TList { ForeignKey = foreignKey ?? GetKeyFieldName() };
            if (!IsNew) list.LoadWhere(r => VIPStore.AreEqual(r.Value(list.ForeignKey), GetKeyValue()));
            Values["~" + name] = list;
            return list;
        }

        #endregion
    }

    /// <summary>Base of a business object type T: static fetch and create, and Save returning T.</summary>
    public abstract class VIPBusinessBase<T> : VIPBusinessCommon where T : VIPBusinessBase<T>, new()
    {
        public static T New() => new T();

        /// <summary>The stored object whose key equals <paramref name="key"/>, or null.</summary>
        public static T Fetch(object key)
        {
            var t = new T();
            return FetchWhere(r => VIPStore.AreEqual(r.Value(t.GetKeyFieldName()), key)).FirstOrDefault();
        }

        public static List<T> FetchWhere(Func<VIPRow, bool> match)
        {
            var table = new T().TableName;
            return VIPStore.Rows(table, match).Select(r => { var o = new T(); o.Load(r); return o; }).ToList();
        }

        public static Task<T> FetchAsync(object key) => Task.FromResult(Fetch(key));

        public virtual T Save()
        {
            SaveToStore();
            return (T)this;
        }
    }

    /// <summary>Common part of every business-object list.</summary>
    public abstract class VIPBusinessListCommon : IList
    {
        public string ForeignKey { get; set; }
        protected internal abstract IList Items { get; }
        internal abstract void LoadWhere(Func<VIPRow, bool> match);
        internal readonly List<VIPBusinessCommon> DeletedItems = new List<VIPBusinessCommon>();

        internal void SaveChildren(VIPBusinessCommon parent)
        {
            foreach (VIPBusinessCommon item in Items.Cast<VIPBusinessCommon>().Concat(DeletedItems).ToList())
            {
                if (ForeignKey != null && !item.IsDeleted)
                    item.SetRealPropertyValue(ForeignKey, parent.GetKeyValue());
                item.GetType().GetMethod("Save").Invoke(item, null);
            }
            DeletedItems.Clear();
        }

        #region IList over Items
        public object this[int index] { get => Items[index]; set => Items[index] = value; }
        public bool IsReadOnly => false;
        public bool IsFixedSize => false;
        public int Count => Items.Count;
        public object SyncRoot => Items.SyncRoot;
        public bool IsSynchronized => false;
        public int Add(object value) => Items.Add(value);
        public void Clear() => Items.Clear();
        public bool Contains(object value) => Items.Contains(value);
        public int IndexOf(object value) => Items.IndexOf(value);
        public void Insert(int index, object value) => Items.Insert(index, value);
        public void Remove(object value) => Items.Remove(value);
        public void RemoveAt(int index) => Items.RemoveAt(index);
        public void CopyTo(Array array, int index) => Items.CopyTo(array, index);
        public IEnumerator GetEnumerator() => Items.GetEnumerator();
        #endregion
    }

    /// <summary>
    /// Base of a list of business objects: lookups (by key, code, condition or query) over the stored rows,
    /// adding new items, and saving every item.
    /// </summary>
    public abstract class VIPBusinessListBase<TList, TItem> : VIPBusinessListCommon, IList<TItem>, IVIPBusinessCommonList, IVIPBusinessReadOnlyCommonList, IQueryable
        where TList : VIPBusinessListBase<TList, TItem>, new()
        where TItem : VIPBusinessBase<TItem>, new()
    {
        private readonly List<TItem> _items = new List<TItem>();
        protected internal override IList Items => _items;
        public Type ChildObjectType => typeof(TItem);

        internal override void LoadWhere(Func<VIPRow, bool> match) => _items.AddRange(VIPBusinessBase<TItem>.FetchWhere(match));

        #region Fetch

        /// <summary>Every stored row of the item type, or those that <paramref name="match"/> accepts.</summary>
        public static TList FetchAll(Func<VIPRow, bool> match = null)
        {
            var list = new TList();
            list.LoadWhere(match ?? (r => true));
            return list;
        }

        public static TList FetchWhere(string sqlWhere, params object[] args) => FetchAll(r => VIPStore.MatchesWhere(r, sqlWhere, args));

        public static TList GetCustom(CustomQueryConditions conditions) => FetchWhere(conditions?.SQLWhere, conditions?.AdditionalSQLParameters.Cast<object>().ToArray());
        public static Task<TList> GetCustomAsync(CustomQueryConditions conditions) => Task.FromResult(GetCustom(conditions));

        #endregion

        #region Lookups

        public TItem GetByKey(object key) => key == null ? null : _items.FirstOrDefault(i => VIPStore.AreEqual(i.GetKeyValue(), key));
        public object GetByKeyValue(object key) => GetByKey(key);
        public TItem GetByCode(string code, string codePropertyName = "Code") =>
            _items.FirstOrDefault(i => VIPStore.AreEqual(i.GetRealPropertyValue(codePropertyName), code));

        /// <summary>The item with the key when one is given (above zero), else the item with the code.</summary>
        public TItem GetByKeyOrCode(int? key, string code, string codePropertyName = "Code") =>
            key.HasValue && key.Value > 0 ? GetByKey(key.Value) : (code == null ? null : GetByCode(code, codePropertyName));

        public TList FilterCondition(string propertyName, object value, bool ignoreCase = false)
        {
            var list = new TList();
            // A property the items do not have filters nothing out.
            if (typeof(TItem).GetProperty(propertyName) == null && _items.All(i => i.GetRealPropertyValue(propertyName) == null))
            {
                list._items.AddRange(_items);
                return list;
            }
            list._items.AddRange(_items.Where(i => VIPStore.AreEqual(i.GetRealPropertyValue(propertyName), value)));
            return list;
        }

        public IVIPBusinessReadOnlyCommonList FilterCond(string propertyName, object value, bool ignoreCase = false) => FilterCondition(propertyName, value, ignoreCase);

        /// <summary>A new list of the stored objects that the query matches: the query runs against the store.</summary>
        public object GetByQuery(QueryConditions conditions) => FetchWhere(conditions.Where, conditions.Args);

        #endregion

        #region Edit and save

        public virtual TItem AddNew()
        {
            var item = new TItem();
            _items.Add(item);
            return item;
        }

        public IVIPBusinessCommon AddNewBase() => AddNew();

        public bool IsValid => _items.All(i => i.IsValid);
        public void RecheckAllRules() => _items.ForEach(i => i.RecheckAllRules());

        public virtual TList Save()
        {
            foreach (var item in _items.Where(i => i.IsDeleted).ToList())
            {
                DeletedItems.Add(item);
                _items.Remove(item);
            }
            foreach (var item in DeletedItems.Concat(_items.Cast<VIPBusinessCommon>()).ToList())
                ((TItem)item).Save();
            DeletedItems.Clear();
            return (TList)this;
        }

        public object SaveList() => Save();

        #endregion

        #region IQueryable over the items (the framework's lists can be queried, e.g. by System.Linq.Dynamic)
        Type IQueryable.ElementType => typeof(TItem);
        System.Linq.Expressions.Expression IQueryable.Expression => _items.AsQueryable().Expression;
        IQueryProvider IQueryable.Provider => _items.AsQueryable().Provider;
        #endregion

        #region IList<TItem>
        public new TItem this[int index] { get => _items[index]; set => _items[index] = value; }
        public void Add(TItem item) => _items.Add(item);
        public bool Contains(TItem item) => _items.Contains(item);
        public void CopyTo(TItem[] array, int arrayIndex) => _items.CopyTo(array, arrayIndex);
        public int IndexOf(TItem item) => _items.IndexOf(item);
        public void Insert(int index, TItem item) => _items.Insert(index, item);
        public bool Remove(TItem item)
        {
            if (!_items.Remove(item)) return false;
            item.Delete();
            DeletedItems.Add(item);
            return true;
        }
        public new IEnumerator<TItem> GetEnumerator() => _items.GetEnumerator();
        void ICollection<TItem>.Clear() => _items.Clear();
        #endregion
    }

    /// <summary>A query for GetCustom: a plain SQL where clause over the object's columns.</summary>
    public class CustomQueryConditions
    {
        public string SQLWhere { get; set; }
        /// <summary>The store has no data security; the flag is kept for the callers.</summary>
        public bool IgnoreSecurity { get; set; }
        /// <summary>Named parameters (@Name) used in SQLWhere.</summary>
        public List<System.Data.SqlClient.SqlParameter> AdditionalSQLParameters { get; } = new List<System.Data.SqlClient.SqlParameter>();
    }

    /// <summary>A query for GetByQuery: an order and a where clause (SQL or dynamic-LINQ form, with @0 arguments).</summary>
    public class QueryConditions
    {
        public QueryConditions(string orderBy, string where, object[] args = null)
        {
            OrderBy = orderBy;
            Where = where;
            Args = args ?? new object[0];
        }

        public string OrderBy { get; }
        public string Where { get; }
        public object[] Args { get; }
    }
}

namespace Csla.Validation
{
    public class ValidationException : Exception
    {
        public ValidationException(string message) : base(message) { }
    }
}

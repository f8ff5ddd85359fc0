// Stand-in for the outside ORM's repository: a table's query builder, its persistence gateway and an
// in-memory collection of its rows. Filters, orders and left joins collect on the instance and are
// cleared by the query that uses them. Navigations are read through LEFT JOIN LATERAL ... LIMIT 1, so a
// join never multiplies or drops parent rows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Npgsql;
using Wavegram.RxControls.Data.Entity;
using Wavegram.RxEntityFramework.DbDac;

namespace Wavegram.RxEntityFramework
{
    public enum RxEntityChangeType
    {
        Insert,
        Update,
        Delete
    }

    public class SaveResult<T>
    {
        public RxEntityChangeType SaveType { get; set; }
        public T Item { get; set; }
    }

    public class QueryExecutingEventArgs : EventArgs
    {
    }

    public class QueryExecutedEventArgs<T> : EventArgs
    {
        public IEnumerable<T> Items { get; set; }
    }

    public class EntityRepository<T> : Collection<T>, IEnumerable<T> where T : class, new()
    {
        class Filter
        {
            public LambdaExpression Member;
            public FilterTypes Type;
            public object Value;
        }

        class Join
        {
            public PropertyInfo Property;
            public EntityMeta Target;
            public string Alias;
            public string On;
            public string[] Columns;
            public List<Join> Children = new List<Join>();
            public int Hit;
            public List<(PropertyInfo Property, int Ordinal)> Read = new List<(PropertyInfo, int)>();
        }

        readonly List<Filter> filters = new List<Filter>();
        readonly List<(LambdaExpression Key, bool Descending)> orders = new List<(LambdaExpression, bool)>();
        readonly List<(LambdaExpression Navigation, EntityMap[] On, string Alias, string Condition)> leftJoins = new List<(LambdaExpression, EntityMap[], string, string)>();

        public SqlDac Dac { get; set; }

        public event EventHandler<QueryExecutingEventArgs> OnDBQueryExecuting;
        public event EventHandler<QueryExecutedEventArgs<T>> OnDBQueryExceuted;

        public EntityRepository() : base()
        {
        }

        static EntityMeta Meta => EntityMeta.Of(typeof(T));

        /// <summary>Enumerates a snapshot, so items can be removed from the collection inside a foreach over it.</summary>
        public new IEnumerator<T> GetEnumerator()
        {
            return new List<T>(Items).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>Takes the item out of the collection only; nothing is written.</summary>
        public bool Remove2(T item)
        {
            return Remove(item);
        }

        #region pending query
        public EntityRepository<T> SetFilter<TProp>(Expression<Func<T, TProp>> member, FilterTypes filterType, object value)
        {
            filters.Add(new Filter { Member = member, Type = filterType, Value = value });
            return this;
        }

        public EntityRepository<T> SetOrderby<TKey>(Expression<Func<T, TKey>> key)
        {
            orders.Add((key, false));
            return this;
        }

        public EntityRepository<T> SetOrderByDescending<TKey>(Expression<Func<T, TKey>> key)
        {
            orders.Add((key, true));
            return this;
        }

        public EntityRepository<T> SetLeftJoin<TJoin>(Expression<Func<T, TJoin>> navigation, EntityMap[] on, string alias, string condition)
        {
            leftJoins.Add((navigation, on, alias, condition));
            return this;
        }
        #endregion

        #region queries
        public IEnumerable<T> GetOnlyItems()
        {
            return Query(null);
        }

        public Task<IEnumerable<T>> GetOnlyItemsAsync()
        {
            return Task.FromResult<IEnumerable<T>>(Query(null));
        }

        public Task<IEnumerable<T>> SelectAsync()
        {
            return Task.FromResult<IEnumerable<T>>(Query(null));
        }

        public Task<List<T>> SelectListAsync()
        {
            return Task.FromResult(Query(null));
        }

        public Task<T> FirstOrDefaultAsync()
        {
            return Task.FromResult(Query(1).FirstOrDefault());
        }

        /// <summary>A new repository holding exactly the rows of the pending query.</summary>
        public Task<EntityRepository<T>> GetDbSource()
        {
            var source = new EntityRepository<T>() { Dac = Dac };
            foreach (var item in Query(null)) source.Add(item);
            return Task.FromResult(source);
        }

        /// <summary>Loads the rows of the pending query into this repository.</summary>
        public virtual Task<EntityRepository<T>> SetDbSource()
        {
            var items = Query(null);
            Clear();
            foreach (var item in items) Add(item);
            return Task.FromResult(this);
        }

        List<T> Query(int? limit)
        {
            OnDBQueryExecuting?.Invoke(this, new QueryExecutingEventArgs());
            var pendingFilters = filters.ToList();
            var pendingOrders = orders.ToList();
            var pendingJoins = leftJoins.ToList();
            filters.Clear();
            orders.Clear();
            leftJoins.Clear();

            var meta = Meta;
            var roots = new List<Join>();
            int aliasCount = 0;
            foreach (var j in pendingJoins)
            {
                var property = (PropertyInfo)((MemberExpression)Unwrap(j.Navigation.Body)).Member;
                var on = string.Join(" AND ", j.On.Select(m => $"{j.Alias}.{EntityMeta.Quote(m.TargetColumn)} {Operator(m.FilterType)} t0.{EntityMeta.Quote(m.SourceColumn)}"));
                if (!string.IsNullOrWhiteSpace(j.Condition)) on += $" AND ({j.Condition})";
                roots.RemoveAll(r => r.Property.Name == property.Name);
                roots.Add(new Join { Property = property, Target = EntityMeta.Of(property.PropertyType), Alias = j.Alias, On = on });
            }
            AddAutoJoins(meta, null, roots, ref aliasCount, 1);

            var parameters = new List<NpgsqlParameter>();
            var where = new List<string>();
            foreach (var f in pendingFilters)
            {
                var (alias, property) = Resolve(f.Member, roots, ref aliasCount);
                where.Add(Condition($"{alias}.{EntityMeta.Column(property)}", property.PropertyType, f.Type, f.Value, parameters));
            }
            var orderBy = new List<string>();
            foreach (var o in pendingOrders)
            {
                var (alias, property) = Resolve(o.Key, roots, ref aliasCount);
                orderBy.Add($"{alias}.{EntityMeta.Column(property)}" + (o.Descending ? " DESC" : ""));
            }
            if (orderBy.Count == 0)
                orderBy.AddRange((meta.Keys.Count > 0 ? meta.Keys : meta.Columns.Take(1)).Select(k => "t0." + EntityMeta.Column(k)));

            var select = new List<string>();
            foreach (var c in meta.Columns) select.Add("t0." + EntityMeta.Column(c));
            var from = new StringBuilder($"{meta.Table} t0");
            foreach (var j in Flatten(roots))
            {
                j.Hit = select.Count;
                select.Add($"{j.Alias}.__hit");
                foreach (var c in j.Target.Columns)
                {
                    if (j.Columns != null && j.Columns.Length > 0 && !j.Columns.Any(n => string.Equals(n, c.Name, StringComparison.OrdinalIgnoreCase)))
                        continue;
                    j.Read.Add((c, select.Count));
                    select.Add($"{j.Alias}.{EntityMeta.Column(c)}");
                }
                var inner = j.Target.Keys.Count > 0 ? " ORDER BY " + string.Join(", ", j.Target.Keys.Select(k => $"{j.Alias}.{EntityMeta.Column(k)}")) : "";
                from.Append($" LEFT JOIN LATERAL (SELECT 1 AS __hit, {j.Alias}.* FROM {j.Target.Table} {j.Alias} WHERE {j.On}{inner} LIMIT 1) {j.Alias} ON true");
            }
            var sql = $"SELECT {string.Join(", ", select)} FROM {from}"
                + (where.Count > 0 ? " WHERE " + string.Join(" AND ", where) : "")
                + " ORDER BY " + string.Join(", ", orderBy)
                + (limit.HasValue ? " LIMIT " + limit.Value : "");

            var items = new List<T>();
            using (var cmd = Dac.NewCommand(sql))
            {
                cmd.Parameters.AddRange(parameters.ToArray());
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var item = new T();
                        var loaded = new Dictionary<string, object>();
                        for (int i = 0; i < meta.Columns.Count; i++)
                            Load(item, meta.Columns[i], reader.GetValue(i), loaded);
                        Track(item, loaded);
                        foreach (var j in roots) Fill(item, j, reader);
                        items.Add(item);
                    }
                }
            }
            foreach (var (property, attr) in meta.Joins)
                if ((attr.Mode == EntityJoinMode.Auto || attr.IsAlwaysJoin) && attr.Mapping?.Length > 0 && property.PropertyType.IsGenericType)
                    FillCollection(items, property, attr.Mapping.Select(m => m.Split('=').Select(x => x.Trim()).ToArray()).ToArray());
            OnDBQueryExceuted?.Invoke(this, new QueryExecutedEventArgs<T> { Items = items });
            return items;
        }

        /// <summary>A collection navigation (List/IEnumerable of an entity): each row gets the target rows whose columns equal its own.</summary>
        void FillCollection(List<T> items, PropertyInfo property, string[][] mapping)
        {
            var element = property.PropertyType.GetGenericArguments()[0];
            if (EntityMeta.Of(element).Table == null) return;
            var repository = Activator.CreateInstance(typeof(EntityRepository<>).MakeGenericType(element));
            var queryBy = repository.GetType().GetMethod(nameof(QueryBy), BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (var item in items)
            {
                var values = mapping.Select(m => Meta.Find(m[0]).GetValue(item)).ToArray();
                var children = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element), queryBy.Invoke(repository, new object[] { Dac, mapping.Select(m => m[1]).ToArray(), values }));
                EntityMeta.SetValue(item, property, children);
            }
        }

        IEnumerable<T> QueryBy(SqlDac dac, string[] columns, object[] values)
        {
            Dac = dac;
            var x = Expression.Parameter(typeof(T), "x");
            for (int i = 0; i < columns.Length; i++)
                filters.Add(new Filter { Member = Expression.Lambda(Expression.Property(x, Meta.Find(columns[i])), x), Type = FilterTypes.Equle, Value = values[i] });
            return Query(null);
        }

        static void AddAutoJoins(EntityMeta meta, Join parent, List<Join> joins, ref int aliasCount, int depth)
        {
            if (depth > 3) return;
            foreach (var (property, attr) in meta.Joins)
            {
                if (attr.Mode != EntityJoinMode.Auto && !attr.IsAlwaysJoin) continue;
                if (joins.Any(j => j.Property.Name == property.Name)) continue;
                var join = NewJoin(property, attr, parent, ref aliasCount);
                if (join == null) continue;
                joins.Add(join);
                AddAutoJoins(join.Target, join, join.Children, ref aliasCount, depth + 1);
            }
        }

        static Join NewJoin(PropertyInfo property, EntityJoinAttribute attr, Join parent, ref int aliasCount)
        {
            var target = EntityMeta.Of(property.PropertyType);
            if (target.Table == null || property.PropertyType.IsAbstract || attr.Mapping == null || attr.Mapping.Length == 0)
                return null;
            var alias = "j" + (++aliasCount);
            var parentAlias = parent?.Alias ?? "t0";
            var on = string.Join(" AND ", attr.Mapping.Select(m =>
            {
                var sides = m.Split('=');
                return $"{alias}.{EntityMeta.Quote(sides[1].Trim())} = {parentAlias}.{EntityMeta.Quote(sides[0].Trim())}";
            }));
            if (!string.IsNullOrWhiteSpace(attr.TargetFilter))
                on += " AND (" + attr.TargetFilter.Replace("[AUTO]", alias).Replace("[PARENT]", parentAlias) + ")";
            return new Join { Property = property, Target = target, Alias = alias, On = on, Columns = attr.Columns };
        }

        static IEnumerable<Join> Flatten(List<Join> joins)
        {
            foreach (var j in joins)
            {
                yield return j;
                foreach (var c in Flatten(j.Children)) yield return c;
            }
        }

        /// <summary>The alias and column of a member path such as x => x.Item.ItemAttr04, joining the navigations it passes.</summary>
        static (string Alias, PropertyInfo Property) Resolve(LambdaExpression member, List<Join> roots, ref int aliasCount)
        {
            var path = new List<PropertyInfo>();
            for (var e = Unwrap(member.Body); e is MemberExpression m; e = Unwrap(m.Expression))
                path.Insert(0, (PropertyInfo)m.Member);
            var meta = Meta;
            string alias = "t0";
            Join parent = null;
            var level = roots;
            for (int i = 0; i < path.Count - 1; i++)
            {
                var join = level.FirstOrDefault(j => j.Property.Name == path[i].Name);
                if (join == null)
                {
                    var attr = meta.Joins.First(x => x.Property.Name == path[i].Name).Join;
                    join = NewJoin(path[i], attr, parent, ref aliasCount);
                    level.Add(join);
                }
                parent = join;
                alias = join.Alias;
                meta = join.Target;
                level = join.Children;
            }
            return (alias, meta.Find(path[path.Count - 1].Name) ?? path[path.Count - 1]);
        }

        static Expression Unwrap(Expression e)
        {
            while (e is UnaryExpression u && (u.NodeType == ExpressionType.Convert || u.NodeType == ExpressionType.ConvertChecked))
                e = u.Operand;
            return e;
        }

        static string Operator(FilterTypes type)
        {
            switch (type)
            {
                case FilterTypes.nEqule: return "<>";
                case FilterTypes.Over: return ">";
                case FilterTypes.ndOver: return ">=";
                case FilterTypes.Like: return "LIKE";
                default: return "=";
            }
        }

        static string Condition(string column, Type propertyType, FilterTypes type, object value, List<NpgsqlParameter> parameters)
        {
            var t = Nullable.GetUnderlyingType(propertyType) ?? propertyType;
            string Param(object v)
            {
                var name = "f" + parameters.Count;
                parameters.Add(new NpgsqlParameter(name, v));
                return "@" + name;
            }
            if (type == FilterTypes.In)
            {
                var values = ((IEnumerable)value).Cast<object>().Select(v => SqlDac.ToDb(EntityMeta.FromDb(v, t))).ToList();
                if (values.Count == 0) return "FALSE";
                var array = Array.CreateInstance(values[0].GetType(), values.Count);
                for (int i = 0; i < values.Count; i++) array.SetValue(values[i], i);
                return $"{column} = ANY({Param(array)})";
            }
            if (value == null || value is DBNull)
                return column + (type == FilterTypes.nEqule ? " IS NOT NULL" : " IS NULL");
            if (t == typeof(string) && value is bool b)
            {
                var test = $"lower({column}) IN ({(b ? "'true', '1'" : "'false', '0'")})";
                return type == FilterTypes.nEqule ? $"NOT ({test})" : test;
            }
            var converted = EntityMeta.FromDb(value, t);
            if (type == FilterTypes.Like && converted is string s && !s.Contains('%'))
                converted = "%" + s + "%";
            return $"{column} {Operator(type)} {Param(SqlDac.ToDb(converted))}";
        }

        static void Load(object item, PropertyInfo property, object raw, Dictionary<string, object> loaded)
        {
            var value = EntityMeta.FromDb(raw, property.PropertyType);
            EntityMeta.SetValue(item, property, value);
            loaded[property.Name] = value;
        }

        static void Track(object item, Dictionary<string, object> loaded)
        {
            if (item is BaseEntity entity)
            {
                entity.__Loaded = loaded;
                entity.__IsNew = false;
            }
        }

        static void Fill(object parent, Join join, NpgsqlDataReader reader)
        {
            if (reader.IsDBNull(join.Hit)) return;
            var item = Activator.CreateInstance(join.Property.PropertyType);
            var loaded = new Dictionary<string, object>();
            foreach (var (property, ordinal) in join.Read)
                Load(item, property, reader.GetValue(ordinal), loaded);
            Track(item, loaded);
            foreach (var child in join.Children) Fill(item, child, reader);
            EntityMeta.SetValue(parent, join.Property, item);
        }
        #endregion

        #region persistence
        public T NewItem()
        {
            var item = new T();
            if (item is BaseEntity entity) entity.__IsNew = true;
            return item;
        }

        /// <summary>INSERT of this entity alone; returns the stored row, carrying item's unmapped values, and writes its identity and defaults into item.</summary>
        public Task<T> OnlyEntityInsert(T item, SqlDac dac = null)
        {
            var meta = Meta;
            var columns = new List<string>();
            var values = new List<string>();
            var parameters = new List<NpgsqlParameter>();
            var defaulted = new List<PropertyInfo>();
            foreach (var c in meta.Columns)
            {
                if (meta.IsIdentity(c)) continue;
                columns.Add(EntityMeta.Column(c));
                var value = c.GetValue(item);
                var dbValue = c.GetCustomAttribute<DbValueAttribute>(true);
                if (dbValue != null && dbValue.IsNew && Applies(dbValue, value))
                {
                    defaulted.Add(c);
                    values.Add(DefaultSql(dbValue, c, parameters));
                    continue;
                }
                values.Add(AddParameter(parameters, value));
            }
            var sql = $"INSERT INTO {meta.Table} ({string.Join(", ", columns)}) "
                + (columns.Count == 0 ? "DEFAULT VALUES" : $"VALUES ({string.Join(", ", values)})") + " RETURNING *";
            var stored = ReadOne(dac ?? Dac, sql, parameters);
            foreach (var c in meta.Columns.Where(c => meta.IsIdentity(c)).Concat(defaulted))
                EntityMeta.SetValue(item, c, c.GetValue(stored));
            foreach (var p in meta.Unmapped)
                EntityMeta.SetValue(stored, p, p.GetValue(item));
            if (item is BaseEntity entity)
            {
                entity.__IsNew = false;
                entity.__IsUpdateSet = null;
                entity.__Loaded = new Dictionary<string, object>(((BaseEntity)(object)stored).__Loaded);
            }
            return Task.FromResult(stored);
        }

        /// <summary>UPDATE by key of the columns that changed since the row was read, plus __UpdateFields; unloaded columns are never written.</summary>
        public Task<T> OnlyEntityUpdate(T item, SqlDac dac = null)
        {
            var meta = Meta;
            var entity = item as BaseEntity;
            var loaded = entity?.__Loaded;
            var forced = entity?.__UpdateFields ?? new HashSet<string>();
            var sets = new List<string>();
            var parameters = new List<NpgsqlParameter>();
            var written = new List<PropertyInfo>();
            foreach (var c in meta.Columns)
            {
                if (meta.Keys.Contains(c) || meta.IsIdentity(c)) continue;
                var value = c.GetValue(item);
                var dbValue = c.GetCustomAttribute<DbValueAttribute>(true);
                if (dbValue != null && dbValue.IsUpdate && Applies(dbValue, value))
                {
                    sets.Add($"{EntityMeta.Column(c)} = {DefaultSql(dbValue, c, parameters)}");
                    continue;
                }
                bool write = forced.Contains(c.Name)
                    || (loaded != null ? loaded.TryGetValue(c.Name, out var old) && !Equals(old, value) : forced.Count == 0);
                if (!write) continue;
                sets.Add($"{EntityMeta.Column(c)} = {AddParameter(parameters, value)}");
                written.Add(c);
            }
            if (sets.Count > 0)
            {
                using (var cmd = (dac ?? Dac).NewCommand($"UPDATE {meta.Table} SET {string.Join(", ", sets)} WHERE {KeyCondition(item, parameters)}"))
                {
                    cmd.Parameters.AddRange(parameters.ToArray());
                    cmd.ExecuteNonQuery();
                }
                if (entity != null)
                {
                    var snapshot = loaded != null ? new Dictionary<string, object>(loaded) : new Dictionary<string, object>();
                    foreach (var c in written) snapshot[c.Name] = c.GetValue(item);
                    entity.__Loaded = snapshot;
                }
            }
            return Task.FromResult(item);
        }

        /// <summary>__IsNew inserts; else __IsUpdate updates; else __IsRemove removes (IsRemove = 1, IsUse = 0 where the table has them); else updates.</summary>
        public Task<T> OnlyEntityInsertOrUpdate(T item, SqlDac dac = null)
        {
            var entity = item as BaseEntity;
            if (entity == null || entity.__IsNew) return OnlyEntityInsert(item, dac);
            if (!entity.__IsUpdate && entity.__IsRemove)
            {
                Remove(item, dac);
                return Task.FromResult(item);
            }
            return OnlyEntityUpdate(item, dac);
        }

        public Task OnlyEntityDelete(T item, SqlDac dac = null)
        {
            var parameters = new List<NpgsqlParameter>();
            using (var cmd = (dac ?? Dac).NewCommand($"DELETE FROM {Meta.Table} WHERE {KeyCondition(item, parameters)}"))
            {
                cmd.Parameters.AddRange(parameters.ToArray());
                cmd.ExecuteNonQuery();
            }
            return Task.CompletedTask;
        }

        void Remove(T item, SqlDac dac)
        {
            var isRemove = Meta.Find("IsRemove");
            if (isRemove == null)
            {
                OnlyEntityDelete(item, dac);
                return;
            }
            var entity = (BaseEntity)(object)item;
            EntityMeta.SetValue(item, isRemove, EntityMeta.FromDb(true, isRemove.PropertyType));
            entity.__UpdateFields.Add(isRemove.Name);
            var isUse = Meta.Find("IsUse");
            if (isUse != null)
            {
                EntityMeta.SetValue(item, isUse, EntityMeta.FromDb(false, isUse.PropertyType));
                entity.__UpdateFields.Add(isUse.Name);
            }
            OnlyEntityUpdate(item, dac);
        }

        /// <summary>Writes the collection's new, changed and removed items; one entry for each row written.</summary>
        public List<SaveResult<T>> Save()
        {
            var results = new List<SaveResult<T>>();
            foreach (var item in this.ToList())
            {
                var entity = item as BaseEntity;
                if (entity == null || entity.__IsNew)
                {
                    results.Add(new SaveResult<T> { SaveType = RxEntityChangeType.Insert, Item = OnlyEntityInsert(item).Result });
                }
                else if (!entity.__IsUpdate && entity.__IsRemove)
                {
                    Remove(item, null);
                    results.Add(new SaveResult<T> { SaveType = RxEntityChangeType.Delete, Item = item });
                }
                else if (entity.__IsUpdate || entity.__UpdateFields.Count > 0 || entity.Differing().Any())
                {
                    results.Add(new SaveResult<T> { SaveType = RxEntityChangeType.Update, Item = OnlyEntityUpdate(item).Result });
                }
            }
            return results;
        }

        static bool Applies(DbValueAttribute dbValue, object value)
        {
            return dbValue.ApplyOption != DbValueAttribute.ApplyOptions.NullOrEmpty
                || value == null || (value is string s && s.Length == 0) || (value is DateTime d && d == default);
        }

        static string DefaultSql(DbValueAttribute dbValue, PropertyInfo property, List<NpgsqlParameter> parameters)
        {
            if (dbValue.Value is string s && s.StartsWith("sql:", StringComparison.OrdinalIgnoreCase))
                return TSql.Translate(s.Substring(4));
            return AddParameter(parameters, EntityMeta.FromDb(dbValue.Value, property.PropertyType));
        }

        static string AddParameter(List<NpgsqlParameter> parameters, object value)
        {
            var name = "v" + parameters.Count;
            parameters.Add(new NpgsqlParameter(name, SqlDac.ToDb(value)));
            return "@" + name;
        }

        static string KeyCondition(T item, List<NpgsqlParameter> parameters)
        {
            var meta = Meta;
            if (meta.Keys.Count == 0) throw new InvalidOperationException($"{typeof(T).Name} has no [Key].");
            return string.Join(" AND ", meta.Keys.Select(k => $"{EntityMeta.Column(k)} = {AddParameter(parameters, k.GetValue(item))}"));
        }

        static T ReadOne(SqlDac dac, string sql, List<NpgsqlParameter> parameters)
        {
            var meta = Meta;
            using (var cmd = dac.NewCommand(sql))
            {
                cmd.Parameters.AddRange(parameters.ToArray());
                using (var reader = cmd.ExecuteReader())
                {
                    reader.Read();
                    var item = new T();
                    var loaded = new Dictionary<string, object>();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        var property = meta.Find(reader.GetName(i));
                        if (property != null) Load(item, property, reader.GetValue(i), loaded);
                    }
                    Track(item, loaded);
                    return item;
                }
            }
        }
        #endregion
    }
}

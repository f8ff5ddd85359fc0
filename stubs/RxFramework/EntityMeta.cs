// Stand-in for the outside ORM: how a model class maps to its table ([Table], [Key], [DatabaseGenerated],
// [NotMapped], [EntityJoin]) and how values pass between the models and PostgreSQL.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Wavegram.RxControls.Data.Entity;

namespace Wavegram.RxEntityFramework
{
    internal class EntityMeta
    {
        static readonly ConcurrentDictionary<Type, EntityMeta> cache = new ConcurrentDictionary<Type, EntityMeta>();

        public Type Type;
        /// <summary>Quoted "schema"."table", or null for a class without [Table].</summary>
        public string Table;
        public List<PropertyInfo> Columns = new List<PropertyInfo>();
        public List<PropertyInfo> Keys = new List<PropertyInfo>();
        public List<(PropertyInfo Property, EntityJoinAttribute Join)> Joins = new List<(PropertyInfo, EntityJoinAttribute)>();
        /// <summary>Properties that are neither a column nor a join ([NotMapped] or not a scalar).</summary>
        public List<PropertyInfo> Unmapped = new List<PropertyInfo>();

        public static EntityMeta Of(Type type)
        {
            return cache.GetOrAdd(type, t => new EntityMeta(t));
        }

        EntityMeta(Type type)
        {
            Type = type;
            for (var t = type; t != null && Table == null; t = t.BaseType)
            {
                var table = t.GetCustomAttribute<TableAttribute>(false);
                if (table != null)
                    Table = (table.Schema == null ? "" : Quote(table.Schema) + ".") + Quote(table.Name);
            }
            var properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.GetIndexParameters().Length == 0 && p.DeclaringType != typeof(BaseEntity) && p.DeclaringType != typeof(object))
                .GroupBy(p => p.Name)
                .Select(g => g.OrderByDescending(p => Depth(p.DeclaringType)).First());
            foreach (var p in properties)
            {
                var join = p.GetCustomAttribute<EntityJoinAttribute>(true);
                if (join != null)
                {
                    Joins.Add((p, join));
                    continue;
                }
                if (p.GetCustomAttribute<NotMappedAttribute>(true) != null || !IsScalar(p.PropertyType))
                {
                    Unmapped.Add(p);
                    continue;
                }
                Columns.Add(p);
                if (p.GetCustomAttribute<KeyAttribute>(true) != null) Keys.Add(p);
            }
        }

        static int Depth(Type t)
        {
            int depth = 0;
            for (; t != null; t = t.BaseType) depth++;
            return depth;
        }

        static bool IsScalar(Type type)
        {
            var t = Nullable.GetUnderlyingType(type) ?? type;
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime)
                || t == typeof(DateTimeOffset) || t == typeof(TimeSpan) || t == typeof(Guid) || t == typeof(byte[]);
        }

        public static string Quote(string name)
        {
            return "\"" + name.ToLowerInvariant() + "\"";
        }

        public static string Column(PropertyInfo p)
        {
            return Quote(p.Name);
        }

        public PropertyInfo Find(string name)
        {
            return Columns.FirstOrDefault(c => string.Equals(c.Name, name.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        public bool IsIdentity(PropertyInfo p)
        {
            var generated = p.GetCustomAttribute<DatabaseGeneratedAttribute>(true);
            return generated != null && generated.DatabaseGeneratedOption != DatabaseGeneratedOption.None;
        }

        /// <summary>Converts a value read from the database (or given by a caller) to the property's type.</summary>
        public static object FromDb(object value, Type target)
        {
            var t = Nullable.GetUnderlyingType(target) ?? target;
            if (value == null || value is DBNull)
                return target.IsValueType && Nullable.GetUnderlyingType(target) == null ? Activator.CreateInstance(target) : null;
            if (t.IsInstanceOfType(value)) return value;
            if (t == typeof(string)) return Convert.ToString(value, CultureInfo.InvariantCulture);
            if (t.IsEnum) return Enum.ToObject(t, Convert.ToInt64(value));
            if (t == typeof(bool) && value is string s) return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
            if (t == typeof(Guid)) return Guid.Parse(value.ToString());
            return Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
        }

        /// <summary>Sets a property through its setter, or through its backing field when it has none.</summary>
        public static void SetValue(object target, PropertyInfo p, object value)
        {
            var declared = p.DeclaringType.GetProperty(p.Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly) ?? p;
            var setter = declared.GetSetMethod(true);
            if (setter != null)
            {
                setter.Invoke(target, new[] { value });
                return;
            }
            const BindingFlags fields = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            var field = p.DeclaringType.GetField($"<{p.Name}>k__BackingField", fields)
                ?? p.DeclaringType.GetFields(fields).FirstOrDefault(f => f.FieldType == p.PropertyType
                       && (string.Equals(f.Name, p.Name, StringComparison.OrdinalIgnoreCase) || string.Equals(f.Name, "_" + p.Name, StringComparison.OrdinalIgnoreCase)));
            field?.SetValue(target, value);
        }
    }
}

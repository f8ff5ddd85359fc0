// Stand-in for the outside ORM (entity base, mapping attributes, filter operators, deep copy).
// Written from how the project's code calls it; it holds only the members that code uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Wavegram.RxControls.Data.Entity
{
    /// <summary>Base of every model: change flags, the fields to force into an UPDATE, and change notification.</summary>
    public class BaseEntity : INotifyPropertyChanged
    {
        public bool __IsNew { get; set; }
        /// <summary>What the code set last; while nothing has set it, an armed entity reports whether a column differs from what was read.</summary>
        public bool __IsUpdate
        {
            get => __IsUpdateSet ?? Changed().Any();
            set => __IsUpdateSet = value;
        }
        internal bool? __IsUpdateSet;
        public bool __IsRemove { get; set; }
        /// <summary>Fields to force into an UPDATE; an armed entity adds the columns that differ from what was read.</summary>
        public HashSet<string> __UpdateFields
        {
            get { updateFields.UnionWith(Changed()); return updateFields; }
            set => updateFields = value;
        }
        HashSet<string> updateFields = new HashSet<string>();
        public List<string> __EntityStates { get; set; } = new List<string>();

        /// <summary>Column values as last read from or written to the database; null for an object the caller built.</summary>
        internal Dictionary<string, object> __Loaded;
        internal bool __Tracking;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Arms change tracking: later changes set __IsUpdate and are recorded in __UpdateFields.</summary>
        public void ModelRaiseEvent()
        {
            __Tracking = true;
        }

        /// <summary>The loaded columns whose value differs from what was read.</summary>
        internal IEnumerable<string> Differing() => __Loaded == null ? Enumerable.Empty<string>()
            : Wavegram.RxEntityFramework.EntityMeta.Of(GetType()).Columns.Where(c => __Loaded.TryGetValue(c.Name, out var old) && !Equals(old, c.GetValue(this))).Select(c => c.Name);

        IEnumerable<string> Changed() => __Tracking ? Differing() : Enumerable.Empty<string>();

        /// <summary>Called by setters that notify.</summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            if (__Tracking)
            {
                __UpdateFields.Add(propertyName);
                __IsUpdate = true;
            }
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>Starts an edit of the item; the stand-in keeps no edit buffer.</summary>
        public void BeginTran()
        {
        }
    }

    public enum FilterTypes
    {
        Equle,
        nEqule,
        Over,
        ndOver,
        In,
        Like
    }

    public enum EntityJoinMode
    {
        Manual,
        Auto
    }

    /// <summary>A navigation to another entity: Mapping entries are "column of this entity = column of the target".</summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public class EntityJoinAttribute : Attribute
    {
        public string[] Mapping { get; set; }
        public EntityJoinMode Mode { get; set; } = EntityJoinMode.Manual;
        public bool IsAlwaysJoin { get; set; }
        public string TargetFilter { get; set; }
        public string[] Columns { get; set; }
    }

    /// <summary>A value written on insert (IsNew) or update (IsUpdate); "sql:" marks an SQL expression.</summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public class DbValueAttribute : Attribute
    {
        public enum ApplyOptions
        {
            Always,
            NullOrEmpty
        }

        public ApplyOptions ApplyOption { get; set; }
        public bool IsNew { get; set; }
        public bool IsUpdate { get; set; }
        public object Value { get; set; }
    }

    /// <summary>One ON condition of SetLeftJoin.</summary>
    public class EntityMap
    {
        public string SourceColumn { get; set; }
        public string TargetColumn { get; set; }
        public FilterTypes FilterType { get; set; }
    }

    public static class EntityExtensions
    {
        /// <summary>An independent deep copy that keeps the runtime types and shared references; event subscribers are not copied.</summary>
        public static T Copy<T>(this T source)
        {
            return (T)DeepCopy(source, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
        }

        static object DeepCopy(object source, Dictionary<object, object> done)
        {
            if (source == null) return null;
            var type = source.GetType();
            if (type.IsPrimitive || type.IsEnum || source is string || source is decimal || source is DateTime
                || source is DateTimeOffset || source is TimeSpan || source is Guid || source is Type || source is Delegate)
                return source;
            if (done.TryGetValue(source, out var copied)) return copied;
            if (source is Array array)
            {
                var arrayCopy = (Array)array.Clone();
                done[source] = arrayCopy;
                if (!type.GetElementType().IsPrimitive)
                    for (int i = 0; i < array.Length; i++)
                        arrayCopy.SetValue(DeepCopy(array.GetValue(i), done), i);
                return arrayCopy;
            }
            if (source is HashSet<string> names) return done[source] = new HashSet<string>(names);
            if (source is Dictionary<string, object> values) return done[source] = new Dictionary<string, object>(values);
            if (source is IList list && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var listCopy = (IList)Activator.CreateInstance(type);
                done[source] = listCopy;
                foreach (var item in list) listCopy.Add(DeepCopy(item, done));
                return listCopy;
            }
            var copy = RuntimeHelpers.GetUninitializedObject(type);
            done[source] = copy;
            for (var t = type; t != null; t = t.BaseType)
            {
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var value = field.GetValue(source);
                    field.SetValue(copy, value is Delegate ? null : DeepCopy(value, done));
                }
            }
            return copy;
        }
    }
}

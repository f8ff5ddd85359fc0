/*
 * Helpers that insert the fixed company "1000" and division "10" rows the tests build on: group
 * codes, item masters, and stock lots. Code and Item insert an entity directly, blocking on the
 * insert task. Lot goes through the stock engine so that the lot row and its movement are written
 * the way production writes them. Set and Set<T> use reflection to push values into model
 * properties, including ones without a public setter.
 */
using System;
using System.Linq;
using System.Reflection;
using PelneZa.Core.DB;
using PelneZa.Core.Model.BS;
using PelneZa.Core.Model.MM;
using PelneZa.Core.Model.ST;

namespace PelneZa.Core.Tests
{
    /// <summary>Rows a user keeps in an installation: a company and division, items, lots.</summary>
    public static class TestData
    {
        public const string Com = "1000";
        public const string Div = "10";

        /// <summary>
        /// Inserts a group code row with CodeName defaulting to the value, and returns the stored
        /// entity. The optional set callback runs after the defaults and before the insert, so it
        /// can override any field, including ComCode and DivCode.
        /// </summary>
        public static GroupCodeItem Code(DbContext context, string groupCode, string value, string name = null, Action<GroupCodeItem> set = null)
        {
            var item = new GroupCodeItem { GroupCode = groupCode, CodeValue = value, CodeName = name ?? value, ComCode = Com, DivCode = Div };
            set?.Invoke(item);
            return context.Bs.GroupCodeItem.OnlyEntityInsert(item).Result;
        }

        /// <summary>
        /// Inserts an in-use, not-removed item master with the given code as both code and name and
        /// unit "EA". The set callback can override these before the insert.
        /// </summary>
        public static ItemMaster Item(DbContext context, string code, Action<ItemMaster> set = null)
        {
            var item = new ItemMaster { ComCode = Com, DivCode = Div, ItemCode = code, ItemName = code, ItemUnit = "EA", IsUse = true, IsRemove = false };
            set?.Invoke(item);
            return context.Mm.ItemMaster.OnlyEntityInsert(item).Result;
        }

        /// <summary>A lot received into a warehouse through the stock engine (movement 110).</summary>
        public static ItemStockMaster Lot(DbContext context, ItemMaster item, string whCode, decimal qty, string lotNo = null)
        {
            var lot = context.St.ItemStockMaster.NewItem();
            lot.ComCode = Com;
            lot.DivCode = Div;
            lot.ItemID = item.ItemID;
            lot.ItemCode = item.ItemCode;
            // Uses the first 8 hex digits of a new GUID when no lot number is given, so repeated
            // calls for one item get distinct lot numbers.
            lot.LotNo = lotNo ?? "LOT-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            lot.WhCode = whCode;
            lot.IsGoodStock = true;
            lot.UpdateUser = "TEST";
            lot.UpdateDate = DateTime.Now;
            // The quantity is not set on the lot. It reaches the lot only through
            // StockInOutUpdate, which returns the stored lot.
            return context.St.DataManager.StockInOutUpdate(lot, "110", qty, Guid.NewGuid().ToString()).Result;
        }

        /// <summary>Fills a model's properties, through their backing fields where they are get-only, as the ORM fills them from a row.</summary>
        public static void Set(object item, string name, object value)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            var property = item.GetType().GetProperty(name, all);
            // An unknown property name is ignored rather than thrown on.
            if (property == null) return;
            // For a Nullable<T> property, conversion targets T. A null value skips conversion and
            // is assigned as is.
            var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            // Converts only when the value is not already the right type, so an int 5 becomes a
            // decimal 5m for a decimal property.
            if (value != null && !type.IsInstanceOfType(value)) value = Convert.ChangeType(value, type);
            // Looks the property up again on its declaring type so that a private setter declared
            // there is still found when the item is a derived type.
            var setter = property.DeclaringType.GetProperty(name, all | BindingFlags.DeclaredOnly).GetSetMethod(true);
            if (setter != null) { setter.Invoke(item, new[] { value }); return; }
            for (var t = property.DeclaringType; t != null; t = t.BaseType)
            {
                // A get-only property has no setter. The loop first tries the auto-property
                // backing field name, then any field whose name, with leading underscores trimmed,
                // matches case-insensitively, so "_itemId" serves "ItemID". The search walks from
                // the declaring type up through its base types.
                var field = t.GetField($"<{name}>k__BackingField", all) ?? t.GetFields(all).FirstOrDefault(f => string.Equals(f.Name.TrimStart('_'), name, StringComparison.OrdinalIgnoreCase));
                if (field != null) { field.SetValue(item, value); return; }
            }
        }

        /// <summary>
        /// Applies each name/value pair in order through Set and returns the same target, so it can
        /// be used inline in an expression.
        /// </summary>
        public static T Set<T>(T target, params (string Name, object Value)[] values)
        {
            foreach (var (name, value) in values) Set(target, name, value);
            return target;
        }
    }
}

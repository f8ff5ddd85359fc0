/*
 * Pairs a name with an object value and a TypeCode; nothing here checks that the two agree.
 */
using System;

namespace PelneZa.Data.DB.Common
{
    public class CodeItem
    {
        public string CodeName { get; set; }

        public object CodeValue { get; set; }

        public TypeCode CodeValueType { get; set; }
    }
}

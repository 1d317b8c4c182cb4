using System;
using System.Linq;
using System.Reflection;
using Castle.ActiveRecord;
using NHibernate.Criterion;
using Xunit;

namespace IxteNix.Tests
{
    /// <summary>Runs a class's delete job on one of two stored rows and checks that only that row went.</summary>
    internal static class DelCases
    {
        private static int counter = 9000;

        public static void Check(Type type, string method, string byProperty, bool ignoresText)
        {
            object first = Store(type, byProperty), second = Store(type, byProperty);
            PropertyInfo by = type.GetProperty(byProperty);
            MethodInfo del = type.GetMethod(method, BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
            object Arg(object v) => del.GetParameters()[0].ParameterType == typeof(string) ? v.ToString() : v;
            if (ignoresText)
            {
                del.Invoke(null, new[] { Arg("abc") });
                Assert.NotNull(Find(type, byProperty, by.GetValue(first)));
            }
            del.Invoke(null, new[] { Arg(by.GetValue(first)) });
            Assert.Null(Find(type, byProperty, by.GetValue(first)));
            Assert.NotNull(Find(type, byProperty, by.GetValue(second)));
        }

        /// <summary>Stores a row with unique key and by-values and loads it back, so generated columns are filled.</summary>
        private static object Store(Type type, string byProperty)
        {
            var entity = (ActiveRecordBase)Activator.CreateInstance(type);
            PropertyInfo key = type.GetProperties().Single(p => p.GetCustomAttribute<PrimaryKeyAttribute>(true) != null);
            foreach (PropertyInfo p in new[] { key, type.GetProperty(byProperty) })
                if (p.PropertyType == typeof(string)) p.SetValue(entity, (++counter).ToString());
            foreach (PropertyInfo p in type.GetProperties().Where(p => p.PropertyType == typeof(DateTime)))
                p.SetValue(entity, DateTime.Today);
            entity.Create();
            return Find(type, key.Name, key.GetValue(entity));
        }

        /// <summary>The row of that type whose property has the value, or null; tree classes inherit FindAll from DicSysBase, which queries every tree table.</summary>
        internal static object Find(Type type, string property, object value)
        {
            var rows = (Array)type.GetMethod("FindAll", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy)
                .Invoke(null, new object[] { new ICriterion[] { Expression.Eq(property, value) } });
            return rows.Cast<object>().FirstOrDefault(o => o.GetType() == type);
        }
    }
}

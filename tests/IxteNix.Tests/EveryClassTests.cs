using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Castle.ActiveRecord;
using NHibernate.Criterion;
using Xunit;

namespace IxteNix.Tests
{
    /// <summary>Part F: every [ActiveRecord] class stores, loads and updates through the schema.</summary>
    public class EveryClassTests : IClassFixture<DatabaseFixture>
    {
        public static IEnumerable<object[]> Classes() =>
            typeof(SUser).Assembly.GetTypes()
                .Where(t => t.GetCustomAttribute<ActiveRecordAttribute>(false) != null)
                .Select(t => new object[] { t.Name });

        private static List<PropertyInfo> Mapped(Type type) =>
            type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .GroupBy(p => p.Name)
                .Select(g => g.OrderByDescending(p => p.DeclaringType.IsAssignableFrom(type) ? Depth(p.DeclaringType) : 0).First())
                .Where(p => p.GetCustomAttribute<PropertyAttribute>(true)?.Insert == true || p.GetCustomAttribute<PrimaryKeyAttribute>(true) != null)
                .ToList();

        private static int Depth(Type t) { int d = 0; for (; t != null; t = t.BaseType) d++; return d; }

        private static object Sample(PropertyInfo p, string mark, int n)
        {
            Type t = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
            if (t == typeof(string)) return mark + "_" + p.DeclaringType.Name + "_" + p.Name;
            if (t == typeof(int)) return 10 + n;
            if (t == typeof(double)) return 2.5 + n;
            if (t == typeof(bool)) return true;
            if (t == typeof(DateTime)) return new DateTime(2024, 5, 6, 7, 8, n % 60);
            throw new NotSupportedException(t.Name);
        }

        [Theory]
        [MemberData(nameof(Classes))]
        public void EveryClassSavesLoadsAndUpdates(string className)
        {
            Type type = typeof(SUser).Assembly.GetTypes().Single(t => t.Name == className);
            var entity = (ActiveRecordBase)Activator.CreateInstance(type);
            List<PropertyInfo> props = Mapped(type);
            PropertyInfo key = props.Single(p => p.GetCustomAttribute<PrimaryKeyAttribute>(true) != null);
            bool assigned = key.GetCustomAttribute<PrimaryKeyAttribute>(true).Generator == PrimaryKeyType.Assigned;
            for (int i = 0; i < props.Count; i++)
                if (props[i] != key || assigned) props[i].SetValue(entity, Sample(props[i], "c", i));
            entity.Create();

            object found = Find(type, key, key.GetValue(entity));
            Assert.NotNull(found);
            foreach (PropertyInfo p in props)
                Assert.Equal(p.GetValue(entity), p.GetValue(found));

            PropertyInfo changed = props.First(p => p != key && p.PropertyType != typeof(bool));
            object value = Sample(changed, "u", 41);
            changed.SetValue(found, value);
            ((ActiveRecordBase)found).Update();
            Assert.Equal(value, changed.GetValue(Find(type, key, key.GetValue(entity))));
        }

        /// <summary>FindFirst as the class inherits it; tree classes inherit it from DicSysBase, which queries every tree table, so FindAll picks the class's row.</summary>
        private static object Find(Type type, PropertyInfo key, object id)
        {
            MethodInfo findFirst = type.GetMethod("FindFirst", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
            var criteria = new List<ICriterion> { Expression.Eq(key.Name, id) };
            if (findFirst.DeclaringType.GetGenericArguments()[0] != type)
                return ((Array)type.GetMethod("FindAll", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy)
                    .Invoke(null, new object[] { criteria.ToArray() })).Cast<object>().Single(o => o.GetType() == type);
            return findFirst.Invoke(null, new object[] { criteria.ToArray() });
        }
    }
}

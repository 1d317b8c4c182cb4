/*
 * Runs one theory case for each class in the SUser assembly that carries an ActiveRecord
 * attribute, passing the class name and resolving it back to a type. Each case reads the
 * NHibernate persister for the type and fills every insertable property with a value from Sample.
 * It then creates the row, reads it back through DelCases.Find by the identifier property and
 * compares each property. Last, it changes one non-bool property, updates, and reads the row again
 * to check the new value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Castle.ActiveRecord;
using NHibernate;
using NHibernate.Persister.Entity;
using Xunit;

namespace IxteNix.Tests
{
    /// <summary>Part F: every [ActiveRecord] class stores, loads and updates through the schema.</summary>
    public class EveryClassTests : IClassFixture<DatabaseFixture>
    {
        /// <summary>
        /// The attribute is read with inherit false, so only classes that declare it themselves are
        /// listed.
        /// </summary>
        public static IEnumerable<object[]> Classes() =>
            typeof(SUser).Assembly.GetTypes()
                .Where(t => t.GetCustomAttribute<ActiveRecordAttribute>(false) != null)
                .Select(t => new object[] { t.Name });

        private static object Sample(Type type, string owner, string name, string mark, int n)
        {
            Type t = Nullable.GetUnderlyingType(type) ?? type;
            // For example, Sample(string, "CeErpTrade", "tid", "c", 1) gives "c_CeErpTrade_tid".
            // With mark "u" the update value differs from the created one.
            if (t == typeof(string)) return mark + "_" + owner + "_" + name;
            if (t == typeof(int)) return 10 + n;
            if (t == typeof(double)) return 2.5 + n;
            if (t == typeof(bool)) return true;
            // Seconds wrap with n % 60, so n = 41 gives 07:08:41.
            if (t == typeof(DateTime)) return new DateTime(2024, 5, 6, 7, 8, n % 60);
            throw new NotSupportedException(t.Name);
        }

        [Theory]
        [MemberData(nameof(Classes))]
        public void EveryClassSavesLoadsAndUpdates(string className)
        {
            Type type = typeof(SUser).Assembly.GetTypes().Single(t => t.Name == className);
            AbstractEntityPersister mapping;
            using (ISession session = ActiveRecordMediator.GetSessionFactoryHolder().CreateSession(type))
                mapping = (AbstractEntityPersister)session.SessionFactory.GetClassMetadata(type);
            var columns = Enumerable.Range(0, mapping.PropertyNames.Length).Where(i => mapping.PropertyInsertability[i])
                .Select(i => (Name: mapping.PropertyNames[i], Type: mapping.PropertyTypes[i].ReturnedClass)).ToList();
            var entity = (ActiveRecordBase)Activator.CreateInstance(type);
            // Keys with the Assigned generator are not produced on insert, so the key is set
            // first. Sample with n = 0 gives 10 for an int key.
            if (mapping.IdentifierGenerator is NHibernate.Id.Assigned)
                mapping.SetIdentifier(entity, Sample(mapping.IdentifierType.ReturnedClass, className, "key", "c", 0));
            for (int i = 0; i < columns.Count; i++)
                mapping.SetPropertyValue(entity, columns[i].Name, Sample(columns[i].Type, className, columns[i].Name, "c", i + 1));
            entity.Create();

            object id = mapping.GetIdentifier(entity);
            object found = DelCases.Find(type, mapping.IdentifierPropertyName, id);
            Assert.NotNull(found);
            foreach (var c in columns)
                Assert.Equal(mapping.GetPropertyValue(entity, c.Name), mapping.GetPropertyValue(found, c.Name));

            // Bool samples are always true, so changing one would store the same value. First
            // throws if every insertable property is bool.
            var changed = columns.First(c => c.Type != typeof(bool));
            object value = Sample(changed.Type, className, changed.Name, "u", 41);
            mapping.SetPropertyValue(found, changed.Name, value);
            ((ActiveRecordBase)found).Update();
            Assert.Equal(value, mapping.GetPropertyValue(DelCases.Find(type, mapping.IdentifierPropertyName, id), changed.Name));
        }
    }
}

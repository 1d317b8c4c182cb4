// Replaces Castle ActiveRecord (no registry serves it): the caller's start, which maps every
// [ActiveRecord] class of an assembly from its attributes and builds the NHibernate session factory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Text;
using NHibernate;
using NHibernate.Cfg;

namespace Castle.ActiveRecord
{
    public static class ActiveRecordStarter
    {
        internal static ISessionFactory Factory { get; private set; }

        /// <summary>Maps the assembly's [ActiveRecord] classes and connects with the NHibernate settings given.</summary>
        public static void Initialize(Assembly assembly, IDictionary<string, string> nhibernateProperties)
        {
            var cfg = new Configuration();
            foreach (var setting in nhibernateProperties)
                cfg.SetProperty(setting.Key, setting.Value);
            var xml = new StringBuilder("<hibernate-mapping xmlns=\"urn:nhibernate-mapping-2.2\" default-lazy=\"false\">");
            foreach (var type in assembly.GetTypes().Where(t => t.GetCustomAttribute<ActiveRecordAttribute>(false) != null))
                MapClass(type, xml);
            cfg.AddXmlString(xml.Append("</hibernate-mapping>").ToString());
            // A second call replaces the session factory here, whereas Castle ActiveRecord throws
            // when Initialize is called more than once.
            Factory?.Dispose();
            Factory = cfg.BuildSessionFactory();
        }

        private static void MapClass(Type type, StringBuilder xml)
        {
            string table = type.GetCustomAttribute<ActiveRecordAttribute>(false).Table.Trim();
            xml.AppendFormat("<class name=\"{0}\" table=\"{1}\" lazy=\"false\">", Escape(type.FullName + ", " + type.Assembly.GetName().Name), Escape(table));
            // A member redeclared in a subclass maps once, as the most derived declaration.
            var members = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .GroupBy(p => p.Name)
                .Select(g => g.OrderByDescending(p => Depth(p.DeclaringType)).First())
                .ToList();
            foreach (var p in members)
            {
                var key = p.GetCustomAttribute<PrimaryKeyAttribute>(true);
                if (key == null) continue;
                string generator = key.Generator == PrimaryKeyType.Assigned ? "assigned" : key.Generator == PrimaryKeyType.Identity ? "identity" : "native";
                xml.AppendFormat("<id name=\"{0}\" column=\"{0}\"><generator class=\"{1}\" /></id>", p.Name, generator);
            }
            foreach (var p in members)
            {
                var prop = p.GetCustomAttribute<PropertyAttribute>(true);
                if (prop != null)
                    xml.AppendFormat("<property name=\"{0}\" column=\"{0}\" insert=\"{1}\" update=\"{2}\" unique=\"{3}\" />",
                        p.Name, Bool(prop.Insert), Bool(prop.Update), Bool(prop.Unique));
                var belongs = p.GetCustomAttribute<BelongsToAttribute>(true);
                if (belongs != null)
                    xml.AppendFormat("<many-to-one name=\"{0}\" column=\"{1}\" class=\"{2}\" insert=\"{3}\" update=\"{4}\" cascade=\"none\" not-found=\"ignore\" lazy=\"false\" />",
                        p.Name, belongs.Column ?? p.Name, Escape(p.PropertyType.FullName + ", " + p.PropertyType.Assembly.GetName().Name),
                        Bool(belongs.Insert), Bool(belongs.Update));
            }
            xml.Append("</class>");
        }

        private static int Depth(Type type)
        {
            int depth = 0;
            for (; type != null; type = type.BaseType) depth++;
            return depth;
        }

        private static string Bool(bool value) => value ? "true" : "false";

        private static string Escape(string value) => SecurityElement.Escape(value);
    }
}

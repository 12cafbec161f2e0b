// Stand-in for the Telerik.OpenAccess persistence runtime, written from this project's callers alone:
// a database named by a <connectionStrings> entry, and object scopes that load and store persistent
// objects in it through ADO.NET, one table per class and one column per mapped field.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Telerik.OpenAccess
{
    public class Database
    {
        private static readonly Dictionary<string, Database> databases = new Dictionary<string, Database>();
        private readonly DbProviderFactory factory;
        private readonly string connectionString;

        private Database(ConnectionStringSettings settings)
        {
            factory = DbProviderFactories.GetFactory(settings.ProviderName);
            connectionString = settings.ConnectionString;
        }

        /// <summary>
        /// The database of the connection string named connectionId; the same instance on every call.
        /// </summary>
        public static Database Get(string connectionId)
        {
            lock (databases)
            {
                Database database;
                if (!databases.TryGetValue(connectionId, out database))
                {
                    ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[connectionId];
                    if (settings == null)
                        throw new ConfigurationErrorsException("No connection string named " + connectionId);
                    databases[connectionId] = database = new Database(settings);
                }
                return database;
            }
        }

        public static Database Get(string connectionId, XmlElement backendConfiguration, Assembly[] assemblies)
        {
            // In this stub the backend configuration and the assemblies are ignored, so the call
            // is the same as Get(connectionId). The library uses them to set up the backend and
            // the classes it maps.
            return Get(connectionId);
        }

        public IObjectScope GetObjectScope()
        {
            DbConnection connection = factory.CreateConnection();
            connection.ConnectionString = connectionString;
            connection.Open();
            return new ObjectScope(connection);
        }
    }

    public interface IObjectScope : IDisposable
    {
        ITransaction Transaction { get; }
        IQueryable<T> Extent<T>();
        void Add(object persistentObject);
        void Remove(object persistentObject);
    }

    public interface ITransaction
    {
        void Begin();
        void Commit();
    }

    /// <summary>
    /// One connection with the objects loaded through it, one object per id. Added, changed and removed
    /// objects are written at Commit.
    /// </summary>
    internal class ObjectScope : IObjectScope, ITransaction
    {
        private readonly DbConnection connection;
        private DbTransaction transaction;
        private readonly Dictionary<Tuple<Type, object>, object> loaded = new Dictionary<Tuple<Type, object>, object>();
        private readonly Dictionary<object, object[]> stored = new Dictionary<object, object[]>();
        private readonly List<object> added = new List<object>();
        private readonly List<object> removed = new List<object>();

        public ObjectScope(DbConnection connection)
        {
            this.connection = connection;
        }

        public ITransaction Transaction
        {
            get { return this; }
        }

        public IQueryable<T> Extent<T>()
        {
            // This stub reads every row of the type at the moment Extent is called and queries the
            // list in memory. The library's extent is a query that the backend runs only when it
            // is enumerated.
            return ((List<T>)Load(typeof(T), null, null)).AsQueryable();
        }

        public void Add(object persistentObject)
        {
            added.Add(persistentObject);
        }

        public void Remove(object persistentObject)
        {
            removed.Add(persistentObject);
        }

        public void Begin()
        {
            transaction = connection.BeginTransaction();
        }

        public void Commit()
        {
            foreach (object item in added)
                Insert(item);
            foreach (object item in stored.Keys.ToList())
            {
                Mapping mapping = Mapping.Of(item.GetType());
                object[] values = Values(mapping, item);
                if (!values.SequenceEqual(stored[item]))
                {
                    Execute("UPDATE " + mapping.Table + " SET " + string.Join(", ", mapping.Columns.Select((f, i) => f.Name + " = @p" + i))
                        + " WHERE " + mapping.Identity.Name + " = @p" + values.Length, values.Concat(new[] { IdOf(item) }).ToArray());
                    stored[item] = values;
                }
            }
            foreach (object item in removed)
            {
                Mapping mapping = Mapping.Of(item.GetType());
                Execute("DELETE FROM " + mapping.Table + " WHERE " + mapping.Identity.Name + " = @p0", IdOf(item));
                loaded.Remove(Tuple.Create(mapping.Type, IdOf(item)));
                stored.Remove(item);
            }
            added.Clear();
            removed.Clear();
            if (transaction != null)
                transaction.Commit();
            transaction = null;
        }

        public void Dispose()
        {
            connection.Dispose();
        }

        /// <summary>
        /// Every stored object of the type, or those whose field where holds value, as a List of the type.
        /// </summary>
        internal IList Load(Type type, FieldInfo where, object value)
        {
            Mapping mapping = Mapping.Of(type);
            List<object[]> rows = new List<object[]>();
            using (DbCommand command = Command("SELECT " + string.Join(", ", mapping.Columns.Select(f => f.Name)) + " FROM " + mapping.Table
                + (where == null ? "" : " WHERE " + where.Name + " = @p0"), where == null ? new object[0] : new[] { value }))
            using (DbDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    object[] row = new object[reader.FieldCount];
                    reader.GetValues(row);
                    rows.Add(row);
                }
            }
            IList result = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(type));
            foreach (object[] row in rows)
                result.Add(Materialize(mapping, row));
            return result;
        }

        private object Materialize(Mapping mapping, object[] row)
        {
            object id = Convert.ChangeType(row[mapping.Columns.IndexOf(mapping.Identity)], mapping.Identity.FieldType);
            object item;
            if (loaded.TryGetValue(Tuple.Create(mapping.Type, id), out item))
                return item;
            item = Activator.CreateInstance(mapping.Type);
            loaded[Tuple.Create(mapping.Type, id)] = item;
            for (int i = 0; i < row.Length; i++)
            {
                FieldInfo field = mapping.Columns[i];
                object value = row[i] is DBNull ? null : row[i];
                if (value != null)
                    value = Mapping.IsPersistent(field.FieldType) ? Find(field.FieldType, value) : Convert.ChangeType(value, field.FieldType);
                field.SetValue(item, value);
            }
            foreach (FieldInfo list in mapping.Lists)
                list.SetValue(item, Load(Mapping.ElementType(list), Mapping.BackReference(list), id));
            stored[item] = Values(mapping, item);
            return item;
        }

        private object Find(Type type, object id)
        {
            Mapping mapping = Mapping.Of(type);
            object item;
            if (loaded.TryGetValue(Tuple.Create(type, Convert.ChangeType(id, mapping.Identity.FieldType)), out item))
                return item;
            IList found = Load(type, mapping.Identity, id);
            return found.Count > 0 ? found[0] : null;
        }

        /// <summary>
        /// Writes a new object, after giving it the next free id when its id is 0, then the elements of its
        /// lists, each pointed back at it.
        /// </summary>
        private void Insert(object item)
        {
            if (stored.ContainsKey(item))
                return;
            Mapping mapping = Mapping.Of(item.GetType());
            if (Equals(IdOf(item), 0))
            {
                using (DbCommand command = Command("SELECT COALESCE(MAX(" + mapping.Identity.Name + "), 0) + 1 FROM " + mapping.Table))
                    mapping.Identity.SetValue(item, Convert.ChangeType(command.ExecuteScalar(), mapping.Identity.FieldType));
            }
            object[] values = Values(mapping, item);
            Execute("INSERT INTO " + mapping.Table + " (" + string.Join(", ", mapping.Columns.Select(f => f.Name)) + ") VALUES ("
                + string.Join(", ", mapping.Columns.Select((f, i) => "@p" + i)) + ")", values);
            loaded[Tuple.Create(mapping.Type, IdOf(item))] = item;
            stored[item] = values;
            foreach (FieldInfo list in mapping.Lists)
            {
                foreach (object element in (IEnumerable)list.GetValue(item))
                {
                    Mapping.BackReference(list).SetValue(element, item);
                    Insert(element);
                }
            }
        }

        private static object IdOf(object item)
        {
            return Mapping.Of(item.GetType()).Identity.GetValue(item);
        }

        /// <summary>
        /// The column values of an object: its fields, with a persistent object given by its id.
        /// </summary>
        private static object[] Values(Mapping mapping, object item)
        {
            return mapping.Columns.Select(f => f.GetValue(item))
                .Select(v => v != null && Mapping.IsPersistent(v.GetType()) ? IdOf(v) : v).ToArray();
        }

        private void Execute(string sql, params object[] values)
        {
            using (DbCommand command = Command(sql, values))
                command.ExecuteNonQuery();
        }

        private DbCommand Command(string sql, params object[] values)
        {
            DbCommand command = connection.CreateCommand();
            command.CommandText = sql;
            command.Transaction = transaction;
            for (int i = 0; i < values.Length; i++)
            {
                DbParameter parameter = command.CreateParameter();
                parameter.ParameterName = "@p" + i;
                parameter.Value = values[i] ?? DBNull.Value;
                command.Parameters.Add(parameter);
            }
            return command;
        }
    }

    /// <summary>
    /// A persistent class's table: named as the class, with a column per mapped field but its lists. The
    /// mapped fields are those the class registers, else its private instance fields.
    /// </summary>
    internal class Mapping
    {
        private static readonly Dictionary<Type, Mapping> mappings = new Dictionary<Type, Mapping>();
        public readonly Type Type;
        public readonly string Table;
        public readonly FieldInfo Identity;
        public readonly List<FieldInfo> Columns = new List<FieldInfo>();
        public readonly List<FieldInfo> Lists = new List<FieldInfo>();

        private Mapping(Type type)
        {
            RuntimeHelpers.RunClassConstructor(type.TypeHandle);
            Type = type;
            Table = type.Name;
            foreach (FieldInfo field in RT.PersistentClassesRegistry.GetFields(type) ?? type.GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
                (ElementType(field) == null ? Columns : Lists).Add(field);
            string identity = type.GetCustomAttribute<PersistentAttribute>().IdentityField;
            Identity = Columns.Single(f => f.Name == identity);
        }

        public static Mapping Of(Type type)
        {
            lock (mappings)
            {
                Mapping mapping;
                if (!mappings.TryGetValue(type, out mapping))
                    mappings[type] = mapping = new Mapping(type);
                return mapping;
            }
        }

        public static bool IsPersistent(Type type)
        {
            return type.IsDefined(typeof(PersistentAttribute), false);
        }

        /// <summary>
        /// T for a field of type IList&lt;T&gt;, else null.
        /// </summary>
        public static Type ElementType(FieldInfo field)
        {
            Type type = field.FieldType;
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IList<>) ? type.GetGenericArguments()[0] : null;
        }

        /// <summary>
        /// The field of a list's elements that refers to the list's owner.
        /// </summary>
        public static FieldInfo BackReference(FieldInfo list)
        {
            return Of(ElementType(list)).Columns.Single(f => f.FieldType == list.DeclaringType);
        }
    }
}

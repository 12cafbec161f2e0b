// Stand-in for the Telerik.OpenAccess persistence runtime, written from this project's callers alone:
// the attributes, interfaces and identity type that the persistent classes and the scope providers name.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Telerik.OpenAccess
{
    /// <summary>
    /// Marks a persistent class; IdentityField names the field that holds its id.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PersistentAttribute : Attribute
    {
        public string IdentityField { get; set; }
    }

    /// <summary>
    /// Ties a property to the field that stores it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class FieldAliasAttribute : Attribute
    {
        public FieldAliasAttribute(string fieldName)
        {
        }
    }
}

namespace Telerik.OpenAccess.Util
{
    public interface IObjectScopeProvider
    {
    }

    public interface IObjectContextProvider
    {
    }
}

namespace Telerik.OpenAccess.SPI
{
    public interface IPersistenceManager
    {
    }
}

namespace Telerik.OpenAccess.SPI.dataobjects
{
    public interface PersistenceCapable
    {
    }

    public interface ObjectIdFieldSupplier
    {
    }

    public interface ObjectIdFieldConsumer
    {
    }

    /// <summary>
    /// What an enhanced class calls on the state manager attached to it.
    /// </summary>
    public interface StateManager
    {
        bool isLoaded(PersistenceCapable pc, int fieldNumber);
        string getStringField(PersistenceCapable pc, int fieldNumber, string currentValue);
        object getObjectField(PersistenceCapable pc, int fieldNumber, object currentValue);
        void setIntField(PersistenceCapable pc, int fieldNumber, int currentValue, int newValue);
        void setStringField(PersistenceCapable pc, int fieldNumber, string currentValue, string newValue);
        void setObjectField(PersistenceCapable pc, int fieldNumber, object currentValue, object newValue);
        bool isPersistent(PersistenceCapable pc);
        bool isTransactional(PersistenceCapable pc);
        bool isNew(PersistenceCapable pc);
        bool isDirty(PersistenceCapable pc, string fieldName);
        bool isDeleted(PersistenceCapable pc);
        void makeDirty(PersistenceCapable pc, string fieldName);
        IPersistenceManager GetPersistenceManager(PersistenceCapable pc);
        object getObjectId(PersistenceCapable pc);
        object getTransactionalObjectId(PersistenceCapable pc);
        StateManager replacingStateManager(PersistenceCapable pc, StateManager stateManager);
        int replacingIntField(PersistenceCapable pc, int fieldNumber);
        string replacingStringField(PersistenceCapable pc, int fieldNumber);
        object replacingObjectField(PersistenceCapable pc, int fieldNumber);
        void providedIntField(PersistenceCapable pc, int fieldNumber, int currentValue);
        void providedStringField(PersistenceCapable pc, int fieldNumber, string currentValue);
        void providedObjectField(PersistenceCapable pc, int fieldNumber, object currentValue);
        void preSerialize(PersistenceCapable pc);
        short replacingFlags(PersistenceCapable pc);
    }
}

namespace Telerik.OpenAccess.RT
{
    /// <summary>
    /// Keeps the managed fields that each enhanced class registers from its static constructor.
    /// </summary>
    public static class PersistentClassesRegistry
    {
        private static readonly Dictionary<Type, FieldInfo[]> registered = new Dictionary<Type, FieldInfo[]>();

        public static void RegisterType(Type type, FieldInfo[] fields, Type superClass, SPI.dataobjects.PersistenceCapable instance)
        {
            lock (registered)
                registered[type] = fields;
        }

        internal static FieldInfo[] GetFields(Type type)
        {
            FieldInfo[] fields;
            lock (registered)
                registered.TryGetValue(type, out fields);
            return fields;
        }
    }
}

namespace Telerik.OpenAccess.RT.OID
{
    public class IntIdentity
    {
        private readonly int key;

        public IntIdentity(Type type, int key)
        {
            this.key = key;
        }

        public IntIdentity(Type type, string key) : this(type, int.Parse(key))
        {
        }

        public int getKey()
        {
            return key;
        }
    }
}

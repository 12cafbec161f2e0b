/*
 * A persistent phone record with an integer key, a number string and a reference to a
 * TestingPerson, wired into the OpenAccess runtime. Each public property goes through a static
 * accessor: when a StateManager is attached, the accessor hands the read or write to it by field
 * number, so loading and change tracking happen there; otherwise it uses the raw field. The static
 * constructor registers the three fields in the order id, number, testingPerson, and that order
 * fixes the field numbers 0, 1 and 2 used by every accessor and by the replace and provide
 * switches. Instances built by the runtime receive their state manager first, then their flags,
 * then their key.
 */
namespace PersistentClasses
{
    [Telerik.OpenAccess.Persistent(IdentityField="id")]
    public class TestingPhone : Telerik.OpenAccess.SPI.dataobjects.PersistenceCapable
	{
        /// <summary>
        /// Field number 0 and the identity named in the Persistent attribute. Its getter reads it
        /// directly without asking the state manager, unlike the other two fields.
        /// </summary>
        private int id;
        /// <summary>
        /// Field number 1. Reads consult the state manager only when OpenAccessEnhancedFlags is
        /// above zero.
        /// </summary>
        private string number;
        /// <summary>
        /// Field number 2. The getter checks the state manager on every read, whatever the flags
        /// hold.
        /// </summary>
        private TestingPerson testingPerson;

        /// <summary>
        /// Never assigned here, so it keeps its default of 0. It is added to every local slot
        /// number, so the global field numbers are simply 0, 1 and 2; for example, number is field
        /// 1 + 0 = 1.
        /// </summary>
        private static readonly int OpenAccessEnhancedInheritedFieldCount;
        /// <summary>
        /// A null value means the instance is unmanaged, and every helper below then falls back to
        /// the plain field or returns false or null. It is marked NonSerialized, so it is not
        /// carried through serialization.
        /// </summary>
        [System.NonSerialized]
        protected Telerik.OpenAccess.SPI.dataobjects.StateManager OpenAccessEnhancedStateManager;
        /// <summary>
        /// Set from replacingFlags by the runtime, and set to 1 on clones. The number accessors go
        /// to the state manager only when this is nonzero (the getter needs it above zero), so a
        /// plain new TestingPhone with flags 0 reads and writes the raw field.
        /// </summary>
        [System.NonSerialized]
        protected short OpenAccessEnhancedFlags;
        /// <summary>
        /// Set to 3 in the static constructor, matching the three registered fields.
        /// </summary>
        private static readonly int OpenAccessEnhancedSlotCount;

        /// <summary>
        /// Returns the raw key field with no load check, even on a managed instance.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static int OpenAccessEnhancedGetid(TestingPhone instance)
        {
            return instance.id;
        }

        /// <summary>
        /// With a state manager attached, setIntField receives field number 0, the old value and
        /// the new value, and this method returns without writing the field itself. Without one,
        /// the value is stored directly.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static void OpenAccessEnhancedSetid(TestingPhone instance, int value)
        {
            Telerik.OpenAccess.SPI.dataobjects.StateManager stateManager = instance.OpenAccessEnhancedStateManager;
            if (stateManager != null)
            {
                stateManager.setIntField(instance, 0 + OpenAccessEnhancedInheritedFieldCount, instance.id, value);
                return;
            }
            instance.id = value;
        }

        /// <summary>
        /// Three gates apply in order: flags above zero, a state manager present, and the field
        /// reported as not loaded. Only when all three hold does getStringField supply the value,
        /// receiving the current raw value as well. In every other case the raw field is returned.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static string OpenAccessEnhancedGetnumber(TestingPhone instance)
        {
            if (instance.OpenAccessEnhancedFlags > 0)
            {
                Telerik.OpenAccess.SPI.dataobjects.StateManager stateManager = instance.OpenAccessEnhancedStateManager;
                if (stateManager != null)
                {
                    int fieldNumber = 1 + OpenAccessEnhancedInheritedFieldCount;
                    if (!stateManager.isLoaded(instance, fieldNumber))
                        return stateManager.getStringField(instance, fieldNumber, instance.number);
                }
            }
            return instance.number;
        }

        /// <summary>
        /// When flags are nonzero and a state manager exists, the write goes to setStringField with
        /// the old and new values and the field is not touched here. Otherwise the value is
        /// assigned directly.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static void OpenAccessEnhancedSetnumber(TestingPhone instance, string value)
        {
            if (instance.OpenAccessEnhancedFlags != 0)
            {
                Telerik.OpenAccess.SPI.dataobjects.StateManager stateManager = instance.OpenAccessEnhancedStateManager;
                if (stateManager != null)
                {
                    stateManager.setStringField(instance, 1 + OpenAccessEnhancedInheritedFieldCount, instance.number, value);
                    return;
                }
            }
            instance.number = value;
        }

        /// <summary>
        /// Unlike the number getter, there is no flags check. An unloaded reference is fetched
        /// through getObjectField and cast back to TestingPerson.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static TestingPerson OpenAccessEnhancedGettestingPerson(TestingPhone instance)
        {
            Telerik.OpenAccess.SPI.dataobjects.StateManager stateManager = instance.OpenAccessEnhancedStateManager;
            if (stateManager != null)
            {
                int fieldNumber = 2 + OpenAccessEnhancedInheritedFieldCount;
                if (!stateManager.isLoaded(instance, fieldNumber))
                    return (TestingPerson)stateManager.getObjectField(instance, fieldNumber, instance.testingPerson);
            }
            return instance.testingPerson;
        }

        /// <summary>
        /// With a state manager attached, the change is passed to setObjectField as field 2 with
        /// the old and new references. Otherwise the field is set directly.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static void OpenAccessEnhancedSettestingPerson(TestingPhone instance, TestingPerson value)
        {
            Telerik.OpenAccess.SPI.dataobjects.StateManager stateManager = instance.OpenAccessEnhancedStateManager;
            if (stateManager != null)
            {
                stateManager.setObjectField(instance, 2 + OpenAccessEnhancedInheritedFieldCount, instance.testingPerson, value);
                return;
            }
            instance.testingPerson = value;
        }

        public TestingPhone() {}
                  
        /// <summary>
        /// The three properties only forward to the static accessors, so any code going through Id,
        /// Number or TestingPerson gets the state-manager handling above.
        /// </summary>
        [Telerik.OpenAccess.FieldAlias("id")]
        public int Id
        {
            get { return OpenAccessEnhancedGetid(this); }
            set { OpenAccessEnhancedSetid(this, value); }
                  }
        
        [Telerik.OpenAccess.FieldAlias("number")]
        public string Number
        {
            get { return OpenAccessEnhancedGetnumber(this); }
            set { OpenAccessEnhancedSetnumber(this, value); }
        }
        
        [Telerik.OpenAccess.FieldAlias("testingPerson")]
        public TestingPerson TestingPerson
        {
            get { return OpenAccessEnhancedGettestingPerson(this); }
            set { OpenAccessEnhancedSettestingPerson(this, value); }
        }

        /// <summary>
        /// This status query and the ones below all return false, or null for object-returning
        /// ones, when no state manager is attached. Otherwise they delegate to the manager with
        /// this instance.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public bool OpenAccessEnhancedIsPersistent()
        {
            if (OpenAccessEnhancedStateManager == null) return false;
            return OpenAccessEnhancedStateManager.isPersistent(this);
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public bool OpenAccessEnhancedIsTransactional()
        {
            if (OpenAccessEnhancedStateManager == null) return false;
            return OpenAccessEnhancedStateManager.isTransactional(this);
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public bool OpenAccessEnhancedIsNew()
        {
            if (OpenAccessEnhancedStateManager == null) return false;
            return OpenAccessEnhancedStateManager.isNew(this);
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public bool OpenAccessEnhancedIsDirty(string fieldName)
        {
            if (OpenAccessEnhancedStateManager == null) return false;
            return OpenAccessEnhancedStateManager.isDirty(this, fieldName);
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public bool OpenAccessEnhancedIsDeleted()
        {
            if (OpenAccessEnhancedStateManager == null) return false;
            return OpenAccessEnhancedStateManager.isDeleted(this);
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public void OpenAccessEnhancedMakeDirty(string fieldName)
        {
            if (OpenAccessEnhancedStateManager == null) return;
            OpenAccessEnhancedStateManager.makeDirty(this, fieldName);
        }

        /// <summary>
        /// Yields null for an unmanaged instance, so callers must handle a missing persistence
        /// manager.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public Telerik.OpenAccess.SPI.IPersistenceManager OpenAccessEnhancedGetPersistenceManager()
        {
            if (OpenAccessEnhancedStateManager == null) return null;
            return OpenAccessEnhancedStateManager.GetPersistenceManager(this);
        }

        /// <summary>
        /// Yields null for an unmanaged instance. Otherwise the state manager supplies the identity
        /// object.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public object OpenAccessEnhancedGetObjectId()
        {
            if (OpenAccessEnhancedStateManager == null) return null;
            return OpenAccessEnhancedStateManager.getObjectId(this);
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public object OpenAccessEnhancedGetTransactionalObjectId()
        {
            if (OpenAccessEnhancedStateManager == null) return null;
            return OpenAccessEnhancedStateManager.getTransactionalObjectId(this);
        }

        /// <summary>
        /// If a manager is already attached, that manager decides through replacingStateManager
        /// which manager ends up stored. Only a detached instance takes the argument as is. This
        /// must run before OpenAccessEnhancedReplaceFlags, which does nothing while the manager is
        /// null.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual void OpenAccessEnhancedReplaceStateManager(Telerik.OpenAccess.SPI.dataobjects.StateManager stateManager)
        {
            if (OpenAccessEnhancedStateManager != null)
                OpenAccessEnhancedStateManager = OpenAccessEnhancedStateManager.replacingStateManager(this, stateManager);
            else
                OpenAccessEnhancedStateManager = stateManager;
        }

        /// <summary>
        /// Pulls one value from the state manager into a raw field, picked by subtracting the
        /// inherited count from the global number. For example, 2 - 0 = 2 selects testingPerson. It
        /// assigns the field rather than the property, so the write is not sent back through the
        /// set calls. A number outside 0 to 2 throws MemberAccessException, and a null state
        /// manager throws NullReferenceException.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual void OpenAccessEnhancedReplaceField(int fieldNumber)
        {
            switch (fieldNumber - OpenAccessEnhancedInheritedFieldCount)
            {
                case 0:
                    id = OpenAccessEnhancedStateManager.replacingIntField(this, fieldNumber);
                    return;
                case 1:
                    number = OpenAccessEnhancedStateManager.replacingStringField(this, fieldNumber);
                    return;
                case 2:
                    testingPerson = (TestingPerson)OpenAccessEnhancedStateManager.replacingObjectField(this, fieldNumber);
                    return;
                default:
                    throw new System.MemberAccessException("Internal error: struct slot access (replaceField_invalidSlotNumber, slot=-1)");
            }
        }

        /// <summary>
        /// The reverse of OpenAccessEnhancedReplaceField: it pushes the current raw value of the
        /// selected field to the state manager, using the same slot mapping and the same exception
        /// for unknown numbers.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual void OpenAccessEnhancedProvideField(int fieldNumber)
        {
            switch (fieldNumber - OpenAccessEnhancedInheritedFieldCount)
            {
                case 0:
                    OpenAccessEnhancedStateManager.providedIntField(this, fieldNumber, id);
                    return;
                case 1:
                    OpenAccessEnhancedStateManager.providedStringField(this, fieldNumber, number);
                    return;
                case 2:
                    OpenAccessEnhancedStateManager.providedObjectField(this, fieldNumber, testingPerson);
                    return;
                default:
                    throw new System.MemberAccessException("Internal error: struct slot access (provideField_invalidSlotNumber, slot=-1)");
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual void OpenAccessEnhancedCopyField(int fieldNumber)
        {
        }

        /// <summary>
        /// Lets the attached state manager act on this instance before it is serialized or cloned.
        /// It does nothing when the instance is unmanaged.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public void OpenAccessEnhancedPreSerialize()
        {
            if (OpenAccessEnhancedStateManager == null) return;
            OpenAccessEnhancedStateManager.preSerialize(this);
        }

        /// <summary>
        /// Refreshes the flags from the state manager. When none is attached the old flags stay in
        /// place.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual void OpenAccessEnhancedReplaceFlags()
        {
            if (OpenAccessEnhancedStateManager == null) return;
            OpenAccessEnhancedFlags = OpenAccessEnhancedStateManager.replacingFlags(this);
        }

        /// <summary>
        /// Processes the numbers in array order. If one number is invalid, the exception stops the
        /// loop and leaves the earlier fields already replaced.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public void OpenAccessEnhancedReplaceFields(int[] fieldNumbers)
        {
            for (int i = 0; i < fieldNumbers.Length; i++)
                OpenAccessEnhancedReplaceField(fieldNumbers[i]);
        }

        /// <summary>
        /// Same order and failure behaviour as OpenAccessEnhancedReplaceFields, but each field's
        /// value goes to the state manager.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public void OpenAccessEnhancedProvideFields(int[] fieldNumbers)
        {
            for (int i = 0; i < fieldNumbers.Length; i++)
                OpenAccessEnhancedProvideField(fieldNumbers[i]);
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public void OpenAccessEnhancedCopyFields(object source, int[] fieldNumbers)
        {
        }
        
        /// <summary>
        /// The order of fieldInfos must match the cases in the replace and provide switches,
        /// because index i here becomes field number i there. A null superClass registers the type
        /// with no persistent base. The instance created here is passed to the registry together
        /// with the type and its fields.
        /// </summary>
        static TestingPhone() 
        {
            OpenAccessEnhancedSlotCount = 3;
            const int fieldCount = 3;
            System.Reflection.FieldInfo[] fieldInfos = new System.Reflection.FieldInfo[fieldCount];
            fieldInfos[0] = typeof(TestingPhone).GetField("id", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            fieldInfos[1] = typeof(TestingPhone).GetField("number", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            fieldInfos[2] = typeof(TestingPhone).GetField("testingPerson", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

            System.Type superClass = null;
            Telerik.OpenAccess.RT.PersistentClassesRegistry.RegisterType(typeof(TestingPhone), fieldInfos, superClass, new TestingPhone());
        }

        /// <summary>
        /// Local slots plus inherited fields: 3 + 0 = 3.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static int OpenAccessEnhancedGetManagedFieldCount()
        {
            return OpenAccessEnhancedSlotCount + OpenAccessEnhancedInheritedFieldCount;
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual void OpenAccessEnhancedCopyKeyFieldsToObjectId(Telerik.OpenAccess.SPI.dataobjects.ObjectIdFieldSupplier supplier, object oid)
        {
        }

        /// <summary>
        /// The cast runs before the throw, so an oid that is not an IntIdentity fails with
        /// InvalidCastException. Any other oid reaches the MemberAccessException, so this overload
        /// never completes normally.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual void OpenAccessEnhancedCopyKeyFieldsToObjectId(object oid)
        {
            Telerik.OpenAccess.RT.OID.IntIdentity singleFieldId = (Telerik.OpenAccess.RT.OID.IntIdentity)oid;
            throw new System.MemberAccessException("Called CopyKeyFieldsToOjectId with Single Field Id.");
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual void OpenAccessEnhancedCopyKeyFieldsFromObjectId(Telerik.OpenAccess.SPI.dataobjects.ObjectIdFieldConsumer consumer, object oid)
        {
        }
      
        /// <summary>
        /// Copies the key out of an IntIdentity straight into the raw id field, bypassing the
        /// setter. A null oid fails at getKey, and a different identity type fails at the cast.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected virtual void OpenAccessEnhancedCopyKeyFieldsFromObjectId(object oid)
        {
            Telerik.OpenAccess.RT.OID.IntIdentity singleFieldId = (Telerik.OpenAccess.RT.OID.IntIdentity)oid;
        
            id = singleFieldId.getKey();
        }

        /// <summary>
        /// Builds the identity from the type and the current raw id. For example, a phone whose id
        /// is 42 yields an IntIdentity for TestingPhone with key 42.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual object OpenAccessEnhancedNewObjectIdInstance()
        {
            return new Telerik.OpenAccess.RT.OID.IntIdentity(typeof(TestingPhone), id);
        }

        /// <summary>
        /// Leaves the conversion of the key string into an identity to the IntIdentity constructor.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual object OpenAccessEnhancedNewObjectIdInstance(string key)
        {
            return new Telerik.OpenAccess.RT.OID.IntIdentity(typeof(TestingPhone), key);
        }

        /// <summary>
        /// The order matters: the state manager is set first because OpenAccessEnhancedReplaceFlags
        /// reads it, and the key is copied last. The result is a managed instance whose id equals
        /// the oid's key, with its other fields still at their defaults.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual Telerik.OpenAccess.SPI.dataobjects.PersistenceCapable OpenAccessEnhancedNewInstance(Telerik.OpenAccess.SPI.dataobjects.StateManager stateManager, object oid)
        {
            TestingPhone instance = new TestingPhone();
            instance.OpenAccessEnhancedReplaceStateManager(stateManager);
            instance.OpenAccessEnhancedReplaceFlags();
            instance.OpenAccessEnhancedCopyKeyFieldsFromObjectId(oid);
            return instance;
        }

        /// <summary>
        /// Same as the oid overload but without a key copy, so id stays at its default of 0.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual Telerik.OpenAccess.SPI.dataobjects.PersistenceCapable OpenAccessEnhancedNewInstance(Telerik.OpenAccess.SPI.dataobjects.StateManager stateManager)
        {
            TestingPhone instance = new TestingPhone();
            instance.OpenAccessEnhancedReplaceStateManager(stateManager);
            instance.OpenAccessEnhancedReplaceFlags();
            return instance;
        }

        /// <summary>
        /// Runs the pre-serialize hook first, then copies all fields shallowly, so the clone shares
        /// the same number string and TestingPerson reference. Clearing the state manager detaches
        /// the clone: even with flags set to 1, its accessors find no manager and read and write
        /// the raw copied fields.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
     	protected virtual object OpenAccessEnhancedMemberwiseClone() 
        { 
 			OpenAccessEnhancedPreSerialize(); 
            TestingPhone clone = (TestingPhone)this.MemberwiseClone();
            clone.OpenAccessEnhancedFlags = 1;
            clone.OpenAccessEnhancedStateManager = null;
            return clone;
        }
    }
}

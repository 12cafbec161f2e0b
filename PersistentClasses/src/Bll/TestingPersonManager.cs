/*
 * Static business-layer wrapper over TestingPersonDB. The DataObject attributes let data-binding
 * tools such as ObjectDataSource find its select, update and delete methods. Each method passes
 * the caller's IObjectScope straight through, so the caller owns that scope and its lifetime.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using Telerik.OpenAccess;
using Telerik.OpenAccess.SPI;
using PersistentClasses;
using PersistentClasses.Dal;
using PersistentClasses.BO;

namespace PersistentClasses.Bll
{
    /// <summary>
    /// Manager for TestingPerson
    /// </summary>
    [DataObject(true)]
    public class TestingPersonManager
    {
        public TestingPersonManager()
        {
        }
        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public static TestingPersonList GetList(IObjectScope scope)
        {
            return TestingPersonDB.GetList(scope);
        }
        [DataObjectMethod(DataObjectMethodType.Select, false)]
        public static TestingPerson GetItem(int? id, IObjectScope scope)
        {
            return TestingPersonDB.GetItem(id, scope);
        }
        /// <summary>
        /// Marked as the default Update method, but the data layer uses scope.Add inside its own
        /// begin-and-commit transaction.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Update, true)]
        public static void Save(TestingPerson myTestingPerson, IObjectScope scope)
        {
            TestingPersonDB.Save(myTestingPerson, scope);
        }
        [DataObjectMethod(DataObjectMethodType.Delete, true)]
        public static void Delete(TestingPerson myTestingPerson, IObjectScope scope)
        {
            // Only the Id is forwarded, and the data layer reloads the object inside its
            // transaction; a null myTestingPerson throws here before any transaction starts.
            TestingPersonDB.Delete(myTestingPerson.Id, scope);
        }
    }
}

/*
 * Read-only business-layer wrapper over TestingPhoneDB that exposes list and single-item selects
 * to data-binding tools through DataObject attributes. It declares no update or delete methods,
 * and the caller supplies and owns the IObjectScope passed to each call.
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
    /// Manager for TestingPhone
    /// </summary>
    [DataObject(true)]
    public class TestingPhoneManager
    {
        public TestingPhoneManager()
        {
        }
        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public static TestingPhoneList GetList(IObjectScope scope)
        {
            return TestingPhoneDB.GetList(scope);
        }
        [DataObjectMethod(DataObjectMethodType.Select, false)]
        public static TestingPhone GetItem(int? id, IObjectScope scope)
        {
            return TestingPhoneDB.GetItem(id, scope);
        }
    }
}

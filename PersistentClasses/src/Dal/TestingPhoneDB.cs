/*
 * Reads TestingPhone entities through an OpenAccess object scope that the caller supplies. GetItem
 * returns the first phone whose Id equals the given id, or null when none matches. GetList
 * enumerates every phone in the scope's extent into a new TestingPhoneList.
 */
using System.Linq;
using PersistentClasses.BO;
using PersistentClasses;
using Telerik.OpenAccess;


namespace PersistentClasses.Dal
{
    public class TestingPhoneDB
    {
        public static TestingPhone GetItem(int? id, IObjectScope scope)
        {
            return (from o in scope.Extent<TestingPhone>() where o.Id == id select o).FirstOrDefault();
        }

        public static TestingPhoneList GetList(IObjectScope scope)
        {
            var query =
                from o in scope.Extent<TestingPhone>() select o;

            TestingPhoneList retVal = new TestingPhoneList();
        
            foreach (var item in query)
            {
                retVal.Add(item);
            }				

            return retVal;
            
        }
    }
}

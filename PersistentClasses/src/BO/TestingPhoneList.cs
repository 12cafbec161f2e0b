/*
 * Named list type holding TestingPhone objects, returned by TestingPhoneManager.GetList.
 */
using System.Collections.Generic;

namespace PersistentClasses.BO
{
    public class TestingPhoneList : List<TestingPhone>
    {
        public TestingPhoneList()
        { 
        }
    }
}

/*
 * Named list type that TestingPersonDB.GetList creates and fills with TestingPerson objects.
 */
using System.Collections.Generic;



namespace PersistentClasses.BO
{
    public class TestingPersonList : List<TestingPerson>
    {
        public TestingPersonList()
        { 
        }
    }
}

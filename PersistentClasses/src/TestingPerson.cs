/*
 * TestingPerson is a persistent entity mapped by Telerik OpenAccess, with an integer identity, a
 * name and a collection of TestingPhone objects. The Persistent attribute names the private id
 * field as the identity. Each FieldAlias ties a public property to its backing field, so LINQ
 * queries on Id, as in TestingPersonDB.GetItem, can be translated onto that field.
 */
using System.Collections.Generic;
using Telerik.OpenAccess;

namespace PersistentClasses
{
    [Persistent(IdentityField = "id")]
    public class TestingPerson
    {
        private int id;
        private string name;

        /// <summary>
        /// Constructor
        /// </summary>
        public TestingPerson()
        {
        }

        [FieldAlias("id")]
        public int Id
        { 
            get
            { 
                return this.id; 
            } 
            set 
            { 
                this.id = value; 
            } 
        } 

        [FieldAlias("name")]
        public string Name
        { 
            get
            { 
                return this.name; 
            } 
            set 
            { 
                this.name = value; 
            } 
        } 

        /// <summary>
        /// Starts as an empty list, so a new person never returns null here. Only a getter is
        /// exposed, so callers change phones through the list itself.
        /// </summary>
        private IList<TestingPhone> testingPhone = new List<TestingPhone>();
        [FieldAlias("testingPhone")]
        public IList<TestingPhone> TestingPhones
        { 
            get
            { 
                return this.testingPhone; 
            } 
        } 
    }
}

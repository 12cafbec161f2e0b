/*
 * Data access for TestingPerson through a Telerik OpenAccess IObjectScope. Reads query the scope's
 * extent. Save and Delete each begin and commit their own transaction on the scope they are given.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Xml.Linq;
using Telerik.OpenAccess;
using PersistentClasses;
using PersistentClasses.BO;

namespace PersistentClasses.Dal
{
    public class TestingPersonDB
    {
        public TestingPersonDB()
        {
        }
        public static TestingPerson GetItem(int? id, IObjectScope scope)
        {
            // Returns null when no stored person has the given id.
            return scope.Extent<TestingPerson>().Where(o => o.Id.Equals(id)).FirstOrDefault();
        }
        public static TestingPersonList GetList(IObjectScope scope)
        {
            var res = scope.Extent<TestingPerson>().Select(o => o);
            TestingPersonList result = new TestingPersonList();
            // Enumerating the query runs it and copies every result into a new TestingPersonList,
            // so an empty extent gives an empty list.
            foreach (var item in res)
            {
                result.Add(item);
            }
            return result;
        }
        public static void Save(TestingPerson myTestingPerson, IObjectScope scope)
        {
            scope.Transaction.Begin();
            scope.Add(myTestingPerson);
            scope.Transaction.Commit();
        }
        public static void Delete(int? id, IObjectScope scope)
        {
            scope.Transaction.Begin();
            // The lookup runs inside the open transaction; if the id is missing, nothing is
            // removed and the empty transaction still commits.
            TestingPerson item = GetItem(id, scope);
            if (item != null)
            {
                scope.Remove(item);
            }
            scope.Transaction.Commit();
        }
    }
}

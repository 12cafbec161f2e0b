using System;
using System.Data.Common;
using System.IO;
using System.Linq;
using PersistentClasses;
using PersistentClasses.Bll;
using Telerik.OpenAccess;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class PersistentClassesTests
    {
        /// <summary>
        /// Makes backend.db from schema.sql in a new folder and makes that folder current, so that the
        /// connection string "Data Source=backend.db" opens it; returns the folder.
        /// </summary>
        internal static string NewDatabase()
        {
            string schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql"));
            string folder = Path.Combine(Path.GetTempPath(), "backend-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Directory.SetCurrentDirectory(folder);
            using (DbConnection connection = DbProviderFactories.GetFactory("Mono.Data.Sqlite").CreateConnection())
            {
                connection.ConnectionString = "Data Source=backend.db";
                connection.Open();
                DbCommand command = connection.CreateCommand();
                command.CommandText = schema;
                command.ExecuteNonQuery();
            }
            return folder;
        }

        /// <summary>
        /// Saves Ann Lee (ids 1, phones 1 and 2) and Bob Stone (id 2, phone 3), each in a scope of its own.
        /// </summary>
        internal static void SavePeople()
        {
            Save("Ann Lee", "555-0101", "555-0102");
            Save("Bob Stone", "555-0200");
        }

        private static TestingPerson Save(string name, params string[] numbers)
        {
            TestingPerson person = new TestingPerson { Name = name };
            foreach (string number in numbers)
                person.TestingPhones.Add(new TestingPhone { Number = number });
            using (IObjectScope scope = ObjectScopeProvider1.GetNewObjectScope())
                TestingPersonManager.Save(person, scope);
            return person;
        }

        [Fact]
        public void SaveStoresThePersonWithItsPhones()
        {
            NewDatabase();
            TestingPerson saved = Save("Ann Lee", "555-0101", "555-0102");
            Assert.Equal(1, saved.Id);
            Assert.Equal(new[] { 1, 2 }, saved.TestingPhones.Select(p => p.Id));
            using (IObjectScope scope = ObjectScopeProvider1.GetNewObjectScope())
            {
                TestingPerson read = TestingPersonManager.GetItem(1, scope);
                Assert.Equal("Ann Lee", read.Name);
                Assert.Equal(new[] { "555-0101", "555-0102" }, read.TestingPhones.Select(p => p.Number));
                Assert.All(read.TestingPhones, p => Assert.Same(read, p.TestingPerson));
            }
        }

        [Fact]
        public void PersonGetListGivesEveryPerson()
        {
            NewDatabase();
            SavePeople();
            using (IObjectScope scope = ObjectScopeProvider1.GetNewObjectScope())
            {
                Assert.Equal(new[] { "Ann Lee", "Bob Stone" }, TestingPersonManager.GetList(scope).Select(p => p.Name));
                Assert.Equal(new[] { 2, 1 }, TestingPersonManager.GetList(scope).Select(p => p.TestingPhones.Count));
            }
        }

        [Fact]
        public void PersonGetItemFindsByIdOnly()
        {
            NewDatabase();
            SavePeople();
            using (IObjectScope scope = ObjectScopeProvider1.GetNewObjectScope())
            {
                Assert.Equal("Bob Stone", TestingPersonManager.GetItem(2, scope).Name);
                Assert.Same(TestingPersonManager.GetItem(2, scope), TestingPersonManager.GetList(scope)[1]);
            }
        }

        [Fact]
        public void DeleteRemovesThePersonById()
        {
            NewDatabase();
            SavePeople();
            using (IObjectScope scope = ObjectScopeProvider1.GetNewObjectScope())
                TestingPersonManager.Delete(new TestingPerson { Id = 1 }, scope);
            using (IObjectScope scope = ObjectScopeProvider1.GetNewObjectScope())
                Assert.Equal(new[] { "Bob Stone" }, TestingPersonManager.GetList(scope).Select(p => p.Name));
        }

        [Fact]
        public void PhoneGetListGivesEveryPhoneWithItsOwner()
        {
            NewDatabase();
            SavePeople();
            using (IObjectScope scope = ObjectScopeProvider1.GetNewObjectScope())
            {
                Assert.Equal(new[] { "555-0101 Ann Lee", "555-0102 Ann Lee", "555-0200 Bob Stone" },
                    TestingPhoneManager.GetList(scope).Select(p => p.Number + " " + p.TestingPerson.Name));
            }
        }

        [Fact]
        public void PhoneGetItemFindsById()
        {
            NewDatabase();
            SavePeople();
            using (IObjectScope scope = ObjectScopeProvider1.GetNewObjectScope())
            {
                TestingPhone phone = TestingPhoneManager.GetItem(3, scope);
                Assert.Equal("555-0200", phone.Number);
                Assert.Equal("Bob Stone", phone.TestingPerson.Name);
            }
        }

        [Fact]
        public void UnknownOrNullIdsFindNothingAndDeleteNothing()
        {
            NewDatabase();
            SavePeople();
            using (IObjectScope scope = ObjectScopeProvider1.GetNewObjectScope())
            {
                Assert.Null(TestingPersonManager.GetItem(9, scope));
                Assert.Null(TestingPersonManager.GetItem(null, scope));
                Assert.Null(TestingPhoneManager.GetItem(9, scope));
                Assert.Null(TestingPhoneManager.GetItem(null, scope));
                TestingPersonManager.Delete(new TestingPerson { Id = 9 }, scope);
            }
            using (IObjectScope scope = ObjectScopeProvider1.GetNewObjectScope())
            {
                Assert.Equal(2, TestingPersonManager.GetList(scope).Count);
                Assert.Equal(3, TestingPhoneManager.GetList(scope).Count);
            }
        }

        [Fact]
        public void ScopeProvidersShareOneScopeAndOpenANewOneEachCall()
        {
            NewDatabase();
            PersistentClasses.ObjectScopeProvider1.AdjustForDynamicLoad();
            Assert.Same(Database.Get("DatabaseConnection1"), PersistentClasses.ObjectScopeProvider1.Database());
            Assert.Same(PersistentClasses.ObjectScopeProvider1.ObjectScope(), PersistentClasses.ObjectScopeProvider1.ObjectScope());
            using (IObjectScope first = PersistentClasses.ObjectScopeProvider1.GetNewObjectScope())
            using (IObjectScope second = PersistentClasses.ObjectScopeProvider1.GetNewObjectScope())
                Assert.NotSame(first, second);
        }
    }
}

/*
 * xUnit tests that drive TestingPersonManager and TestingPhoneManager against a new SQLite
 * database for each test, and that check what the two ObjectScopeProvider1 classes return.
 * DatabaseTest's constructor builds the database before each test, and Dispose deletes its folder
 * afterwards. The constructor changes the process's current directory, so the assembly attribute
 * turns off parallel runs; otherwise tests would switch each other's folder. Tests that check
 * saved data read it back through a scope other than the one that saved it, so what they see comes
 * from the database.
 */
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
    /// <summary>
    /// Runs each test in a new folder, made current, holding backend.db made from schema.sql, so that the
    /// connection string "Data Source=backend.db" opens it; the folder goes with the test.
    /// </summary>
    public abstract class DatabaseTest : IDisposable
    {
        /// <summary>
        /// A unique folder for each test instance; xUnit makes a new instance for each test, so no
        /// database carries over from one test to the next.
        /// </summary>
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "backend-test-" + Guid.NewGuid().ToString("N"));

        protected DatabaseTest()
        {
            Directory.CreateDirectory(Folder);
            // The folder is made current so that the relative path in "Data Source=backend.db"
            // names the file in this folder.
            Directory.SetCurrentDirectory(Folder);
            // Opening SQLite on a file that does not exist yet creates it; the whole of schema.sql
            // then runs as one command.
            using (DbConnection connection = DbProviderFactories.GetFactory("Mono.Data.Sqlite").CreateConnection())
            {
                connection.ConnectionString = "Data Source=backend.db";
                connection.Open();
                DbCommand command = connection.CreateCommand();
                // schema.sql is taken from the test assembly's folder, because the current
                // directory is now the empty test folder.
                command.CommandText = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql"));
                command.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            // Recursive delete, so backend.db goes with the folder.
            Directory.Delete(Folder, true);
        }

        /// <summary>
        /// Saves Ann Lee (id 1, phones 1 and 2) and Bob Stone (id 2, phone 3), each in a scope of its own.
        /// </summary>
        protected static void SavePeople()
        {
            // The order of these calls fixes the ids that later tests rely on: GetItem(2) is Bob,
            // and phone 3 is Bob's.
            Save("Ann Lee", "555-0101", "555-0102");
            Save("Bob Stone", "555-0200");
        }

        protected static TestingPerson Save(string name, params string[] numbers)
        {
            TestingPerson person = new TestingPerson { Name = name };
            // The phones are only added to the person's list; TestingPersonManager.Save stores
            // them along with the person, as SaveStoresThePersonWithItsPhones checks.
            foreach (string number in numbers)
                person.TestingPhones.Add(new TestingPhone { Number = number });
            // The saving scope is closed before the method returns, so any read that follows goes
            // through a different scope.
            using (IObjectScope scope = ObjectScopeProvider1.GetNewObjectScope())
                TestingPersonManager.Save(person, scope);
            return person;
        }
    }

    public class PersistentClassesTests : DatabaseTest
    {

        [Fact]
        public void SaveStoresThePersonWithItsPhones()
        {
            TestingPerson saved = Save("Ann Lee", "555-0101", "555-0102");
            // On an empty database the person gets id 1, and its phones get ids 1 and 2 in the
            // order they were added.
            Assert.Equal(1, saved.Id);
            Assert.Equal(new[] { 1, 2 }, saved.TestingPhones.Select(p => p.Id));
            using (IObjectScope scope = ObjectScopeProvider1.GetNewObjectScope())
            {
                TestingPerson read = TestingPersonManager.GetItem(1, scope);
                Assert.Equal("Ann Lee", read.Name);
                Assert.Equal(new[] { "555-0101", "555-0102" }, read.TestingPhones.Select(p => p.Number));
                // Each phone's TestingPerson must be the very object that was read, not an equal
                // copy.
                Assert.All(read.TestingPhones, p => Assert.Same(read, p.TestingPerson));
            }
        }

        [Fact]
        public void PersonGetListGivesEveryPerson()
        {
            SavePeople();
            using (IObjectScope scope = ObjectScopeProvider1.GetNewObjectScope())
            {
                Assert.Equal(new[] { "Ann Lee", "Bob Stone" }, TestingPersonManager.GetList(scope).Select(p => p.Name));
                // The counts follow the same order: Ann's two phones, then Bob's one.
                Assert.Equal(new[] { 2, 1 }, TestingPersonManager.GetList(scope).Select(p => p.TestingPhones.Count));
            }
        }

        [Fact]
        public void PersonGetItemFindsByIdOnly()
        {
            SavePeople();
            using (IObjectScope scope = ObjectScopeProvider1.GetNewObjectScope())
            {
                Assert.Equal("Bob Stone", TestingPersonManager.GetItem(2, scope).Name);
                // GetItem and GetList in one scope must give back the same object for id 2, which
                // is second in the list.
                Assert.Same(TestingPersonManager.GetItem(2, scope), TestingPersonManager.GetList(scope)[1]);
            }
        }

        [Fact]
        public void DeleteRemovesThePersonById()
        {
            SavePeople();
            using (IObjectScope scope = ObjectScopeProvider1.GetNewObjectScope())
                TestingPersonManager.Delete(new TestingPerson { Id = 1 }, scope);
            using (IObjectScope scope = ObjectScopeProvider1.GetNewObjectScope())
                Assert.Equal(new[] { "Bob Stone" }, TestingPersonManager.GetList(scope).Select(p => p.Name));
        }

        [Fact]
        public void PhoneGetListGivesEveryPhoneWithItsOwner()
        {
            SavePeople();
            using (IObjectScope scope = ObjectScopeProvider1.GetNewObjectScope())
            {
                // Each owner's name comes from the phone's TestingPerson, loaded together with the
                // phone.
                Assert.Equal(new[] { "555-0101 Ann Lee", "555-0102 Ann Lee", "555-0200 Bob Stone" },
                    TestingPhoneManager.GetList(scope).Select(p => p.Number + " " + p.TestingPerson.Name));
            }
        }

        [Fact]
        public void PhoneGetItemFindsById()
        {
            SavePeople();
            using (IObjectScope scope = ObjectScopeProvider1.GetNewObjectScope())
            {
                TestingPhone phone = GetPhone(3, scope);
                Assert.Equal("555-0200", phone.Number);
                Assert.Equal("Bob Stone", phone.TestingPerson.Name);
            }
        }

        [Fact]
        public void UnknownOrNullIdsFindNothingAndDeleteNothing()
        {
            SavePeople();
            using (IObjectScope scope = ObjectScopeProvider1.GetNewObjectScope())
            {
                Assert.Null(TestingPersonManager.GetItem(9, scope));
                // A null id must give null rather than throw.
                Assert.Null(TestingPersonManager.GetItem(null, scope));
                Assert.Null(GetPhone(9, scope));
                Assert.Null(GetPhone(null, scope));
                // Deleting an unknown id must neither fail nor remove anything; the counts read in
                // the next scope, 2 persons and 3 phones, check this.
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
            BestPracticesMasterPage.ObjectScopeProvider1.AdjustForDynamicLoad();
            PersistentClasses.ObjectScopeProvider1.AdjustForDynamicLoad();
            // Both providers must hand back the same Database instance that Database.Get returns
            // for "DatabaseConnection1".
            Assert.Same(Database.Get("DatabaseConnection1"), BestPracticesMasterPage.ObjectScopeProvider1.Database());
            Assert.Same(Database.Get("DatabaseConnection1"), PersistentClasses.ObjectScopeProvider1.Database());
            // ObjectScope() returns one shared scope per provider, the same object on every call.
            Assert.Same(BestPracticesMasterPage.ObjectScopeProvider1.ObjectScope(), BestPracticesMasterPage.ObjectScopeProvider1.ObjectScope());
            Assert.Same(PersistentClasses.ObjectScopeProvider1.ObjectScope(), PersistentClasses.ObjectScopeProvider1.ObjectScope());
            using (IObjectScope first = BestPracticesMasterPage.ObjectScopeProvider1.GetNewObjectScope())
            using (IObjectScope second = PersistentClasses.ObjectScopeProvider1.GetNewObjectScope())
            {
                // GetNewObjectScope opens a new scope on each call, across the two providers and
                // across repeated calls to one provider.
                Assert.NotSame(first, second);
                Assert.NotSame(first, BestPracticesMasterPage.ObjectScopeProvider1.GetNewObjectScope());
                // A new scope also differs from the shared scope that ObjectScope() returns.
                Assert.NotSame(second, PersistentClasses.ObjectScopeProvider1.ObjectScope());
            }
        }

        /// <summary>
        /// Looks a phone up through the manager, catching what it throws in the test's own frames: under Mono, a
        /// stack overflow that leaves them ends the test host, and the run then passes with the rest unrun.
        /// </summary>
        private static TestingPhone GetPhone(int? id, IObjectScope scope)
        {
            TestingPhone phone = null;
            // Record.Exception turns a throw from GetItem into a value, so Assert.Null fails the
            // test with that exception shown.
            Assert.Null(Record.Exception(() => phone = TestingPhoneManager.GetItem(id, scope)));
            return phone;
        }
    }
}

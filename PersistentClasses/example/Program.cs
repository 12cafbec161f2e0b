/*
 * Runs one persistence operation, chosen by the first argument, against a single object scope from
 * ObjectScopeProvider1: add, list, show and delete for persons, and list or show for phones. Each
 * command prints its result on standard output and returns 0. The scope is disposed when Main
 * leaves the using block. A missing or unknown command falls through the switch, prints the usage
 * line to standard error and returns 2.
 */
using System;
using System.Linq;
using PersistentClasses.Bll;
using Telerik.OpenAccess;

namespace PersistentClasses.Example
{
    /// <summary>
    /// Reaches each public manager method from the command line, on the database that App.config names.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            using (IObjectScope scope = ObjectScopeProvider1.GetNewObjectScope())
            {
                // No arguments gives the empty string, which matches no case and so reaches the
                // usage message.
                switch (args.Length > 0 ? args[0] : "")
                {
                    case "add":
                        TestingPerson person = new TestingPerson { Name = args[1] };
                        // Every argument after the name becomes one phone, in argument order, so
                        // "add Ann 555-0101 555-0102" gives a person with two phones.
                        foreach (string number in args.Skip(2))
                            person.TestingPhones.Add(new TestingPhone { Number = number });
                        TestingPersonManager.Save(person, scope);
                        // The id is printed only after Save, because Save sets it; the tests see 1
                        // for the first person saved.
                        Console.WriteLine(person.Id);
                        return 0;
                    case "list":
                        foreach (TestingPerson item in TestingPersonManager.GetList(scope))
                            Print(item);
                        return 0;
                    case "show":
                        Print(TestingPersonManager.GetItem(int.Parse(args[1]), scope));
                        return 0;
                    case "delete":
                        TestingPerson found = TestingPersonManager.GetItem(int.Parse(args[1]), scope);
                        if (found != null)
                        {
                            TestingPersonManager.Delete(found, scope);
                            // Write, not WriteLine, so that Print ends the same line, for example
                            // "Deleted 1 Ann Lee: 555-0101, 555-0102". An unknown id skips the
                            // delete and prints only "No such person".
                            Console.Write("Deleted ");
                        }
                        Print(found);
                        return 0;
                    case "phones":
                        foreach (TestingPhone item in TestingPhoneManager.GetList(scope))
                            Print(item);
                        return 0;
                    case "phone":
                        Print(TestingPhoneManager.GetItem(int.Parse(args[1]), scope));
                        return 0;
                }
            }
            // Reached only when no case returned, after the scope has been disposed.
            Console.Error.WriteLine("usage: Example.exe add NAME NUMBER... | list | show ID | delete ID | phones | phone ID");
            return 2;
        }

        private static void Print(TestingPerson person)
        {
            // A null person, which GetItem gives for an unknown id, prints a fixed message.
            // Otherwise this prints the id, the name, and the phone numbers joined by commas.
            Console.WriteLine(person == null ? "No such person"
                : person.Id + " " + person.Name + ": " + string.Join(", ", person.TestingPhones.Select(p => p.Number)));
        }

        private static void Print(TestingPhone phone)
        {
            // Prints the id, the number and the owner's name in parentheses, for example "3
            // 555-0200 (Bob Stone)", or "(no owner)" when the phone has no person.
            Console.WriteLine(phone == null ? "No such phone"
                : phone.Id + " " + phone.Number + " (" + (phone.TestingPerson == null ? "no owner" : phone.TestingPerson.Name) + ")");
        }
    }
}

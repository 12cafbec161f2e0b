/*
 * Keeps a single static provider that holds the OpenAccess database and one shared object scope,
 * each opened on first use. Database and ObjectScope open them under the connection name
 * DatabaseConnection1, while GetNewObjectScope returns a separate scope on every call. If
 * AdjustForDynamicLoad runs first, it opens the database with configuration built in memory that
 * names this assembly.
 */
using System;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Util;
using System.Xml;

namespace BestPracticesMasterPage
{
    public class ObjectScopeProvider1 : IObjectScopeProvider, IObjectContextProvider
    {
        #region members
        private Database myDatabase;
        private IObjectScope myScope;
        /// <summary>
        /// This is created on first use by whichever static method runs first.
        /// </summary>
        private static ObjectScopeProvider1 theObjectScopeProvider1;
        #endregion

        #region methods
        public static void AdjustForDynamicLoad()
        {  
            if(theObjectScopeProvider1 == null) theObjectScopeProvider1 = new ObjectScopeProvider1();
            // This has no effect once the database is open, for example after a Database() call,
            // so it only matters if it runs before any other access.
            if(theObjectScopeProvider1.myDatabase == null)
            {
            string configAssemblyString = @"<openaccess><references><reference assemblyname='PLACEHOLDER' configrequired='True'/></references></openaccess>";
            System.Reflection.Assembly theAssembly = theObjectScopeProvider1.GetType().Assembly;
            // The placeholder is replaced with this assembly's simple name, so the reference names
            // the assembly that contains the provider.
            configAssemblyString = configAssemblyString.Replace("PLACEHOLDER", theAssembly.GetName().Name);
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.LoadXml(configAssemblyString);
            theObjectScopeProvider1.myDatabase = Telerik.OpenAccess.Database.Get("DatabaseConnection1", xmldoc.DocumentElement, new System.Reflection.Assembly[] { theAssembly });
            }
        }

        public static Database Database()
        {
            if(theObjectScopeProvider1 == null) theObjectScopeProvider1 = new ObjectScopeProvider1();
            if(theObjectScopeProvider1.myDatabase == null) theObjectScopeProvider1.myDatabase = Telerik.OpenAccess.Database.Get("DatabaseConnection1");
            return theObjectScopeProvider1.myDatabase;
        }
        public static IObjectScope ObjectScope()
        {
            // Called for its side effects: afterwards the provider exists and the database is
            // open, so the field access below is not null.
            Database();
            // The shared scope is cached after the first call, and every later caller gets the
            // same instance.
            if(theObjectScopeProvider1.myScope == null) theObjectScopeProvider1.myScope = GetNewObjectScope();
            return theObjectScopeProvider1.myScope; 
        }
        public static IObjectScope GetNewObjectScope()
        {
            // Nothing is cached here, so each call returns a new scope that the caller must
            // dispose, as ScopeHolder does.
            return Database().GetObjectScope();
        }
        #endregion

    }
}

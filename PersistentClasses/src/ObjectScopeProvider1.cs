/*
 * Holds one lazily created, shared provider that caches an OpenAccess Database for the connection
 * named DatabaseConnection1, plus one long-lived object scope taken from it. Database() creates
 * the provider and fetches the database on first use. ObjectScope() goes through Database() and
 * then caches a single scope, while GetNewObjectScope() hands out a fresh scope on every call.
 */
using Telerik.OpenAccess;


namespace PersistentClasses 
{
	public class ObjectScopeProvider1 : Telerik.OpenAccess.Util.IObjectScopeProvider, Telerik.OpenAccess.Util.IObjectContextProvider
	{
		private Database myDatabase;
		private IObjectScope myScope;
		private static ObjectScopeProvider1 theObjectScopeProvider1 = null;

		public ObjectScopeProvider1()
		{
		}		

		/// <summary>
		/// This only takes effect if it runs before the first Database() or ObjectScope() call,
		/// because both keep a database that is already set. It builds a configuration naming this
		/// assembly and passes that configuration and the assembly itself to Database.Get.
		/// </summary>
		public static void AdjustForDynamicLoad()
		{			
			if (theObjectScopeProvider1 == null)
				theObjectScopeProvider1 = new ObjectScopeProvider1();	
			
			if (theObjectScopeProvider1.myDatabase == null)
			{				
			    string configData = @"<openaccess><references><reference assemblyname='PLACEHOLDER' configrequired='True'/></references></openaccess>";
			    System.Reflection.Assembly me = theObjectScopeProvider1.GetType().Assembly;
			    configData = configData.Replace("PLACEHOLDER", me.GetName().Name);
			    System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			    doc.LoadXml(configData);
				theObjectScopeProvider1.myDatabase = Telerik.OpenAccess.Database.Get(@"DatabaseConnection1", doc.DocumentElement, new System.Reflection.Assembly[] {me});
			}		
		}

		public static Database Database()
		{
			if (theObjectScopeProvider1 == null)
				theObjectScopeProvider1 = new ObjectScopeProvider1();	
			if (theObjectScopeProvider1.myDatabase == null)
				theObjectScopeProvider1.myDatabase = Telerik.OpenAccess.Database.Get("DatabaseConnection1");
			return theObjectScopeProvider1.myDatabase;
		}

		public static IObjectScope ObjectScope()
		{
			// Called first so that theObjectScopeProvider1 is non-null before its myScope is read
			// on the next line.
			Database();

			if (theObjectScopeProvider1.myScope == null)
				theObjectScopeProvider1.myScope = GetNewObjectScope();			
			return theObjectScopeProvider1.myScope;
		}
		
		public static IObjectScope GetNewObjectScope()
		{
			return Database().GetObjectScope();
		}
	}
}

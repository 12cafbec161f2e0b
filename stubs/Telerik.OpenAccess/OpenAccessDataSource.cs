// Stand-in for the Telerik.OpenAccess data source control, written from this site's page alone: its
// select lists every stored object of TypeName, read through a new scope of the ObjectContextProvider type.
using System;
using System.Collections;
using System.Web.Compilation;
using System.Web.UI;

namespace Telerik.OpenAccess
{
    public class OpenAccessDataSource : DataSourceControl
    {
        /// <summary>
        /// The type of the scope provider, whose static GetNewObjectScope opens the scope.
        /// </summary>
        public string ObjectContextProvider { get; set; }

        /// <summary>
        /// The persistent class to list.
        /// </summary>
        public string TypeName { get; set; }

        protected override DataSourceView GetView(string viewName)
        {
            return new OpenAccessDataSourceView(this, viewName);
        }

        private class OpenAccessDataSourceView : DataSourceView
        {
            private readonly OpenAccessDataSource owner;

            public OpenAccessDataSourceView(OpenAccessDataSource owner, string viewName) : base(owner, viewName)
            {
                this.owner = owner;
            }

            protected override IEnumerable ExecuteSelect(DataSourceSelectArguments arguments)
            {
                Type provider = BuildManager.GetType(owner.ObjectContextProvider, true);
                using (ObjectScope scope = (ObjectScope)provider.GetMethod("GetNewObjectScope").Invoke(null, null))
                    return scope.Load(BuildManager.GetType(owner.TypeName, true), null, null);
            }
        }
    }
}

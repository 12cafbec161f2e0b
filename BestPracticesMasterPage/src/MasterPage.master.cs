/*
 * Master page that opens its own object scope when it is created, hands that scope to content
 * pages through the Scope property, and disposes it together with the page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Util;

namespace BestPracticesMasterPage
{
    public partial class ScopeHolder : System.Web.UI.MasterPage
    {
        /// <summary>
        /// Each master-page instance gets a new scope rather than the one cached by
        /// ObjectScopeProvider1.ObjectScope.
        /// </summary>
        private IObjectScope scope = ObjectScopeProvider1.GetNewObjectScope();
    
        public IObjectScope Scope
        {
            get { return scope; }
            set { scope = value; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        #region IDisposable Members
        public override void Dispose()
        {
            // Whatever scope the field holds at this point is disposed, including one assigned
            // through the setter.
            scope.Dispose();
            base.Dispose();
        }
        #endregion

    }
}

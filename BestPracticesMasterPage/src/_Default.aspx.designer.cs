namespace BestPracticesMasterPage
{

    public partial class _Default
    {
        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager1;

        protected global::Telerik.Web.UI.RadTextBox RadTextBox1;

        protected global::Telerik.Web.UI.RadComboBox RadComboBox1;

        protected global::Telerik.Web.UI.RadGrid RadGrid1;

        protected global::Telerik.OpenAccess.OpenAccessDataSource OpenAccessDataSource1;
    }
}

/*
 * Content page that works through the object scope owned by its master page. On the first request
 * it renames the first person inside a transaction, writes each person's name and phone numbers
 * into the text box, and binds the first person's phones to the grid. Choosing a person in the
 * combo box binds the grid to that person's phones.
 */
using System;
using PersistentClasses;
using Telerik.OpenAccess;

namespace BestPracticesMasterPage
{

    public partial class _Default : System.Web.UI.Page
    {
        private ScopeHolder myScopeHolder;
        private IObjectScope cachedScope;

           protected void Page_Init(object sender, EventArgs e)
        {
            // The cast is done in Page_Init so the scope is cached before Page_Load and event
            // handlers run; it throws if the page uses another master.
            myScopeHolder = (ScopeHolder)this.Master;
            cachedScope = myScopeHolder.Scope;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Skipped on postback, so the rename and the text building run only on the initial
            // request.
            if (!this.Page.IsPostBack)
            {
                cachedScope.Transaction.Begin();
                PersistentClasses.BO.TestingPersonList list = PersistentClasses.Bll.TestingPersonManager.GetList(cachedScope);
                // This throws if the list is empty; the new name is stored when the transaction
                // commits.
                list[0].Name = "John Doe";
                cachedScope.Transaction.Commit();
                foreach (TestingPerson item in list)
                {
                    RadTextBox1.Text = RadTextBox1.Text + item.Name.ToString() + ":\n";
                    foreach (TestingPhone phone in item.TestingPhones)
                    {
                        RadTextBox1.Text = RadTextBox1.Text + "  " + phone.Number + "\n";
                    }
                }
                RadGrid1.DataSource = list[0].TestingPhones;
                RadGrid1.DataBind();
            }
        }

        protected void RadComboBox1_SelectedIndexChanged(object o, Telerik.Web.UI.RadComboBoxSelectedIndexChangedEventArgs e)
        {
            // The selected value must parse as an integer person id, or int.Parse throws.
            int personId = int.Parse(RadComboBox1.SelectedValue);

            // The lookup runs on the master's scope without beginning a transaction.
            RadGrid1.DataSource = PersistentClasses.Bll.TestingPersonManager.GetItem(personId, cachedScope).TestingPhones;
            RadGrid1.DataBind();
        }

    }
}

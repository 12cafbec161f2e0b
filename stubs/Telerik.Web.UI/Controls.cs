// Stand-in for the Telerik.Web.UI controls, written from this site's page alone: the plain ASP.NET
// controls under the names that the page declares.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    public class RadScriptManager : Control
    {
    }

    public class RadTextBox : TextBox
    {
    }

    public class RadGrid : GridView
    {
    }

    public class RadComboBoxSelectedIndexChangedEventArgs : EventArgs
    {
    }

    public delegate void RadComboBoxSelectedIndexChangedEventHandler(object sender, RadComboBoxSelectedIndexChangedEventArgs e);

    /// <summary>
    /// A drop-down list whose SelectedIndexChanged hands its handlers RadComboBoxSelectedIndexChangedEventArgs.
    /// </summary>
    public class RadComboBox : DropDownList
    {
        public new event RadComboBoxSelectedIndexChangedEventHandler SelectedIndexChanged;

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (SelectedIndexChanged != null)
                SelectedIndexChanged(this, new RadComboBoxSelectedIndexChangedEventArgs());
        }
    }
}

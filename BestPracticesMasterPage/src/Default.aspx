<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" CodeBehind="_Default.aspx.cs" Inherits="BestPracticesMasterPage._Default" %>
<%@ Register TagPrefix="telerik" Namespace="Telerik.Web.UI" Assembly="Telerik.Web.UI" %>
<%@ Register TagPrefix="telerik" Namespace="Telerik.OpenAccess" Assembly="Telerik.OpenAccess" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
    <telerik:RadTextBox ID="RadTextBox1" runat="server" TextMode="MultiLine" Rows="10" Columns="40" />
    <telerik:RadComboBox ID="RadComboBox1" runat="server" AutoPostBack="true" DataSourceID="OpenAccessDataSource1"
        DataTextField="Name" DataValueField="Id" OnSelectedIndexChanged="RadComboBox1_SelectedIndexChanged" />
    <telerik:RadGrid ID="RadGrid1" runat="server" />
    <telerik:OpenAccessDataSource ID="OpenAccessDataSource1" runat="server" TypeName="PersistentClasses.TestingPerson"
        ObjectContextProvider="BestPracticesMasterPage.ObjectScopeProvider1" />
</asp:Content>

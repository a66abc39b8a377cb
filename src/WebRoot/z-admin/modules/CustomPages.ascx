<%@ Control Language="C#" AutoEventWireup="true" Inherits="z_admin_modules_CustomPages" CodeBehind="CustomPages.ascx.cs" %>
<%@ Register Src="RichTextBox.ascx" TagPrefix="z" TagName="RichTextBox" %>
<h2>Custom pages</h2>
<asp:DropDownList ID="ddlPages" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlPages_SelectedIndexChanged" /><br />
Title<br /><asp:TextBox ID="tboxTitle" runat="server" Width="400" />
<asp:CheckBox ID="cbShowTitle" runat="server" Text="Show title" /><br />
URL alias<br /><asp:TextBox ID="tboxURLName" runat="server" Width="400" /><br />
Group<br /><asp:TextBox ID="tbGroupName" runat="server" Width="400" /><br />
Order number<br /><asp:TextBox ID="tbOrderID" runat="server" Width="60" /><br />
Template<br /><asp:DropDownList ID="ddlTemplate" runat="server" /><br />
Permission<br /><asp:DropDownList ID="ddlPermissions" runat="server" /><br />
Text<br /><z:RichTextBox ID="tboxText" runat="server" /><br />
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
<asp:Button ID="btnAdd" runat="server" Text="Add" OnClick="btnAdd_Click" />
<asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" />

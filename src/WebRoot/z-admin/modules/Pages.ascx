<%@ Control Language="C#" AutoEventWireup="true" Inherits="z_admin_modules_Pages" CodeBehind="Pages.ascx.cs" %>
<%@ Register Src="RichTextBox.ascx" TagPrefix="z" TagName="RichTextBox" %>
<h2>Pages</h2>
<asp:DropDownList ID="ddlPages" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlPages_SelectedIndexChanged" />
<asp:ImageButton ID="btnUp" runat="server" ImageUrl="~/z-admin/images/up.svg" AlternateText="Up" ToolTip="Move up" OnClick="btnUp_Click" />
<asp:ImageButton ID="btnDown" runat="server" ImageUrl="~/z-admin/images/down.svg" AlternateText="Down" ToolTip="Move down" OnClick="btnDown_Click" />
<span id="status_message" runat="server" class="info-area" visible="false">Order saved.</span><br />
Title<br /><asp:TextBox ID="tboxTitle" runat="server" Width="400" /><br />
Long title<br /><asp:TextBox ID="tbLongTitle" runat="server" Width="400" /><br />
URL name<br /><asp:TextBox ID="tboxURLName" runat="server" Width="400" /><br />
Template<br /><asp:DropDownList ID="ddlTemplate" runat="server" /><br />
Text<br /><z:RichTextBox ID="tboxText" runat="server" /><br />
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
<asp:Button ID="btnAdd" runat="server" Text="Add as new page" OnClick="btnAdd_Click" />
<asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" />

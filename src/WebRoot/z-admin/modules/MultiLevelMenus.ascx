<%@ Control Language="C#" AutoEventWireup="true" Inherits="z_admin_modules_MultiLevelMenus" CodeBehind="MultiLevelMenus.ascx.cs" %>
<%@ Register Src="RichTextBox.ascx" TagPrefix="z" TagName="RichTextBox" %>
<%@ Register Assembly="Geekees.Common.Controls" Namespace="Geekees.Common.Controls" TagPrefix="ct" %>
<h2>Multi-level menus</h2>
<div class="info-area">Click a page to edit it; a new page is added under the selected one. Drag a page onto another to move it under it, or onto its upper or lower edge to move it before or after it.</div>
<ct:ASTreeView ID="MainMenu" runat="server" OnOnSelectedNodeChanged="MainMenu_OnSelectedNodeChanged" />
<asp:Button ID="btnDragDrop" runat="server" OnClick="btnDragDrop_Click" style="display:none" />
<br />
Title<br /><asp:TextBox ID="tboxTitle" runat="server" Width="400" /><br />
Long title<br /><asp:TextBox ID="tbLongTitle" runat="server" Width="400" /><br />
URL name<br /><asp:TextBox ID="tboxURLName" runat="server" Width="400" /><br />
Template<br /><asp:DropDownList ID="ddlTemplate" runat="server" /><br />
Permission<br /><asp:DropDownList ID="ddlPermissions" runat="server" /><br />
<asp:CheckBox ID="cbEnableClick" runat="server" Text="Clickable" Checked="true" /><br />
<asp:CheckBox ID="cbRedirect" runat="server" Text="Redirect to" />
<asp:TextBox ID="tbRedirect" runat="server" Width="300" /><br />
Text<br /><z:RichTextBox ID="tboxText" runat="server" /><br />
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
<asp:Button ID="btnAdd" runat="server" Text="Add as new page" OnClick="btnAdd_Click" />
<asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" />

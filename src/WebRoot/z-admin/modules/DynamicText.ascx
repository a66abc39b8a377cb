<%@ Control Language="C#" AutoEventWireup="true" Inherits="z_admin_modules_DynamicText" CodeBehind="DynamicText.ascx.cs" %>
<h2>Dynamic text</h2>
Dynamic text<br />
<asp:DropDownList ID="ddlText" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlText_SelectedIndexChanged" /><br />
Name<br /><asp:TextBox ID="tbName" runat="server" Width="400" /><br />
Cache<br />
<asp:DropDownList ID="ddlCache" runat="server">
    <asp:ListItem Text="None" Value="0" />
    <asp:ListItem Text="1 minute" Value="60" />
    <asp:ListItem Text="5 minutes" Value="300" />
    <asp:ListItem Text="15 minutes" Value="900" />
    <asp:ListItem Text="1 hour" Value="3600" />
</asp:DropDownList><br />
Code (the body of a user control)<br /><asp:TextBox ID="tbCode" runat="server" TextMode="MultiLine" Rows="15" Width="600" /><br />
<asp:Button ID="btnAdd" runat="server" Text="Add" OnClick="btnAdd_Click" />
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
<asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" />
<asp:Button ID="btnPreview" runat="server" Text="Preview" OnClick="btnPreview_Click" />

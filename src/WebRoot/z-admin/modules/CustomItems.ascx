<%@ Control Language="C#" AutoEventWireup="true" Inherits="z_admin_modules_CustomItems" CodeBehind="CustomItems.ascx.cs" %>
<h2>Custom items</h2>
Items<br />
<asp:DropDownList ID="ddlCustomItems" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCustomItems_SelectedIndexChanged" /><br />
Name<br /><asp:TextBox ID="tbName" runat="server" Width="400" /><br />
Cache<br />
<asp:DropDownList ID="ddlCache" runat="server">
    <asp:ListItem Text="None" Value="0" />
    <asp:ListItem Text="1 minute" Value="60" />
    <asp:ListItem Text="5 minutes" Value="300" />
    <asp:ListItem Text="15 minutes" Value="900" />
    <asp:ListItem Text="1 hour" Value="3600" />
</asp:DropDownList><br />
Using (namespaces)<br /><asp:TextBox ID="tbUsing" runat="server" TextMode="MultiLine" Rows="3" Width="600" /><br />
Code (binds the repeater rptItems)<br /><asp:TextBox ID="tbCode" runat="server" TextMode="MultiLine" Rows="10" Width="600" /><br />
Header template<br /><asp:TextBox ID="tbHeader" runat="server" TextMode="MultiLine" Rows="3" Width="600" /><br />
Item template<br /><asp:TextBox ID="tbItem" runat="server" TextMode="MultiLine" Rows="4" Width="600" /><br />
Alternating item template<br /><asp:TextBox ID="tbAltItem" runat="server" TextMode="MultiLine" Rows="4" Width="600" /><br />
Separator template<br /><asp:TextBox ID="tbSeparator" runat="server" TextMode="MultiLine" Rows="2" Width="600" /><br />
Footer template<br /><asp:TextBox ID="tbFooter" runat="server" TextMode="MultiLine" Rows="3" Width="600" /><br />
<asp:Button ID="btnAdd" runat="server" Text="Add" OnClick="btnAdd_Click" />
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
<asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" />
<asp:Button ID="btnPreview" runat="server" Text="Preview" OnClick="btnPreview_Click" />

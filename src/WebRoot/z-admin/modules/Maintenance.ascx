<%@ Control Language="C#" AutoEventWireup="true" Inherits="z_admin_modules_Maintenance" CodeBehind="Maintenance.ascx.cs" %>
<%@ Register Src="RichTextBox.ascx" TagPrefix="z" TagName="RichTextBox" %>
<h2>Maintenance</h2>
<asp:CheckBox ID="cbEnable" runat="server" Text="Site in maintenance mode" /><br />
Content<br /><z:RichTextBox ID="tbContent" runat="server" /><br />
CSS<br /><asp:TextBox ID="tbCss" runat="server" TextMode="MultiLine" Rows="8" Width="600" /><br />
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />

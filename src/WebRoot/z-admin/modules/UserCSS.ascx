<%@ Control Language="C#" AutoEventWireup="true" Inherits="z_admin_modules_UserCSS" CodeBehind="UserCSS.ascx.cs" %>
<h2>User CSS</h2>
<asp:TextBox ID="tbCSS" runat="server" TextMode="MultiLine" Rows="20" Width="600" /><br />
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />

<%@ Control Language="C#" AutoEventWireup="true" Inherits="z_admin_modules_StartPage" CodeBehind="StartPage.ascx.cs" %>
<%@ Register Src="RichTextBox.ascx" TagPrefix="z" TagName="RichTextBox" %>
<h2>Start page</h2>
Title<br /><asp:TextBox ID="tboxTitle" runat="server" Width="400" />
<asp:CheckBox ID="cbShowTitle" runat="server" Text="Show title" /><br />
Text<br /><z:RichTextBox ID="tboxText" runat="server" /><br />
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />

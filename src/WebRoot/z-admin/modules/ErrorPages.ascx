<%@ Control Language="C#" AutoEventWireup="true" Inherits="z_admin_modules_ErrorPages" CodeBehind="ErrorPages.ascx.cs" %>
<%@ Register Src="RichTextBox.ascx" TagPrefix="z" TagName="RichTextBox" %>
<h2>Error pages</h2>
<asp:CheckBox ID="cbEnable" runat="server" Text="Enable custom error pages" /><br />
Status code<br />
<asp:DropDownList ID="ddlCode" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCode_SelectedIndexChanged" />
<asp:Literal ID="litDescription" runat="server" /><br />
Content<br /><z:RichTextBox ID="tbContent" runat="server" /><br />
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />

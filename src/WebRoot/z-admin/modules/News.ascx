<%@ Control Language="C#" AutoEventWireup="true" Inherits="z_admin_modules_News" CodeBehind="News.ascx.cs" %>
<%@ Register Src="RichTextBox.ascx" TagPrefix="z" TagName="RichTextBox" %>
<h2>News</h2>
News<br />
<asp:DropDownList ID="ddlNews" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlNews_SelectedIndexChanged" Width="400" /><br />
Title<br /><asp:TextBox ID="tboxTitle" runat="server" Width="400" /><br />
Date<br /><asp:TextBox ID="tboxDate" runat="server" Width="120" /><br />
Text<br /><z:RichTextBox ID="tboxText" runat="server" /><br />
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
<asp:Button ID="btnAdd" runat="server" Text="Add as new" OnClick="btnAdd_Click" />
<asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" />

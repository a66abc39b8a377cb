<%@ Page Language="C#" AutoEventWireup="true" Inherits="z_admin_modules_XmlContentCode" CodeBehind="XmlContentCode.aspx.cs" %>
<!DOCTYPE html>
<html>
<head><title>Code</title><style type="text/css"><%= Manoli.Utils.CSharpFormat.HtmlFormat.CssString %></style></head>
<body><asp:Literal ID="litCode" runat="server" /></body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="z_admin_modules_XmlContentPreview" CodeBehind="XmlContentPreview.aspx.cs" %>
<!DOCTYPE html>
<html>
<head><title>Preview</title></head>
<body><asp:Literal ID="litPreview" runat="server" /></body>
</html>

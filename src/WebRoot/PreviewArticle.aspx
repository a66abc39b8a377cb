<%@ Page Language="C#" AutoEventWireup="true" Inherits="PreviewArticle" CodeBehind="PreviewArticle.aspx.cs" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Article preview</title>
</head>
<body style="font-family: Arial, sans-serif; font-size: 14px; margin: 20px">
    <div style="color: #888"><asp:Literal ID="litColumn" runat="server" /></div>
    <asp:Literal ID="litTitle" runat="server" />
    <div style="color: #555"><asp:Literal ID="litAuthor" runat="server" /> <asp:Literal ID="litDate" runat="server" /></div>
    <div><asp:Literal ID="litText" runat="server" /></div>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="PreviewItems" CodeBehind="PreviewItems.aspx.cs" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Preview</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:PlaceHolder ID="phPreview" runat="server" />
    </form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="z_admin_modules_Upload" CodeBehind="Upload.aspx.cs" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Upload</title>
</head>
<body style="font-family: Arial, sans-serif; font-size: 13px; margin: 5px">
    <form id="form1" runat="server" enctype="multipart/form-data">
        <asp:FileUpload ID="fuFile" runat="server" />
        <asp:Button ID="btnUpload" runat="server" Text="Upload" OnClick="btnUpload_Click" />
    </form>
</body>
</html>

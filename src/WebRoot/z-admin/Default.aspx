<%@ Page Language="C#" AutoEventWireup="true" Inherits="z_admin_Default" CodeBehind="Default.aspx.cs" ValidateRequest="false" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>z-admin</title>
    <link rel="stylesheet" href="../node_modules/jquery-ui-dist/jquery-ui.min.css" />
    <script src="../node_modules/jquery/dist/jquery.min.js"></script>
    <script src="../node_modules/jquery-ui-dist/jquery-ui.min.js"></script>
    <script src="../node_modules/ckeditor4/ckeditor.js"></script>
    <style>
        body { font-family: Arial, sans-serif; font-size: 13px; margin: 0; }
        #menu { float: left; width: 190px; padding: 10px; background: #eef2f7; min-height: 100vh; }
        #menu a { display: block; padding: 3px 0; color: #1b5a9e; text-decoration: none; }
        #menu a.selected { font-weight: bold; }
        #menu h4 { margin: 12px 0 4px; }
        #module { margin-left: 220px; padding: 10px; display: flow-root; }
        fieldset { margin-bottom: 10px; }
        .info-area { background: #ffffe0; padding: 5px; margin: 5px 0; }
    </style>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <div id="menu">
            <h3>z-admin</h3>
            <asp:Literal ID="litMenu" runat="server" />
        </div>
        <div id="module">
            <asp:PlaceHolder ID="phModule" runat="server" />
        </div>
    </form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="AddModuleToTemplate" CodeBehind="AddModuleToTemplate.aspx.cs" ValidateRequest="false" %>
<%@ Register Src="RichTextBox.ascx" TagPrefix="z" TagName="RichTextBox" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Add module</title>
    <link rel="stylesheet" href="../../node_modules/jquery-ui-dist/jquery-ui.min.css" />
    <script src="../../node_modules/jquery/dist/jquery.min.js"></script>
    <script src="../../node_modules/jquery-ui-dist/jquery-ui.min.js"></script>
    <script src="../../node_modules/ckeditor4/ckeditor.js"></script>
    <style>
        body { font-family: Arial, sans-serif; font-size: 13px; margin: 0; }
        .ui-tabs .ui-tabs-panel { padding: 8px; }
    </style>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <div id="addtabs">
            <ul>
                <li><a href="#tModule">Module</a></li>
                <li><a href="#tEmbed">Embed</a></li>
                <li><a href="#tHtml">HTML</a></li>
                <li><a href="#tScript">Script</a></li>
                <li><a href="#tPage">Page link</a></li>
                <li><a href="#tGallery">Gallery</a></li>
            </ul>
            <div id="tModule">
                <asp:DropDownList ID="ddlModules" runat="server" />
                <asp:Button ID="btnAddModule" runat="server" Text="Add" OnClick="btnAddModule_Click" />
            </div>
            <div id="tEmbed">
                <asp:DropDownList ID="ddlEmbedModule" runat="server" onchange="showChoice()" />
                <table>
                    <tr data-for="Download Files"><td>Path</td><td><asp:DropDownList ID="ddlDownloadPaths" runat="server" /></td></tr>
                    <tr data-for="XML Content"><td>Content</td><td><asp:DropDownList ID="ddlXmlContent" runat="server" /></td></tr>
                    <tr data-for="Contact Detail"><td>Contact</td><td><asp:DropDownList ID="ddlContactDetail" runat="server" /></td></tr>
                    <tr data-for="Contacts List"><td>List</td><td><asp:DropDownList ID="ddlContactsList" runat="server" /></td></tr>
                    <tr data-for="Comment Box"><td>Comment box</td><td><asp:DropDownList ID="ddlCommentBox" runat="server" /></td></tr>
                    <tr data-for="YouTube"><td>Playlist</td><td><asp:DropDownList ID="ddlYouTube" runat="server" /></td></tr>
                    <tr data-for="HTML Snippet"><td>Snippet</td><td><asp:DropDownList ID="ddlHtmlSnippet" runat="server" /></td></tr>
                    <tr data-for="Wrapper"><td>Wrapper</td><td><asp:DropDownList ID="ddlWrapper" runat="server" /></td></tr>
                    <tr data-for="Articles List"><td>List</td><td><asp:DropDownList ID="ddlArticlesList" runat="server" /></td></tr>
                    <tr data-for="Dynamic Text"><td>Text</td><td><asp:DropDownList ID="ddlDT" runat="server" /></td></tr>
                    <tr data-for="Random Image"><td>Image</td><td><asp:DropDownList ID="ddlRandomImage" runat="server" /></td></tr>
                    <tr data-for="Custom Items"><td>Items</td><td><asp:DropDownList ID="ddlCI" runat="server" /></td></tr>
                    <tr data-for="Tweets"><td>Widget</td><td><asp:DropDownList ID="ddlTweets" runat="server" /></td></tr>
                    <tr data-for="RSS Feeds"><td>Feed</td><td><asp:DropDownList ID="ddlRss" runat="server" /></td></tr>
                </table>
                <asp:Button ID="btnAddEmbed" runat="server" Text="Add" OnClick="btnAddEmbed_Click" />
            </div>
            <div id="tHtml">
                <z:RichTextBox ID="tbHtml" runat="server" />
                <asp:Button ID="btnAddHtml" runat="server" Text="Add" OnClick="btnAddHtml_Click" />
            </div>
            <div id="tScript">
                <asp:TextBox ID="tbJavascript" runat="server" TextMode="MultiLine" Rows="10" Width="560" /><br />
                <asp:Button ID="btnAddScript" runat="server" Text="Add" OnClick="btnAddScript_Click" />
            </div>
            <div id="tPage">
                <table>
                    <tr><td>Custom page</td><td><asp:DropDownList ID="ddlUserPage" runat="server" /></td></tr>
                    <tr><td>Link title</td><td><asp:TextBox ID="tbUPTitle" runat="server" /></td></tr>
                    <tr><td>CSS class</td><td><asp:TextBox ID="tbUPCss" runat="server" /></td></tr>
                    <tr><td>Render as</td><td><asp:DropDownList ID="ddlUPRender" runat="server">
                        <asp:ListItem Text="Link" /><asp:ListItem Text="List item" />
                        <asp:ListItem Text="Div" /><asp:ListItem Text="Button" />
                    </asp:DropDownList></td></tr>
                </table>
                <asp:Button ID="btnAddUserPage" runat="server" Text="Add" OnClick="btnAddUserPage_Click" />
            </div>
            <div id="tGallery">
                <asp:DropDownList ID="ddlGallery" runat="server" />
                <asp:Button ID="btnAddGallery" runat="server" Text="Add" OnClick="btnAddGallery_Click" />
            </div>
        </div>
    </form>
    <script type="text/javascript">
        // only the list of the chosen embed module is shown
        function showChoice() {
            var chosen = $("[id$='ddlEmbedModule'] option:selected").text();
            $('#tEmbed tr[data-for]').each(function () { $(this).toggle(chosen.indexOf($(this).data('for')) > -1); });
        }
        $(function () {
            $('#addtabs').tabs();
            showChoice();
        });
    </script>
</body>
</html>

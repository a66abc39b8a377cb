<%@ Control Language="C#" AutoEventWireup="true" Inherits="z_admin_modules_AppTheme" CodeBehind="AppTheme.ascx.cs" %>
<h2>Theme</h2>
<fieldset><legend>Theme</legend>
    <asp:DropDownList ID="ddlThemes" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlThemes_SelectedIndexChanged" />
    <asp:ImageButton ID="btnRemove" runat="server" ImageUrl="~/z-admin/images/remove.svg" AlternateText="Remove theme"
        ToolTip="Remove theme" OnClick="btnRemove_Click" OnClientClick="return confirm('Remove the selected theme?');" />
    <input type="button" value="Add theme (ZIP)" onclick="themeUpload('add')" />
    <input type="button" value="Update theme (ZIP)" onclick="themeUpload('update')" />
    <asp:Button ID="btnBindThemes" runat="server" OnClick="btnBindThemes_Click" style="display:none" /><br />
    <div id="themeUploadBox" style="display:none"><iframe id="themeUploadFrame" style="width:500px;height:90px;border:0"></iframe></div>
    Default template<br />
    <asp:DropDownList ID="ddlTemplate" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTemplate_SelectedIndexChanged" />
    <asp:Button ID="btnSetTheme" runat="server" Text="Use this theme and template" OnClick="btnSetTheme_Click" />
</fieldset>
<fieldset id="fsPages" runat="server"><legend>Templates of special pages</legend>
    <table>
        <tr><td>Start page</td><td><asp:DropDownList ID="ddlStartPage" runat="server" /></td></tr>
        <tr><td>Pages</td><td><asp:DropDownList ID="ddlPages" runat="server" /></td></tr>
        <tr><td>Custom page</td><td><asp:DropDownList ID="ddlCustomPage" runat="server" /></td></tr>
        <tr><td>Columns</td><td><asp:DropDownList ID="ddlColumns" runat="server" /></td></tr>
        <tr><td>Detail</td><td><asp:DropDownList ID="ddlDetail" runat="server" /></td></tr>
        <tr><td>News</td><td><asp:DropDownList ID="ddlNews" runat="server" /></td></tr>
        <tr><td>Search</td><td><asp:DropDownList ID="ddlSearch" runat="server" /></td></tr>
        <tr><td>Error page</td><td><asp:DropDownList ID="ddlErrorPage" runat="server" /></td></tr>
    </table>
</fieldset>
<fieldset><legend>zadmin.css</legend>
    <asp:TextBox ID="tbCSS" runat="server" TextMode="MultiLine" Rows="15" Width="600" /><br />
    <asp:Button ID="btnReset" runat="server" Text="Reset to default" OnClick="btnReset_Click" />
</fieldset>
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
<script type="text/javascript">
    // Upload.aspx saves the ZIP and posts back btnBindThemes, which extracts it
    function themeUpload(mode) {
        var theme = document.querySelector("[id$='ddlThemes']").value;
        document.getElementById('themeUploadFrame').src = 'modules/Upload.aspx?type=theme&mode=' + mode +
            '&theme=' + encodeURIComponent(theme) + '&bind=' + encodeURIComponent('<%= btnBindThemes.UniqueID %>');
        document.getElementById('themeUploadBox').style.display = 'block';
    }
</script>

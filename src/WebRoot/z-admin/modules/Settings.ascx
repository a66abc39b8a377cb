<%@ Control Language="C#" AutoEventWireup="true" Inherits="z_admin_modules_Settings" CodeBehind="Settings.ascx.cs" %>
<h2>Settings</h2>
<fieldset><legend>Page</legend>
    Title prefix<br /><asp:TextBox ID="tbTitle" runat="server" Width="400" /><br />
    Author<br /><asp:TextBox ID="tbAuthor" runat="server" Width="400" /><br />
    Keywords<br /><asp:TextBox ID="tbKeywords" runat="server" Width="400" /><br />
    Description<br /><asp:TextBox ID="tbDescription" runat="server" Width="400" TextMode="MultiLine" Rows="3" /><br />
    Refresh<br />
    <asp:DropDownList ID="ddlRefresh" runat="server">
        <asp:ListItem Text="None" Value="" />
        <asp:ListItem Text="30 seconds" Value="30" />
        <asp:ListItem Text="1 minute" Value="60" />
        <asp:ListItem Text="5 minutes" Value="300" />
        <asp:ListItem Text="10 minutes" Value="600" />
    </asp:DropDownList>
</fieldset>
<fieldset><legend>Included scripts</legend>
    <asp:ListBox ID="lbScripts" runat="server" Rows="4" Width="400" /><br />
    <input type="text" id="tbNewScript" style="width:300px" />
    <input type="button" value="Add" onclick="includeAdd('lbScripts','tbNewScript','hfScripts')" />
    <input type="button" value="Remove" onclick="includeRemove('lbScripts','hfScripts')" />
    <asp:HiddenField ID="hfScripts" runat="server" /><br />
    <asp:CheckBox ID="cbDisableScriptCaching" runat="server" Text="Disable script caching" />
</fieldset>
<fieldset><legend>Included styles</legend>
    <asp:ListBox ID="lbStyles" runat="server" Rows="4" Width="400" /><br />
    <input type="text" id="tbNewStyle" style="width:300px" />
    <input type="button" value="Add" onclick="includeAdd('lbStyles','tbNewStyle','hfStyles')" />
    <input type="button" value="Remove" onclick="includeRemove('lbStyles','hfStyles')" />
    <asp:HiddenField ID="hfStyles" runat="server" /><br />
    <asp:CheckBox ID="cbDisableStyleCaching" runat="server" Text="Disable style caching" />
</fieldset>
<fieldset><legend>Other</legend>
    <asp:CheckBox ID="cbMinimizeViewState" runat="server" Text="Minimize view state" /><br />
    <asp:CheckBox ID="cbFriendlyUrl" runat="server" Text="Friendly URLs" /><br />
    Embedded scripts<br /><asp:TextBox ID="tbEmbededScripts" runat="server" TextMode="MultiLine" Rows="5" Width="400" />
</fieldset>
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
<script type="text/javascript">
    // the list shows the ';'-list of its hidden field; only the hidden field is saved
    function includeField(id) { return document.querySelector("[id$='" + id + "']"); }
    function includeShow(listId, hfId) {
        var lb = includeField(listId), items = includeField(hfId).value.split(';');
        lb.options.length = 0;
        for (var i = 0; i < items.length; i++)
            if (items[i].length > 0) lb.options.add(new Option(items[i], items[i]));
    }
    function includeAdd(listId, tbId, hfId) {
        var v = document.getElementById(tbId).value.replace(/;/g, '').trim();
        if (v.length == 0) return;
        var hf = includeField(hfId);
        hf.value = hf.value.length > 0 ? hf.value + ';' + v : v;
        document.getElementById(tbId).value = '';
        includeShow(listId, hfId);
    }
    function includeRemove(listId, hfId) {
        var lb = includeField(listId), kept = [];
        for (var i = 0; i < lb.options.length; i++)
            if (!lb.options[i].selected) kept.push(lb.options[i].value);
        includeField(hfId).value = kept.join(';');
        includeShow(listId, hfId);
    }
    includeShow('lbScripts', 'hfScripts');
    includeShow('lbStyles', 'hfStyles');
</script>

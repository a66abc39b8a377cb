<%@ Control Language="C#" AutoEventWireup="true" Inherits="z_admin_modules_AppLayoutModuleManager" CodeBehind="AppLayoutModuleManager.ascx.cs" %>
<table><tr>
    <td><asp:ListBox ID="lbModules" runat="server" Rows="5" Width="400" /></td>
    <td>
        <input type="button" value="Add" style="width:70px" onclick="<%= ScriptName %>_open()" /><br />
        <asp:Button ID="btnRemove" runat="server" Text="Remove" Width="70" OnClick="btnRemove_Click" /><br />
        <asp:Button ID="btnUp" runat="server" Text="Up" Width="70" OnClick="btnUp_Click" /><br />
        <asp:Button ID="btnDown" runat="server" Text="Down" Width="70" OnClick="btnDown_Click" />
        <asp:Button ID="btnAdded" runat="server" OnClick="btnAdded_Click" style="display:none" />
    </td>
</tr></table>
<div id="<%= ScriptName %>_box" style="display:none">
    <iframe id="<%= ScriptName %>_frame" style="width:100%;height:420px;border:1px solid #ccc"></iframe>
</div>
<script type="text/javascript">
    function <%= ScriptName %>_open() {
        document.getElementById('<%= ScriptName %>_frame').src = 'modules/AddModuleToTemplate.aspx?scriptname=<%= ScriptName %>';
        document.getElementById('<%= ScriptName %>_box').style.display = 'block';
    }
    // AddModuleToTemplate calls it on its parent once Session["module-to-add"] is set
    function <%= ScriptName %>() { __doPostBack('<%= btnAdded.UniqueID %>', ''); }
</script>

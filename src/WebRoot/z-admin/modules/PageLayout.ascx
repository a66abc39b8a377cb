<%@ Control Language="C#" AutoEventWireup="true" Inherits="z_admin_modules_PageLayout" CodeBehind="PageLayout.ascx.cs" %>
<h2>Page layout</h2>
Theme: <b><asp:Literal ID="litThemeName" runat="server" /></b>
<fieldset id="fsTemplate" runat="server"><legend>Template</legend>
    <asp:DropDownList ID="ddlTemplate" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTemplate_SelectedIndexChanged" />
    <input type="button" id="btnCopySettings" runat="server" value="Copy to other templates"
        onclick="if (!confirm('Copy the modules of this template\'s parts to the parts of the same name in every other template?')) return;"
        onserverclick="btnCopySettings_ServerClick" />
</fieldset>
<asp:PlaceHolder ID="phParts" runat="server" />
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
<script type="text/javascript">
    $(function () { $('#tabs').tabs(); });
</script>

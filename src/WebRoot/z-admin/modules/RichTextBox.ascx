<%@ Control Language="C#" AutoEventWireup="true" Inherits="z_admin_modules_RichTextBox" CodeBehind="RichTextBox.ascx.cs" %>
<asp:TextBox ID="tbText" runat="server" TextMode="MultiLine" CssClass="richtextbox" Rows="15" Columns="80" />
<script type="text/javascript">
    function initCkEditor() {
        if (typeof CKEDITOR == 'undefined') return;
        CKEDITOR.config.versionCheck = false;
        var boxes = document.querySelectorAll('textarea.richtextbox');
        for (var i = 0; i < boxes.length; i++)
            if (!CKEDITOR.instances[boxes[i].id]) CKEDITOR.replace(boxes[i].id);
    }
    window.addEventListener('load', initCkEditor);
</script>

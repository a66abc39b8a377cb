<%@ Control Language="C#" AutoEventWireup="true" Inherits="z_admin_modules_Articles" CodeBehind="Articles.ascx.cs" %>
<%@ Register Src="RichTextBox.ascx" TagPrefix="z" TagName="RichTextBox" %>
<h2>Articles</h2>
Article<br />
<asp:DropDownList ID="ddlArticles" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlArticles_SelectedIndexChanged" Width="400" />
<asp:CheckBox ID="cbPublished" runat="server" Text="Published" />
<fieldset><legend>Article</legend>
    Heading<br /><asp:TextBox ID="tbHeading" runat="server" Width="400" /><br />
    Title<br /><asp:TextBox ID="tboxTitle" runat="server" Width="400" /><br />
    Column<br /><asp:DropDownList ID="ddlColumns" runat="server" /><br />
    Date<br /><asp:TextBox ID="tboxDate" runat="server" Width="120" /><br />
    Thumbnail<br /><asp:DropDownList ID="ddlThumbnail" runat="server" />
    <input type="button" value="Upload thumbnail" onclick="articleUpload('thumb')" /><br />
    Author<br /><asp:DropDownList ID="ddlAuthor" runat="server" />
    alias <asp:TextBox ID="tbAlias" runat="server" /><br />
    <asp:CheckBox ID="cbShowTitle" runat="server" Text="Show title" />
    <asp:CheckBox ID="cbShowAuthor" runat="server" Text="Show author" />
    <asp:CheckBox ID="cbShowDate" runat="server" Text="Show date" />
    <asp:CheckBox ID="cbTitleLinkable" runat="server" Text="Title links to the article" /><br />
    Read more text<br /><asp:TextBox ID="tbReadMore" runat="server" /><br />
    Image<br /><asp:DropDownList ID="ddlImage" runat="server" />
    <input type="button" value="Upload image" onclick="articleUpload('image')" /><br />
    <iframe id="ifUpload" style="display:none; width:500px; height:70px; border:1px solid #ccc"></iframe>
</fieldset>
<asp:PlaceHolder ID="phKeysValues" runat="server">
<fieldset><legend>Keys and values</legend>
    <table>
        <tr><td><asp:TextBox ID="tboxKey1" runat="server" /></td><td><asp:TextBox ID="tboxValue1" runat="server" Width="300" /></td></tr>
        <tr><td><asp:TextBox ID="tboxKey2" runat="server" /></td><td><asp:TextBox ID="tboxValue2" runat="server" Width="300" /></td></tr>
        <tr><td><asp:TextBox ID="tboxKey3" runat="server" /></td><td><asp:TextBox ID="tboxValue3" runat="server" Width="300" /></td></tr>
        <tr><td><asp:TextBox ID="tboxKey4" runat="server" /></td><td><asp:TextBox ID="tboxValue4" runat="server" Width="300" /></td></tr>
        <tr><td><asp:TextBox ID="tboxKey5" runat="server" /></td><td><asp:TextBox ID="tboxValue5" runat="server" Width="300" /></td></tr>
    </table>
</fieldset>
</asp:PlaceHolder>
<asp:PlaceHolder ID="phSummary" runat="server">
Summary<br /><asp:TextBox ID="tboxSummary" runat="server" TextMode="MultiLine" Rows="3" Width="400" /><br />
</asp:PlaceHolder>
Text<br /><z:RichTextBox ID="tboxText" runat="server" /><br />
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
<asp:Button ID="btnAdd" runat="server" Text="Add as new" OnClick="btnAdd_Click" />
<asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" />
<asp:Button ID="btnPreview" runat="server" Text="Preview" OnClick="btnPreview_Click" />
<asp:Button ID="btnBindImages" runat="server" Text="Bind images" OnClick="btnBindImages_Click" style="display:none" />
<script type="text/javascript">
    // Upload.aspx saves the picture, then posts back btnBindImages
    function articleUpload(type) {
        var f = document.getElementById('ifUpload');
        f.src = '<%= ResolveUrl("~/z-admin/modules/Upload.aspx") %>?type=' + type + '&bind=' + encodeURIComponent('<%= btnBindImages.UniqueID %>');
        f.style.display = 'block';
    }
</script>

<%@ Control Language="C#" AutoEventWireup="true" Inherits="z_admin_modules_XmlContent" CodeBehind="XmlContent.ascx.cs" %>
<h2>XML content</h2>
<fieldset><legend>Content</legend>
    <asp:DropDownList ID="ddlPaths" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlPaths_SelectedIndexChanged" />
    Name <asp:TextBox ID="tbPathName" runat="server" Width="250" />
    <asp:Button ID="btnAdd" runat="server" Text="Add" OnClick="btnAdd_Click" />
    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
    <asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" />
</fieldset>
<div id="xmltabs">
    <ul>
        <li><a href="#xmltab0">XML file</a></li>
        <li><a href="#xmltab1">XSLT</a></li>
        <li><a href="#xmltab2">Upload</a></li>
        <li><a href="#xmltab3">XML from URL</a></li>
    </ul>
    <div id="xmltab0">
        <asp:DropDownList ID="ddlXml" runat="server" AutoPostBack="true" OnSelectedIndexChanged="previewXmlData" />
        <asp:Button ID="btnDeleteXML" runat="server" Text="Delete file" OnClick="btnDeleteXML_Click" /><br />
        File name <asp:TextBox ID="tbXmlFile" runat="server" Width="250" /> <asp:Literal ID="litXMLFile" runat="server" /><br />
        <asp:TextBox ID="tbEditXML" runat="server" TextMode="MultiLine" Rows="12" Width="100%" /><br />
        <asp:Button ID="btnSaveXML" runat="server" Text="Save XML" OnClick="btnSaveXML_Click" />
    </div>
    <div id="xmltab1">
        <asp:DropDownList ID="ddlXslt" runat="server" AutoPostBack="true" OnSelectedIndexChanged="previewData" />
        <asp:Button ID="btnDeleteXSL" runat="server" Text="Delete file" OnClick="btnDeleteXSL_Click" /><br />
        File name <asp:TextBox ID="tbXslFile" runat="server" Width="250" /> <asp:Literal ID="litXSL" runat="server" /><br />
        <asp:TextBox ID="tbEditXsl" runat="server" TextMode="MultiLine" Rows="12" Width="100%" /><br />
        <asp:Button ID="btnSaveXsl" runat="server" Text="Save XSLT" OnClick="btnSaveXsl_Click" />
    </div>
    <div id="xmltab2">
        XML file <asp:FileUpload ID="fuXML" runat="server" />
        <asp:Button ID="btnUploadXML" runat="server" Text="Upload" OnClick="btnUploadXML_Click" /><br />
        XSLT file <asp:FileUpload ID="fuXsl" runat="server" />
        <asp:Button ID="btnUploadXSL" runat="server" Text="Upload" OnClick="btnUploadXSL_Click" />
    </div>
    <div id="xmltab3">
        Web Service URL <asp:TextBox ID="tbXmlURL" runat="server" Width="400" />
        <asp:Button ID="btnGetXMLUrl" runat="server" Text="Get XML" OnClick="btnGetXMLUrl_Click" />
        <div class="info-area">The XML is read from the URL and transformed by the selected XSLT.</div>
    </div>
</div>
<h3>Preview</h3>
<iframe id="ifrPreview" runat="server" style="width:100%;height:220px;border:1px solid #ccc"></iframe>
<h3>Code</h3>
<iframe id="ifrCode" runat="server" style="width:100%;height:220px;border:1px solid #ccc"></iframe>
<script type="text/javascript">
    $(function () { $('#xmltabs').tabs({ active: <%= GetSelectedXMLTab() %> }); });
</script>

<%@ Control Language="C#" AutoEventWireup="true" Inherits="z_admin_modules_Contacts" CodeBehind="Contacts.ascx.cs" %>
<h2>Contacts</h2>
<asp:Button ID="btnContacts" runat="server" Text="Contacts" OnClick="btnContacts_Click" />
<asp:Button ID="btnCategories" runat="server" Text="Categories" OnClick="btnCategories_Click" />
<asp:Button ID="btnContactForm" runat="server" Text="Contact form" OnClick="btnContactForm_Click" />
<asp:PlaceHolder ID="phContacts" runat="server">
<fieldset><legend>Contact</legend>
    <asp:DropDownList ID="ddlContact" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlContact_SelectedIndexChanged" /><br />
    Name<br /><asp:TextBox ID="tbName" runat="server" Width="300" /><br />
    Alias<br /><asp:TextBox ID="tbAlias" runat="server" Width="300" /><br />
    Category<br /><asp:DropDownList ID="ddlCategory" runat="server" /><br />
    <asp:CheckBox ID="cbPublished" runat="server" Text="Published" /><br />
    Image<br /><asp:DropDownList ID="ddlImage" runat="server" /><br />
    Position<br /><asp:TextBox ID="tbPosition" runat="server" Width="300" /><br />
    E-mail<br /><asp:TextBox ID="tbEmail" runat="server" Width="300" />
    <asp:CheckBox ID="cbShowEmail" runat="server" Text="Show e-mail" /><br />
    Address<br /><asp:TextBox ID="tbAddress" runat="server" Width="300" /><br />
    City<br /><asp:TextBox ID="tbCity" runat="server" Width="300" /><br />
    State<br /><asp:TextBox ID="tbState" runat="server" Width="300" /><br />
    Postal code<br /><asp:TextBox ID="tbPostal" runat="server" Width="300" /><br />
    Country<br /><asp:TextBox ID="tbCountry" runat="server" Width="300" /><br />
    Telephone<br /><asp:TextBox ID="tbTelephone" runat="server" Width="300" /><br />
    Fax<br /><asp:TextBox ID="tbFax" runat="server" Width="300" /><br />
    Skype<br /><asp:TextBox ID="tbSkype" runat="server" Width="300" /><br />
    Twitter<br /><asp:TextBox ID="tbTwitter" runat="server" Width="300" /><br />
    Facebook<br /><asp:TextBox ID="tbFacebook" runat="server" Width="300" /><br />
    LinkedIn<br /><asp:TextBox ID="tbLinkedin" runat="server" Width="300" /><br />
    Website<br /><asp:TextBox ID="tbWebsite" runat="server" Width="300" /><br />
    <asp:CheckBox ID="cbContactForm" runat="server" Text="Show contact form" /><br />
    Other<br /><asp:TextBox ID="tbOther" runat="server" TextMode="MultiLine" Rows="4" Width="400" /><br />
    Sort fields<br /><asp:TextBox ID="tbSort1" runat="server" Width="95" />
    <asp:TextBox ID="tbSort2" runat="server" Width="95" />
    <asp:TextBox ID="tbSort3" runat="server" Width="95" /><br />
    Date<br /><asp:TextBox ID="tbDate" runat="server" Width="120" />
</fieldset>
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
<asp:Button ID="btnAdd" runat="server" Text="Add" OnClick="btnAdd_Click" />
<asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="phCategories" runat="server">
<fieldset><legend>Category</legend>
    <asp:DropDownList ID="ddlCatCategory" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCatCategory_SelectedIndexChanged" /><br />
    Name<br /><asp:TextBox ID="tbCatName" runat="server" Width="300" /><br />
    E-mail<br /><asp:TextBox ID="tbCatEmail" runat="server" Width="300" />
    <asp:CheckBox ID="cbFormatEmail" runat="server" Text="Format e-mail" /><br />
    Address<br /><asp:TextBox ID="tbCatAddress" runat="server" Width="300" /><br />
    City<br /><asp:TextBox ID="tbCatCity" runat="server" Width="300" /><br />
    State<br /><asp:TextBox ID="tbCatState" runat="server" Width="300" /><br />
    Postal code<br /><asp:TextBox ID="tbCatPostal" runat="server" Width="300" /><br />
    Country<br /><asp:TextBox ID="tbCatCountry" runat="server" Width="300" /><br />
    Telephone<br /><asp:TextBox ID="tbCatPhone" runat="server" Width="300" /><br />
    Fax<br /><asp:TextBox ID="tbCatFax" runat="server" Width="300" /><br />
    Website<br /><asp:TextBox ID="tbCatWebsite" runat="server" Width="300" />
    <asp:CheckBox ID="cbFormatWebsite" runat="server" Text="Format website" />
</fieldset>
<asp:Button ID="btnSaveCategory" runat="server" Text="Save" OnClick="btnSaveCategory_Click" />
<asp:Button ID="btnAddCategory" runat="server" Text="Add" OnClick="btnAddCategory_Click" />
<asp:Button ID="btnDeleteCategory" runat="server" Text="Delete" OnClick="btnDeleteCategory_Click" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="phContactForm" runat="server">
<fieldset><legend>Contact form</legend>
    Name label<br /><asp:TextBox ID="tbCFName" runat="server" Width="300" /><br />
    E-mail label<br /><asp:TextBox ID="tbCFEmail" runat="server" Width="300" /><br />
    Subject label<br /><asp:TextBox ID="tbCFSubject" runat="server" Width="300" /><br />
    Message label<br /><asp:TextBox ID="tbCFMessage" runat="server" Width="300" /><br />
    Button text<br /><asp:TextBox ID="tbCFButton" runat="server" Width="300" /><br />
    Banned subjects<br /><asp:TextBox ID="tbCFBannedSubjects" runat="server" TextMode="MultiLine" Rows="3" Width="400" /><br />
    Banned e-mails<br /><asp:TextBox ID="tbCFBannedEmails" runat="server" TextMode="MultiLine" Rows="3" Width="400" /><br />
    Banned messages<br /><asp:TextBox ID="tbCFBannedMessages" runat="server" TextMode="MultiLine" Rows="3" Width="400" /><br />
    <asp:CheckBox ID="cbEmailCheck" runat="server" Text="Check e-mail address" />
</fieldset>
<asp:Button ID="btnSaveContactForm" runat="server" Text="Save" OnClick="btnSaveContactForm_Click" />
</asp:PlaceHolder>

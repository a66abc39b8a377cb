/*
 * Drives the contacts module's three panels, contacts, categories and the contact form definition,
 * through the scripted browser, switching between them with the panel buttons. Each test posts a
 * form and checks the alert text. It then reloads the module with a fresh GET and reselects the
 * entry, so the compared values come from what was stored rather than from the form just posted.
 * Checkboxes are read by whether their control name is among the fields the browser would post.
 */
using System.Linq;
using Xunit;

[Collection("site")]
public class ContactsTests
{
    /// <summary>
    /// Shared fixture of the "site" collection, passed in by xUnit.
    /// </summary>
    private readonly Site site;
    public ContactsTests(Site site) { this.site = site; }

    /// <summary>
    /// Maps an option's visible text to its value; First throws when no option has that text, which
    /// fails the test at that step, and it takes the first match when several share the text.
    /// </summary>
    static string Value(Browser b, string list, string text)
    {
        return b.Options(list).First(o => o.Text == text).Value;
    }

    [Fact]
    public void ContactIsAddedShownSavedAndDeleted()
    {
        var b = site.NewBrowser();
        b.Get("z-admin/Default.aspx?m=contacts");
        // A category is created first in the categories panel so the contact can be filed under
        // it; the contacts button then brings back the contact fields, with the new category
        // listed in ddlCategory.
        b.Click("btnCategories");
        b["tbCatName"] = "Family5";
        b.Click("btnAddCategory");
        b.Click("btnContacts");
        string category = Value(b, "ddlCategory", "Family5");

        b["tbName"] = "Ann5";
        b["tbAlias"] = "Ann Smith";
        b["ddlCategory"] = category;
        b["ddlImage"] = "blank.gif";
        b["tbEmail"] = "ann@example.com";
        b.Check("cbShowEmail", true);
        b.Check("cbPublished", false);
        b["tbCity"] = "Oslo";
        b["tbDate"] = "2024-05-17";
        b.Click("btnAdd");
        Assert.Equal(new[] { "Contact Added!" }, b.Alerts());

        // A fresh GET drops the posted form, so the values below come from the stored contact once
        // it is selected again.
        b.Get("z-admin/Default.aspx?m=contacts");
        b["ddlContact"] = Value(b, "ddlContact", "Ann5");
        b.Click("ddlContact");
        Assert.Equal("Ann Smith", b["tbAlias"]);
        Assert.Equal(category, b["ddlCategory"]);
        Assert.Equal("blank.gif", b["ddlImage"]);
        Assert.Equal("ann@example.com", b["tbEmail"]);
        // The two boxes were set to opposite states, so mixing up the two flags fails one of these
        // checks.
        Assert.True(b.Fields.ContainsKey(b.ControlName("cbShowEmail")));
        Assert.False(b.Fields.ContainsKey(b.ControlName("cbPublished")));
        Assert.Equal("Oslo", b["tbCity"]);
        // The date typed year first comes back as month/day/year.
        Assert.Equal("05/17/2024", b["tbDate"]);

        b["tbCity"] = "Bergen";
        b.Click("btnSave");
        Assert.Equal(new[] { "Contact Saved!" }, b.Alerts());
        // Reloading again checks both the changed city and that the untouched alias survived the
        // save.
        b.Get("z-admin/Default.aspx?m=contacts");
        b["ddlContact"] = Value(b, "ddlContact", "Ann5");
        b.Click("ddlContact");
        Assert.Equal("Bergen", b["tbCity"]);
        Assert.Equal("Ann Smith", b["tbAlias"]);

        // Delete acts on the contact still selected after the reload.
        b.Click("btnDelete");
        Assert.Equal(new[] { "Contact deleted!" }, b.Alerts());
        Assert.DoesNotContain(b.Options("ddlContact"), o => o.Text == "Ann5");
    }

    [Fact]
    public void ContactNameWithSpaceOrDuplicateIsRefused()
    {
        var b = site.NewBrowser();
        b.Get("z-admin/Default.aspx?m=contacts");
        b["tbName"] = "Bob5";
        b.Click("btnAdd");
        Assert.Equal(new[] { "Contact Added!" }, b.Alerts());

        // A space in the name is refused; only part of the message text is pinned, through
        // Contains on the first alert.
        b["tbName"] = "Bob 6";
        b.Click("btnAdd");
        Assert.Contains("English alphabet letters and numbers", b.Alerts()[0]);
        // The same name in lower case is refused as a duplicate, so the lookup ignores case, and
        // Single confirms just one such contact remains.
        b["tbName"] = "bob5";
        b.Click("btnAdd");
        Assert.Equal(new[] { "This Contact name already exists." }, b.Alerts());
        Assert.Single(b.Options("ddlContact"), o => o.Text.ToLower() == "bob5");
    }

    [Fact]
    public void CategoryIsAddedSavedAndDeleted()
    {
        var b = site.NewBrowser();
        b.Get("z-admin/Default.aspx?m=contacts");
        b.Click("btnCategories");
        b["tbCatName"] = "Office5";
        b["tbCatEmail"] = "office@example.com";
        // Left unchecked, so after the reload its name must be missing from the posted fields.
        b.Check("cbFormatEmail", false);
        b["tbCatCity"] = "Oslo";
        b["tbCatAddress"] = "Main street 1";
        b["tbCatPhone"] = "555-0100";
        b.Click("btnAddCategory");
        Assert.Equal(new[] { "Category Added!" }, b.Alerts());

        // After the GET the categories panel has to be opened again before its list can be used.
        b.Get("z-admin/Default.aspx?m=contacts");
        b.Click("btnCategories");
        b["ddlCatCategory"] = Value(b, "ddlCatCategory", "Office5");
        b.Click("ddlCatCategory");
        Assert.Equal("office@example.com", b["tbCatEmail"]);
        Assert.False(b.Fields.ContainsKey(b.ControlName("cbFormatEmail")));
        Assert.Equal("Oslo", b["tbCatCity"]);
        Assert.Equal("Main street 1", b["tbCatAddress"]);
        Assert.Equal("555-0100", b["tbCatPhone"]);

        // A rename and a new website in one save; the list must keep the renamed category
        // selected.
        b["tbCatName"] = "Office6";
        b["tbCatWebsite"] = "example.com";
        b.Click("btnSaveCategory");
        Assert.Equal(new[] { "Category Saved!" }, b.Alerts());
        Assert.Equal("example.com", b["tbCatWebsite"]);
        Assert.Equal("Office6", b.Options("ddlCatCategory").Single(o => o.Selected).Text);

        b.Click("btnDeleteCategory");
        Assert.Equal(new[] { "Category Deleted!" }, b.Alerts());
        // The prefix "Office" covers both the old and the new name.
        Assert.DoesNotContain(b.Options("ddlCatCategory"), o => o.Text.StartsWith("Office"));
    }

    [Fact]
    public void ContactFormIsSavedAndShownAgain()
    {
        var b = site.NewBrowser();
        b.Get("z-admin/Default.aspx?m=contacts");
        // The contact form panel holds the field labels, button text and banned lists, all read
        // back after a fresh GET to show they were stored.
        b.Click("btnContactForm");
        b["tbCFName"] = "Your name";
        b["tbCFEmail"] = "Your e-mail";
        b["tbCFSubject"] = "Subject";
        b["tbCFMessage"] = "Message";
        b["tbCFButton"] = "Send";
        b["tbCFBannedSubjects"] = "casino";
        b["tbCFBannedEmails"] = "spam@example.com";
        b["tbCFBannedMessages"] = "viagra";
        b.Check("cbEmailCheck", false);
        b.Click("btnSaveContactForm");
        Assert.Equal(new[] { "Contact Form definition saved!" }, b.Alerts());

        b.Get("z-admin/Default.aspx?m=contacts");
        b.Click("btnContactForm");
        Assert.Equal("Your name", b["tbCFName"]);
        Assert.Equal("Your e-mail", b["tbCFEmail"]);
        Assert.Equal("Subject", b["tbCFSubject"]);
        Assert.Equal("Message", b["tbCFMessage"]);
        Assert.Equal("Send", b["tbCFButton"]);
        Assert.Equal("casino", b["tbCFBannedSubjects"]);
        Assert.Equal("spam@example.com", b["tbCFBannedEmails"]);
        Assert.Equal("viagra", b["tbCFBannedMessages"]);
        // The unchecked box stays unchecked after the reload.
        Assert.False(b.Fields.ContainsKey(b.ControlName("cbEmailCheck")));
    }
}

/*
 * Tests the custom items and dynamic text modules: adding, saving, reselecting and deleting
 * entries, refusing taken names, and previewing code that the site runs. Open loads a module in a
 * new browser and, when the given name is in the list, selects that entry through its postback.
 * Each reopen therefore reads stored values instead of the form just posted. Preview buttons
 * answer with a script that opens a preview page; the tests then fetch that page from a separate
 * browser and look for the rendered output.
 */
using System;
using System.Linq;
using Xunit;

[Collection("site")]
public class CustomItemsTests
{
    private readonly Site site;
    /// <summary>
    /// Shared fixture of the "site" collection, passed in by xUnit.
    /// </summary>
    public CustomItemsTests(Site site) { this.site = site; }

    /// <summary>
    /// FirstOrDefault yields a default element when nothing matches, and its Text is null, so a
    /// null or unlisted name leaves the page as first loaded; only a match sets the list and clicks
    /// it.
    /// </summary>
    Browser Open(string module, string list, string name = null)
    {
        var b = site.NewBrowser();
        b.Get("z-admin/Default.aspx?m=" + module);
        var o = b.Options(list).FirstOrDefault(x => x.Text == name);
        if (o.Text != null) { b[list] = o.Value; b.Click(list); }
        return b;
    }

    [Fact]
    public void CustomItemsAreAddedSavedAndDeleted()
    {
        string name = "items-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        var b = Open("customitems", "ddlCustomItems");
        // A new form starts with a code template that already binds rptItems.
        Assert.Contains("rptItems.DataBind();", b["tbCode"]);
        b["tbName"] = name;
        b["tbHeader"] = "<ul>";
        b.Click("btnAdd");
        Assert.Equal(new[] { "Items added!" }, b.Alerts());
        // After the add the new entry is the selected one, and the following save acts on it.
        Assert.Contains(b.Options("ddlCustomItems"), o => o.Text == name && o.Selected);

        b["tbName"] = name + "-2";
        b["ddlCache"] = "300";
        b["tbFooter"] = "</ul>";
        b.Click("btnSave");
        Assert.Equal(new[] { "Items saved!" }, b.Alerts());

        // Reopening by the new name checks that the rename took and that the cache, header and
        // footer were stored.
        b = Open("customitems", "ddlCustomItems", name + "-2");
        Assert.Equal("300", b["ddlCache"]);
        Assert.Equal("<ul>", b["tbHeader"]);
        Assert.Equal("</ul>", b["tbFooter"]);
        b.Click("btnDelete");
        Assert.Equal(new[] { "Items deleted!" }, b.Alerts());
        Assert.DoesNotContain(b.Options("ddlCustomItems"), o => o.Text.StartsWith(name));
    }

    [Fact]
    public void CustomItemsWithATakenNameAreRefused()
    {
        string name = "dup-items-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        var b = Open("customitems", "ddlCustomItems");
        b["tbName"] = name;
        b.Click("btnAdd");
        // The upper-case copy is refused as taken, so the check ignores case; name is all lower
        // case, so ToLower finds the one surviving entry.
        b["tbName"] = name.ToUpper();
        b.Click("btnAdd");
        Assert.Equal(new[] { "Items name must be unique!" }, b.Alerts());
        Assert.Single(b.Options("ddlCustomItems"), o => o.Text.ToLower() == name);
    }

    [Fact]
    public void CustomItemsPreviewShowsTheBoundRepeater()
    {
        var b = Open("customitems", "ddlCustomItems");
        b["tbUsing"] = "using System.Linq;";
        // Range(1, 3) binds row1, row2 and row3 as item, alternating item and item, with the
        // separator between each pair.
        b["tbCode"] = "void Page_Load(object s, EventArgs e) { rptItems.DataSource = Enumerable.Range(1, 3).Select(i => \"row\" + i); rptItems.DataBind(); }";
        b["tbHeader"] = "<ul id='preview-list'>";
        b["tbItem"] = "<li><%# Container.DataItem %></li>";
        b["tbAltItem"] = "<li class='alt'><%# Container.DataItem %></li>";
        b["tbSeparator"] = "<!--sep-->";
        b["tbFooter"] = "</ul>";
        b.Click("btnPreview");
        Assert.Contains("window.open('../PreviewItems.aspx'", b.Html);

        // A separate browser fetches the preview page; newlines are removed because only the order
        // of the markup is compared.
        string html = site.NewBrowser().Get("PreviewItems.aspx");
        Assert.Contains("<ul id='preview-list'><li>row1</li><!--sep--><li class='alt'>row2</li><!--sep--><li>row3</li></ul>",
            html.Replace("\n", ""));

        // Range(7, 1) yields row7 alone, so the second preview has no separator and no alternating
        // item, which shows it was rebuilt from the new code.
        b["tbCode"] = b["tbCode"].Replace("Range(1, 3)", "Range(7, 1)");
        b.Click("btnPreview");
        Assert.Contains("<ul id='preview-list'><li>row7</li></ul>", site.NewBrowser().Get("PreviewItems.aspx").Replace("\n", ""));
    }

    [Fact]
    public void DynamicTextIsAddedSavedAndDeleted()
    {
        string name = "text-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        var b = Open("dynamictext", "ddlText");
        // The dynamic text template starts with a call to Today() inside an expression block.
        Assert.Contains("<%= Today() %>", b["tbCode"]);
        b["tbName"] = name;
        b["tbCode"] = "Hello <%= 1 + 1 %>";
        b.Click("btnAdd");
        Assert.Equal(new[] { "Dynamic Text added!" }, b.Alerts());
        Assert.Contains(b.Options("ddlText"), o => o.Text == name && o.Selected);

        b["ddlCache"] = "3600";
        b["tbCode"] = "Bye <%= 2 + 2 %>";
        b.Click("btnSave");
        Assert.Equal(new[] { "Dynamic Text saved!" }, b.Alerts());

        b = Open("dynamictext", "ddlText", name);
        Assert.Equal("3600", b["ddlCache"]);
        Assert.Equal("Bye <%= 2 + 2 %>", b["tbCode"]);
        b.Click("btnDelete");
        Assert.Equal(new[] { "Dynamic Text deleted!" }, b.Alerts());
        Assert.DoesNotContain(b.Options("ddlText"), o => o.Text == name);
    }

    [Fact]
    public void DynamicTextWithATakenNameIsRefused()
    {
        string name = "dup-text-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        var b = Open("dynamictext", "ddlText");
        b["tbName"] = name;
        b.Click("btnAdd");
        // After this add the "other-" entry is selected; renaming it to the first name and saving
        // must be refused, and Single shows the first entry is still the only one with that name.
        b["tbName"] = "other-" + name;
        b.Click("btnAdd");
        b["tbName"] = name;
        b.Click("btnSave");
        Assert.Equal(new[] { "Dynamic Text name must be unique!" }, b.Alerts());
        Assert.Single(b.Options("ddlText"), o => o.Text == name);
    }

    [Fact]
    public void DynamicTextPreviewShowsTheCodesOutput()
    {
        var b = Open("dynamictext", "ddlText");
        // The server script block defines Sum returning 42, and the expression block writes it
        // into the text.
        b["tbCode"] = "<script runat=\"server\">string Sum() { return (20 + 22).ToString(); }</script>Answer: <%= Sum() %>!";
        b.Click("btnPreview");
        Assert.Contains("window.open('../PreviewDynamicText.aspx'", b.Html);
        Assert.Contains("Answer: 42!", site.NewBrowser().Get("PreviewDynamicText.aspx"));

        // 6 * 7 + 1 is 43; the changed code must replace the earlier preview output.
        b["tbCode"] = "Next: <%= 6 * 7 + 1 %>!";
        b.Click("btnPreview");
        Assert.Contains("Next: 43!", site.NewBrowser().Get("PreviewDynamicText.aspx"));
    }
}

/*
 * Tests the pages, menus and custom pages admin modules. Pages are added, renamed through a new
 * URL name, reordered and deleted, and refused for a taken or multi-level alias; the option values
 * of ddlPages serve as the aliases. Menus keep their tree as JSON in the MainMenu hidden field.
 * Helpers parse it, search it, and write back a changed selection or node order before posting,
 * which is how selecting and drag-and-drop are imitated. Custom pages are added, saved and
 * deleted, with the pid in the page URL telling which one is open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

[Collection("site")]
public class PagesMenusTests
{
    private readonly Site site;
    /// <summary>
    /// Shared fixture of the "site" collection, passed in by xUnit.
    /// </summary>
    public PagesMenusTests(Site site) { this.site = site; }

    /// <summary>
    /// Appends six hex digits of a new GUID with no separator, so aliases stay distinct across
    /// runs.
    /// </summary>
    static string U(string s) { return s + Guid.NewGuid().ToString("N").Substring(0, 6); }

    /// <summary>
    /// The alias goes into tboxURLName, and the body repeats the title inside a paragraph, which
    /// PageIsAdded reads back.
    /// </summary>
    static void Fill(Browser b, string title, string alias)
    {
        b["tboxTitle"] = title;
        b["tboxURLName"] = alias;
        b["tbText"] = "<p>" + title + "</p>";
    }

    // Pages: adds a page, then shows it selected
    Browser AddPage(string alias, Browser b = null)
    {
        // Reuses the caller's browser when one is given and opens a new one otherwise; because
        // option values are aliases, setting ddlPages to the alias and clicking it selects the new
        // page.
        b = b ?? site.NewBrowser();
        b.Get("z-admin/Default.aspx?m=pages");
        Fill(b, "T " + alias, alias);
        b.Click("btnAdd");
        Assert.Equal(new[] { "New Page has been added!" }, b.Alerts());
        b["ddlPages"] = alias;
        b.Click("ddlPages");
        return b;
    }

    /// <summary>
    /// Option values of ddlPages in list order; the ordering test compares positions in this list.
    /// </summary>
    static List<string> Aliases(Browser b) { return b.Options("ddlPages").Select(o => o.Value).ToList(); }

    [Fact]
    public void PageIsAdded()
    {
        string a = U("pa");
        var b = AddPage(a);
        // Options are (value, text, selected) triples; the new page must be listed under its alias
        // and selected.
        Assert.Contains((a, "T " + a, true), b.Options("ddlPages"));
        Assert.Equal("<p>T " + a + "</p>", b["tbText"]);
        Assert.Equal(a, b["tboxURLName"]);
    }

    [Fact]
    public void PageIsSavedUnderANewUrlName()
    {
        string a = U("ps"), a2 = U("ps2");
        var b = AddPage(a);
        // Changing the URL name and saving renames the page, so the old alias must drop out of the
        // list.
        b["tboxURLName"] = a2;
        b["tbLongTitle"] = "Long " + a2;
        b["ddlTemplate"] = "Simple";
        b.Click("btnSave");
        Assert.Equal(new[] { "Existing Page has been saved!" }, b.Alerts());
        b.Get("z-admin/Default.aspx?m=pages");
        Assert.DoesNotContain(a, Aliases(b));
        b["ddlPages"] = a2;
        b.Click("ddlPages");
        Assert.Equal("Long " + a2, b["tbLongTitle"]);
        Assert.Equal("Simple", b["ddlTemplate"]);
    }

    [Fact]
    public void PageIsMovedUpAndDown()
    {
        string x = U("px"), y = U("py");
        AddPage(x);
        var b = AddPage(y);
        // y was added after x; one Up must put it before x in the reloaded list.
        b.Click("btnUp");
        Assert.Contains("Order saved.", b.Html);
        b.Get("z-admin/Default.aspx?m=pages");
        Assert.True(Aliases(b).IndexOf(y) < Aliases(b).IndexOf(x));
        b["ddlPages"] = y;
        // The reload cleared the selection, so y is selected again before Down puts it back after
        // x.
        b.Click("ddlPages");
        b.Click("btnDown");
        b.Get("z-admin/Default.aspx?m=pages");
        Assert.True(Aliases(b).IndexOf(y) > Aliases(b).IndexOf(x));
    }

    [Fact]
    public void PageIsDeleted()
    {
        string a = U("pd");
        var b = AddPage(a);
        b.Click("btnDelete");
        Assert.Equal(new[] { "Page deleted!" }, b.Alerts());
        b.Get("z-admin/Default.aspx?m=pages");
        Assert.DoesNotContain(a, Aliases(b));
    }

    [Fact]
    public void DuplicateOrSlashedUrlNameIsRefused()
    {
        string a = U("pr");
        var b = AddPage(a);
        // An alias already taken is refused, and so is a slash in the alias, as a second level.
        Fill(b, "Again", a);
        b.Click("btnAdd");
        Assert.Equal(new[] { "This URL name already exists!" }, b.Alerts());
        Fill(b, "Slash", a + "/x");
        b.Click("btnAdd");
        Assert.Equal(new[] { "Only one level of URL Alias is supported." }, b.Alerts());
        Assert.DoesNotContain(a + "/x", Aliases(b));
    }

    // Menus: the tree's state is the JSON of the MainMenu hidden field
    static JsonNode Tree(Browser b) { return JsonNode.Parse(b["MainMenu"]); }

    /// <summary>
    /// Depth-first search for the node whose "v" is the given value, starting at n's children, so n
    /// itself is never matched; it returns null when no descendant matches.
    /// </summary>
    static JsonNode Node(JsonNode n, string v)
    {
        foreach (var c in n["c"].AsArray())
        {
            if ((string)c["v"] == v) return c;
            var f = Node(c, v);
            if (f != null) return f;
        }
        return null;
    }

    /// <summary>
    /// Values of the direct children only, in order.
    /// </summary>
    static List<string> Children(JsonNode n) { return n["c"].AsArray().Select(c => (string)c["v"]).ToList(); }

    /// <summary>
    /// The selection lives in the tree's "s" entry: the value is written there, the JSON is put
    /// back, and clicking MainMenu posts it.
    /// </summary>
    static void Select(Browser b, string v)
    {
        var t = Tree(b);
        t["s"] = v;
        b["MainMenu"] = t.ToJsonString();
        b.Click("MainMenu");
    }

    // adds a root page, then (the root being selected) a child under it
    Browser AddMenu(string root, string child)
    {
        var b = site.NewBrowser();
        b.Get("z-admin/Default.aspx?m=menus");
        Fill(b, "R " + root, root);
        b.Click("btnAdd");
        Assert.Equal(new[] { "New Page has been added!" }, b.Alerts());
        // The new root is selected afterwards, so the second add, if any, lands under it as a
        // child.
        Assert.Equal(root, (string)Tree(b)["s"]);
        if (child != null)
        {
            Fill(b, "C " + child, child);
            b.Click("btnAdd");
            Assert.Equal(new[] { "New Page has been added!" }, b.Alerts());
        }
        return b;
    }

    [Fact]
    public void MenuRootAndChildAreAdded()
    {
        string r = U("mr"), c = U("mc");
        var b = AddMenu(r, c);
        b.Get("z-admin/Default.aspx?m=menus");
        Assert.Contains(r, Children(Tree(b)));
        // The root must have exactly the one child added.
        Assert.Equal(new[] { c }, Children(Node(Tree(b), r)));
        Assert.Equal("C " + c, (string)Node(Tree(b), c)["t"]);
        Assert.Contains("z-admin/images/web_page.png", b.Html);
    }

    [Fact]
    public void MenuChildIsSaved()
    {
        string r = U("mr"), c = U("mc");
        var b = AddMenu(r, c);
        Select(b, c);
        Assert.Equal("C " + c, b["tboxTitle"]);
        b["tboxTitle"] = "Saved " + c;
        // Index 1 picks the second permission option, which must survive the save and reload.
        b["ddlPermissions"] = b.Options("ddlPermissions")[1].Value;
        b.Check("cbRedirect", true);
        b["tbRedirect"] = "http://example.com/";
        b.Click("btnSave");
        Assert.Equal(new[] { "Existing Page has been saved!" }, b.Alerts());

        b.Get("z-admin/Default.aspx?m=menus");
        Assert.Equal(new[] { c }, Children(Node(Tree(b), r)));
        Select(b, c);
        Assert.Equal("Saved " + c, b["tboxTitle"]);
        Assert.Equal(b.Options("ddlPermissions")[1].Value, b["ddlPermissions"]);
        Assert.Equal("http://example.com/", b["tbRedirect"]);
        Assert.True(b.Fields.ContainsKey(b.ControlName("cbRedirect")));
    }

    [Fact]
    public void DragAndDropMovesANodeUnderAnother()
    {
        // a gets child c, while m is a separate root whose template is saved as Simple so the move
        // can be shown not to reset it.
        string a = U("ma"), c = U("mc"), m = U("mm");
        AddMenu(a, c);
        var b = AddMenu(m, null);
        b["ddlTemplate"] = "Simple";
        b.Click("btnSave");
        var t = Tree(b);
        var moved = Node(t, m);
        // m is removed from the root list before it is inserted under a, since a System.Text.Json
        // node can have only one parent; index 0 puts it ahead of c.
        t["c"].AsArray().Remove(moved);
        Node(t, a)["c"].AsArray().Insert(0, moved);
        b["MainMenu"] = t.ToJsonString();
        // The edited JSON is posted with __EVENTTARGET naming btnDragDrop, which is how ASP.NET
        // marks the control raising a postback.
        b.Post(new Dictionary<string, string>(b.Fields) { ["__EVENTTARGET"] = b.ControlName("btnDragDrop"), ["__EVENTARGUMENT"] = "" });

        b.Get("z-admin/Default.aspx?m=menus");
        Assert.DoesNotContain(m, Children(Tree(b)));
        Assert.Equal(new[] { m, c }, Children(Node(Tree(b), a)));
        Select(b, m);
        Assert.Equal("Simple", b["ddlTemplate"]);
    }

    [Fact]
    public void PageAddedUnderAParentDeletedMeanwhileLeavesTheMenusShown()
    {
        // b still has p selected while a second browser deletes p; b's next add then targets a
        // parent that is gone, must still report success, and p must stay absent.
        string p = U("mp"), k = U("mk");
        var b = AddMenu(p, null);
        var other = site.NewBrowser();
        other.Get("z-admin/Default.aspx?m=menus");
        Select(other, p);
        other.Click("btnDelete");

        Fill(b, "C " + k, k);
        b.Click("btnAdd");
        Assert.Equal(new[] { "New Page has been added!" }, b.Alerts());
        b.Get("z-admin/Default.aspx?m=menus");
        Assert.Null(Node(Tree(b), p));
    }

    [Fact]
    public void DeletedParentLeavesItsChildrenAtTheRoot()
    {
        string p = U("mp"), k = U("mk");
        // Deleting a parent must lift its child k to the top level rather than remove it.
        var b = AddMenu(p, k);
        Select(b, p);
        b.Click("btnDelete");
        Assert.Equal(new[] { "Page deleted!" }, b.Alerts());
        b.Get("z-admin/Default.aspx?m=menus");
        Assert.Null(Node(Tree(b), p));
        Assert.Contains(k, Children(Tree(b)));
    }

    // Custom pages: adding one redirects to its pid
    Browser AddCustom(string title, string order = "3")
    {
        var b = site.NewBrowser();
        b.Get("z-admin/Default.aspx?m=userpage");
        // The alias is the title in lower case; order defaults to "3" so the refusal test can pass
        // a value of its own.
        Fill(b, title, title.ToLower());
        b["tbGroupName"] = "G";
        b["tbOrderID"] = order;
        b.Click("btnAdd");
        return b;
    }

    [Fact]
    public void CustomPageIsAdded()
    {
        string t = U("Ca");
        var b = AddCustom(t);
        // The text after the first "pid=" in the URL is taken as the id; the page must link to
        // itself with that pid, its ampersand HTML-encoded as &amp;.
        string pid = b.Url.Split("pid=")[1];
        Assert.Contains("Default.aspx?m=userpage&amp;pid=" + pid + "'", b.Html);
        Assert.Equal(t, b["tboxTitle"]);
        Assert.Equal(t.ToLower(), b["tboxURLName"]);
        Assert.Equal("3", b["tbOrderID"]);
        Assert.Equal("G", b["tbGroupName"]);
    }

    [Fact]
    public void CustomPageIsSaved()
    {
        var b = AddCustom(U("Cs"));
        string url = b.Url, t = U("Saved");
        b["tboxTitle"] = t;
        b["tbOrderID"] = "7";
        b.Check("cbShowTitle", false);
        b.Click("btnSave");
        // Saving stays on the same pid URL, and the new title shows up as link text on the page.
        Assert.Equal(url, b.Url);
        Assert.Equal(t, b["tboxTitle"]);
        Assert.Equal("7", b["tbOrderID"]);
        // The unchecked title box stays unchecked after the save.
        Assert.False(b.Fields.ContainsKey(b.ControlName("cbShowTitle")));
        Assert.Contains(">" + t + "</a>", b.Html);
    }

    [Fact]
    public void CustomPageIsDeleted()
    {
        string t = U("Cd");
        var b = AddCustom(t);
        b.Click("btnDelete");
        // After a delete the URL carries no pid and the title appears nowhere on the page.
        Assert.EndsWith("m=userpage", b.Url);
        Assert.DoesNotContain(t, b.Html);
    }

    [Fact]
    public void CustomPageWithANonIntegerOrderIsRefused()
    {
        string t = U("Cn");
        // x1 is not an integer, so the add is refused and the title appears in no link.
        var b = AddCustom(t, "x1");
        Assert.Equal(new[] { "Please enter valid integer for property [order number]." }, b.Alerts());
        Assert.DoesNotContain(">" + t + "</a>", b.Html);
    }
}

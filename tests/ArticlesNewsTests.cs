/*
 * Drives the articles and news admin modules through a scripted browser. Each test loads the
 * module page, fills fields by control id, clicks a button to post back, then checks the alert
 * texts and the field values the page returns. Articles go through add, reselect, save and delete,
 * refused input, a thumbnail upload with its bind postback, an add with empty picture folders, and
 * preview. News goes through the same cycle and a refused date. Titles get a random suffix so
 * repeated runs against the shared site don't collide, and deletes are checked by prefix so
 * renamed entries count too.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

[Collection("site")]
public class ArticlesNewsTests
{
    /// <summary>
    /// Shared fixture of the "site" collection, passed in by xUnit; each test opens its own browser
    /// from it.
    /// </summary>
    private readonly Site site;
    public ArticlesNewsTests(Site site) { this.site = site; }

    /// <summary>
    /// Appends a dash and the first 8 hex digits of a new GUID, so "Dated" becomes "Dated-" plus
    /// eight digits; the prefix checks further down rely on that dash.
    /// </summary>
    static string Unique(string s) { return s + "-" + Guid.NewGuid().ToString("N").Substring(0, 8); }

    // selects the list's option with that text through its AutoPostBack
    static void Select(Browser b, string list, string text)
    {
        // Single throws if no option, or more than one option, has that text, so the test fails at
        // once on a missing or ambiguous entry; the list is set to the option's value, not its
        // text.
        b[list] = b.Options(list).Single(o => o.Text == text).Value;
        b.Click(list);
    }

    /// <summary>
    /// Under HTML form rules an unchecked box posts nothing, so a box counts as checked when its
    /// full control name is among the fields the browser would post.
    /// </summary>
    static bool Checked(Browser b, string id) { return b.Fields.ContainsKey(b.ControlName(id)); }

    [Fact]
    public void ArticleIsAddedShownChangedAndDeleted()
    {
        var b = site.NewBrowser();
        string title = Unique("Article");
        b.Get("z-admin/Default.aspx?m=articles");
        b["tboxTitle"] = title;
        b["tbHeading"] = "A heading";
        b["ddlColumns"] = "2";
        b["tboxDate"] = "2026-03-15";
        b["tboxKey1"] = "color";
        b["tboxValue1"] = "red";
        b["tboxKey2"] = "size";
        b["tboxValue2"] = "large";
        b["tbAlias"] = "Ann";
        b["tbReadMore"] = "More...";
        b["tboxSummary"] = "Short";
        b["tbText"] = "<p>Body</p>";
        // The five flags alternate on, off, on, off, on, so a swapped or ignored flag shows up
        // when they are read back after reselecting.
        b.Check("cbPublished", true);
        b.Check("cbShowTitle", false);
        b.Check("cbShowAuthor", true);
        b.Check("cbShowDate", false);
        b.Check("cbTitleLinkable", true);
        b.Click("btnAdd");
        Assert.Equal(new[] { "Article added!" }, b.Alerts());

        // Loading the entry back by its title proves the add stored every field, not just that the
        // alert appeared.
        Select(b, "ddlArticles", title);
        Assert.Equal(title, b["tboxTitle"]);
        Assert.Equal("A heading", b["tbHeading"]);
        Assert.Equal("2", b["ddlColumns"]);
        // Compares the parsed date rather than the text, so any display format passes; TrimEnd
        // drops trailing periods before parsing.
        Assert.Equal(new DateTime(2026, 3, 15), DateTime.Parse(b["tboxDate"].TrimEnd('.'), CultureInfo.InvariantCulture));
        // The third key and value pair was left empty and must come back as two empty strings.
        Assert.Equal(new[] { "color", "red", "size", "large", "", "" },
            new[] { "tboxKey1", "tboxValue1", "tboxKey2", "tboxValue2", "tboxKey3", "tboxValue3" }.Select(f => b[f]));
        Assert.Equal("Ann", b["tbAlias"]);
        // The author list was never set, so this checks the value the add recorded by itself.
        Assert.Equal("admin", b["ddlAuthor"]);
        Assert.Equal("More...", b["tbReadMore"]);
        Assert.Equal("Short", b["tboxSummary"]);
        Assert.Equal("<p>Body</p>", b["tbText"]);
        // ddlThumbnail was never set either, so this is the selection the form carried into the
        // add.
        Assert.Equal("blank.png", b["ddlThumbnail"]);
        // Same order as the flags set before the add.
        Assert.Equal(new[] { true, false, true, false, true },
            new[] { "cbPublished", "cbShowTitle", "cbShowAuthor", "cbShowDate", "cbTitleLinkable" }.Select(c => Checked(b, c)));

        // Save acts on the entry still selected, here renaming it and changing one value; the form
        // must then show the saved values.
        b["tboxTitle"] = title + " v2";
        b["tboxValue2"] = "small";
        b.Click("btnSave");
        Assert.Equal(new[] { "Article saved!" }, b.Alerts());
        Assert.Equal(title + " v2", b["tboxTitle"]);
        Assert.Equal("small", b["tboxValue2"]);

        b.Click("btnDelete");
        Assert.Equal(new[] { "Article deleted!" }, b.Alerts());
        // StartsWith covers both the original and the v2 title.
        Assert.DoesNotContain(b.Options("ddlArticles"), o => o.Text.StartsWith(title));
    }

    [Fact]
    public void ArticleWithoutTitleOrWithBadDateIsRefused()
    {
        var b = site.NewBrowser();
        b.Get("z-admin/Default.aspx?m=articles");
        // Only the title is missing here and the date is valid, so the alert concerns the title
        // alone.
        b["tboxTitle"] = "";
        b["tbText"] = "<p>Text</p>";
        b["tboxDate"] = "2026-01-02";
        b.Click("btnAdd");
        Assert.Equal(new[] { "Please enter Article Text / Title." }, b.Alerts());

        b["tboxTitle"] = Unique("Dated");
        // With a title now set, only the unparsable date is left to refuse.
        b["tboxDate"] = "not a date";
        b.Click("btnAdd");
        Assert.Equal(new[] { "Please insert valid Article Date!" }, b.Alerts());
        // Unique yields "Dated-" plus hex digits, so the prefix matches this entry whatever its
        // suffix.
        Assert.DoesNotContain(b.Options("ddlArticles"), o => o.Text.StartsWith("Dated-"));
    }

    [Fact]
    public void UploadedThumbnailIsSelectedAfterTheBindPostBack()
    {
        var b = site.NewBrowser();
        b.Get("z-admin/Default.aspx?m=articles");
        // The full control name of the bind button goes to the upload page, which writes it into
        // the script that posts the parent form back.
        string bind = b.ControlName("btnBindImages");
        string name = Unique("thumb") + ".png";
        // Real PNG bytes, so the first upload's refusal rests on its .aspx name alone.
        byte[] png = File.ReadAllBytes(Path.Combine(site.Root, "assets/a/blank.png"));

        string page = Unique("page") + ".aspx";
        // With type=image and an .aspx name the upload must be refused and nothing written to
        // assets/ad.
        b.Get("z-admin/modules/Upload.aspx?type=image&bind=" + Uri.EscapeDataString(bind));
        b.Upload("fuFile", page, png, "btnUpload");
        Assert.Equal(new[] { "Please upload a .jpg, .jpeg, .png or .gif picture." }, b.Alerts());
        Assert.False(File.Exists(Path.Combine(site.Root, "assets/ad", page)));

        // With type=thumb and a .png name the file is accepted into assets/a, and the reply calls
        // parent.__doPostBack with the bind name.
        b.Get("z-admin/modules/Upload.aspx?type=thumb&bind=" + Uri.EscapeDataString(bind));
        b.Upload("fuFile", name, png, "btnUpload");
        Assert.Contains("parent.__doPostBack('" + bind + "'", b.Html);
        Assert.True(File.Exists(Path.Combine(site.Root, "assets/a", name)));

        // what parent.__doPostBack posts
        b.Get("z-admin/Default.aspx?m=articles");
        // ASP.NET reads __EVENTTARGET as the control that raised the postback, so posting the
        // page's own fields with it set to the bind button replays the script's call; the uploaded
        // thumbnail must then be listed and selected.
        var fields = new Dictionary<string, string>(b.Fields) { ["__EVENTTARGET"] = bind, ["__EVENTARGUMENT"] = "" };
        b.Post(fields);
        Assert.Contains(b.Options("ddlThumbnail"), o => o.Text == name && o.Selected);

        // a bind with no upload pending keeps the thumbnail chosen
        string chosen = b.Options("ddlThumbnail")[1].Text;
        b["ddlThumbnail"] = chosen;
        b.Click("btnBindImages");
        Assert.Equal(chosen, b["ddlThumbnail"]);
    }

    [Fact]
    public void ArticleIsAddedAndPreviewedWithNoPicturesToChoose()
    {
        // Both picture folders are moved aside and replaced by empty ones, so the thumbnail list
        // has nothing to offer.
        string[] dirs = { Path.Combine(site.Root, "assets/a"), Path.Combine(site.Root, "assets/ad") };
        foreach (string d in dirs) { Directory.Move(d, d + "-aside"); Directory.CreateDirectory(d); }
        try
        {
            var b = site.NewBrowser();
            b.Get("z-admin/Default.aspx?m=articles");
            Assert.Empty(b.Options("ddlThumbnail"));
            b["tboxTitle"] = Unique("Bare");
            b["tbText"] = "<p>No pictures</p>";
            b["tboxDate"] = "2026-05-06";
            b.Click("btnAdd");
            Assert.Equal(new[] { "Article added!" }, b.Alerts());
            // The date is entered again so the preview post carries a date as well.
            b["tboxDate"] = "2026-05-06";
            b.Click("btnPreview");
            // Preview answers with a script that opens PreviewArticle.aspx rather than with the
            // article itself.
            Assert.Contains("window.open('../PreviewArticle.aspx'", b.Html);
        }
        finally
        {
            // The recursive delete removes the empty folders and anything the test left in them
            // before the originals move back.
            foreach (string d in dirs) { Directory.Delete(d, true); Directory.Move(d + "-aside", d); }
        }
    }

    [Fact]
    public void PreviewShowsThePostedArticle()
    {
        var b = site.NewBrowser();
        string title = Unique("Preview");
        b.Get("z-admin/Default.aspx?m=articles");
        b["tboxTitle"] = title;
        b["tbText"] = "<p>Preview body</p>";
        b["tboxDate"] = "2026-05-06";
        b.Check("cbShowTitle", true);
        b.Click("btnPreview");
        Assert.Contains("window.open('../PreviewArticle.aspx'", b.Html);

        // Fetched with the same browser that posted; with cbShowTitle on, the posted title must
        // appear as an h1 above the posted body.
        b.Get("PreviewArticle.aspx");
        Assert.Contains("<h1>" + title + "</h1>", b.Html);
        Assert.Contains("<p>Preview body</p>", b.Html);
    }

    [Fact]
    public void NewsIsAddedChangedAndDeleted()
    {
        var b = site.NewBrowser();
        string title = Unique("News");
        b.Get("z-admin/Default.aspx?m=news");
        b["tboxTitle"] = title;
        b["tboxDate"] = "2026-07-08";
        b["tbText"] = "<p>Fresh</p>";
        b.Click("btnAdd");
        Assert.Equal(new[] { "News added!" }, b.Alerts());

        // Select picks the news entry by its title, so that title must occur once in ddlNews.
        Select(b, "ddlNews", title);
        Assert.Equal("<p>Fresh</p>", b["tbText"]);
        Assert.Equal(new DateTime(2026, 7, 8), DateTime.Parse(b["tboxDate"].TrimEnd('.'), CultureInfo.InvariantCulture));

        b["tboxTitle"] = title + " v2";
        b["tbText"] = "<p>Changed</p>";
        b.Click("btnSave");
        Assert.Equal(new[] { "News changed!" }, b.Alerts());
        Assert.Equal(title + " v2", b["tboxTitle"]);
        Assert.Equal("<p>Changed</p>", b["tbText"]);

        b.Click("btnDelete");
        Assert.Equal(new[] { "News deleted!" }, b.Alerts());
        // StartsWith covers both the original and the v2 title.
        Assert.DoesNotContain(b.Options("ddlNews"), o => o.Text.StartsWith(title));
    }

    [Fact]
    public void NewsWithBadDateIsRefused()
    {
        var b = site.NewBrowser();
        string title = Unique("BadNews");
        b.Get("z-admin/Default.aspx?m=news");
        b["tboxTitle"] = title;
        // Day 32 and month 13 fit no calendar in either day-month order.
        b["tboxDate"] = "32.13.2026";
        b["tbText"] = "<p>x</p>";
        b.Click("btnAdd");
        Assert.Equal(new[] { "Date is nod valid." }, b.Alerts());
        // An exact text match: the refused title must not be listed at all.
        Assert.DoesNotContain(b.Options("ddlNews"), o => o.Text == title);
    }
}

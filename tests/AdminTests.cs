/*
 * End-to-end tests of the z-admin modules run against a shared site. Each test opens a fresh
 * browser, loads a module by its ?m= key, fills in fields, clicks a button and checks the exact
 * alert text. It then reloads the module to show that the values were kept. A check box's state is
 * read from whether its name is among the posted fields. The error page test also checks that
 * saving the switch on and off rewrites customErrors in the site's web.config.
 */
using System.IO;
using Xunit;

/// <summary>
/// Tests in the site collection share one Site instance passed to the constructor and do not run in
/// parallel, which matters because they all write the same settings and web.config.
/// </summary>
[Collection("site")]
public class AdminTests
{
    private readonly Site site;
    public AdminTests(Site site) { this.site = site; }

    [Fact]
    public void AdminPageOpensWithItsMenu()
    {
        var b = site.NewBrowser();
        string html = b.Get("z-admin/Default.aspx");
        foreach (string m in new[] { "settings", "usercss", "startpage", "maintenance", "errorpages" })
            Assert.Contains("Default.aspx?m=" + m + "'", html);
        Assert.Contains("ckeditor4/ckeditor.js", html);
    }

    [Fact]
    public void SettingsAreSavedAndShownAgain()
    {
        var b = site.NewBrowser();
        b.Get("z-admin/Default.aspx?m=settings");
        // The trailing space is there on purpose, because after the reload the title is expected
        // back without it.
        b["tbTitle"] = "My site - ";
        // The apostrophe checks that a quote survives the save and the reload unchanged.
        b["tbAuthor"] = "Ann O'Neil";
        b["tbKeywords"] = "cms, admin";
        b["tbDescription"] = "A small site";
        b["ddlRefresh"] = "60";
        b["hfScripts"] = "js/a.js;js/b.js";
        b["hfStyles"] = "css/site.css";
        b.Check("cbDisableScriptCaching", true);
        b.Check("cbMinimizeViewState", true);
        b.Check("cbFriendlyUrl", true);
        b["tbEmbededScripts"] = "<script>var x = 1;</script>";
        b.Click("btnSave");
        // The alert is matched word for word as this module shows it, while the start page and
        // maintenance modules show "Changes saved!".
        Assert.Equal(new[] { "Changed saved!" }, b.Alerts());

        b.Get("z-admin/Default.aspx?m=settings");
        Assert.Equal("My site -", b["tbTitle"]);
        Assert.Equal("Ann O'Neil", b["tbAuthor"]);
        Assert.Equal("cms, admin", b["tbKeywords"]);
        Assert.Equal("A small site", b["tbDescription"]);
        Assert.Equal("60", b["ddlRefresh"]);
        Assert.Equal("js/a.js;js/b.js", b["hfScripts"]);
        Assert.Equal(new[] { "js/a.js", "js/b.js" }, b.Options("lbScripts").ConvertAll(o => o.Value));
        Assert.Equal("css/site.css", b["hfStyles"]);
        // A checked box posts its name and an unchecked one posts nothing, so whether the name is
        // among the fields gives the box's state.
        Assert.True(b.Fields.ContainsKey(b.ControlName("cbDisableScriptCaching")));
        Assert.False(b.Fields.ContainsKey(b.ControlName("cbDisableStyleCaching")));
        Assert.True(b.Fields.ContainsKey(b.ControlName("cbMinimizeViewState")));
        Assert.True(b.Fields.ContainsKey(b.ControlName("cbFriendlyUrl")));
        Assert.Equal("<script>var x = 1;</script>", b["tbEmbededScripts"]);
    }

    [Fact]
    public void UserCssIsSavedAndShownAgain()
    {
        var b = site.NewBrowser();
        b.Get("z-admin/Default.aspx?m=usercss");
        b["tbCSS"] = "body { color: red; }";
        b.Click("btnSave");
        Assert.Equal(new[] { "Changed saved!" }, b.Alerts());
        b.Get("z-admin/Default.aspx?m=usercss");
        Assert.Equal("body { color: red; }", b["tbCSS"]);
    }

    [Fact]
    public void StartPageIsSavedAndShownAgain()
    {
        var b = site.NewBrowser();
        b.Get("z-admin/Default.aspx?m=startpage");
        Assert.Equal("Welcome", b["tboxTitle"]);
        b["tboxTitle"] = "Hello";
        // tbText is the inner text box of the module's RichTextBox, so the rich text is posted as
        // plain field content.
        b["tbText"] = "<p>First page</p>";
        b.Check("cbShowTitle", false);
        b.Click("btnSave");
        Assert.Equal(new[] { "Changes saved!" }, b.Alerts());
        // The postback page has to call initCkEditor again, or the editor would not be rebuilt on
        // the text box after the save.
        Assert.Contains("initCkEditor();", b.Html);

        b.Get("z-admin/Default.aspx?m=startpage");
        Assert.Equal("Hello", b["tboxTitle"]);
        Assert.Equal("<p>First page</p>", b["tbText"]);
        Assert.False(b.Fields.ContainsKey(b.ControlName("cbShowTitle")));
    }

    [Fact]
    public void MaintenanceIsSavedAndShownAgain()
    {
        var b = site.NewBrowser();
        b.Get("z-admin/Default.aspx?m=maintenance");
        b.Check("cbEnable", true);
        b["tbText"] = "<p>Back soon</p>";
        b["tbCss"] = "p { margin: 0; }";
        b.Click("btnSave");
        Assert.Equal(new[] { "Changes saved!" }, b.Alerts());

        b.Get("z-admin/Default.aspx?m=maintenance");
        Assert.True(b.Fields.ContainsKey(b.ControlName("cbEnable")));
        Assert.Equal("<p>Back soon</p>", b["tbText"]);
        Assert.Equal("p { margin: 0; }", b["tbCss"]);
    }

    [Fact]
    public void ErrorPageIsSavedAndTheSwitchChangesWebConfig()
    {
        var b = site.NewBrowser();
        b.Get("z-admin/Default.aspx?m=errorpages");
        b["ddlCode"] = "404";
        // Clicking the drop-down posts back, so the module loads the description and the saved
        // content for the chosen code.
        b.Click("ddlCode");
        Assert.Contains("The requested resource could not be found.", b.Html);
        b["tbText"] = "<h1>Not here</h1>";
        b.Click("btnSave");
        Assert.Equal(new[] { "Error page saved!" }, b.Alerts());

        b.Get("z-admin/Default.aspx?m=errorpages");
        b["ddlCode"] = "404";
        b.Click("ddlCode");
        Assert.Equal("<h1>Not here</h1>", b["tbText"]);
        Assert.Contains("color:#1b5a9e", b.Html);

        string webConfig = Path.Combine(site.Root, "web.config");
        b.Check("cbEnable", true);
        b.Click("btnSave");
        // ASP.NET restarts the application when web.config changes, which drops the session, so
        // the alert asks for a new login.
        Assert.Contains("relogin to z-admin is needed", b.Alerts()[0]);
        Assert.Contains("<customErrors mode=\"On\"", File.ReadAllText(webConfig));

        b.Get("z-admin/Default.aspx?m=errorpages");
        Assert.True(b.Fields.ContainsKey(b.ControlName("cbEnable")));
        // Switching back off leaves web.config with customErrors Off for the later tests in the
        // collection.
        b.Check("cbEnable", false);
        b.Click("btnSave");
        Assert.Contains("<customErrors mode=\"Off\"", File.ReadAllText(webConfig));
    }
}

/*
 * Exercises the theme page (m=theme) and the page layout page (m=pagelayout) through Browser
 * against the shared Site. It checks both the parsed forms and the files the site writes under
 * Site.Root. Zip builds theme archives in memory. UploadTheme goes through the upload page and
 * then posts btnBindThemes itself, standing in for the script the upload page returns. AddModule
 * adds one module through AddModuleToTemplate, posts the part's btnAdded and saves. Since all
 * tests share one site and database, new items get GUID-based names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class ThemesLayoutTests
{
    private readonly Site site;
    public ThemesLayoutTests(Site site) { this.site = site; }

    [Fact]
    public void DefaultTemplateAndOverrideAreSavedAndShownAgain()
    {
        var b = site.NewBrowser();
        b.Get("z-admin/Default.aspx?m=theme");
        // Changing the list and clicking it posts an AutoPostBack change; afterwards the news
        // override list leads with the chosen template.
        b["ddlTemplate"] = "Simple";
        b.Click("ddlTemplate");
        Assert.Equal("Simple", b.Options("ddlNews")[0].Text);
        b["ddlNews"] = "Main";
        b.Click("btnSave");
        Assert.Equal(new[] { "Settings saved!" }, b.Alerts());

        b.Get("z-admin/Default.aspx?m=theme");
        Assert.Equal("Simple", b["ddlTemplate"]);
        Assert.Equal("Main", b["ddlNews"]);
        // The search override was never set and shows the chosen default template.
        Assert.Equal("Simple", b["ddlSearch"]);

        // The query carries template=0, and btnSetTheme is posted from that page before the
        // default template is read back.
        b.Get("z-admin/Default.aspx?m=theme&template=0");
        b.Click("btnSetTheme");
        b.Get("z-admin/Default.aspx?m=theme");
        Assert.Equal("Main", b["ddlTemplate"]);
    }

    [Fact]
    public void CssIsSavedThenResetToTheDefault()
    {
        var b = site.NewBrowser();
        b.Get("z-admin/Default.aspx?m=theme");
        b["tbCSS"] = "body { color: #123456; }";
        b.Click("btnSave");
        b.Get("z-admin/Default.aspx?m=theme");
        Assert.Equal("body { color: #123456; }", b["tbCSS"]);
        // The saved CSS is written to the Default theme's zadmin.css on disk.
        Assert.Equal("body { color: #123456; }", File.ReadAllText(Path.Combine(site.Root, "Themes/Dynamic/Default/zadmin.css")));

        b.Click("btnReset");
        Assert.Contains("set to default", b.Alerts()[0]);
        // Reset loads the text of Themes/text_templates/zadmin.css into the editor.
        Assert.Equal(File.ReadAllText(Path.Combine(site.Root, "Themes/text_templates/zadmin.css")), b["tbCSS"]);
        // Saves the reset text through the same path as the first save.
        b.Click("btnSave");
    }

    /// <summary>
    /// Each entry holds a minimal page with one holder named "content"; the archive is disposed
    /// before ToArray so its directory is written, and ToArray still works on the closed stream.
    /// </summary>
    static byte[] Zip(params string[] files)
    {
        var ms = new MemoryStream();
        using (var zip = new ZipArchive(ms, ZipArchiveMode.Create))
            foreach (string f in files)
                using (var w = new StreamWriter(zip.CreateEntry(f).Open()))
                    w.Write("<html><body><!--holder name=\"content\" title=\"Content\" group=\"\"--></body></html>");
        return ms.ToArray();
    }

    // the theme page after a ZIP went through the upload page and posted back btnBindThemes
    static void UploadTheme(Browser b, string name, byte[] zip, string mode = "add")
    {
        // Reads the full name of btnBindThemes so the upload page can be told, through bind, which
        // button its reply should post back.
        b.Get("z-admin/Default.aspx?m=theme");
        string bind = b.ControlName("btnBindThemes");
        b.Get("z-admin/modules/Upload.aspx?type=theme&mode=" + mode + "&theme=" + name + "&bind=" + Uri.EscapeDataString(bind));
        b.Upload("fuFile", name + ".zip", zip, "btnUpload");
        // No script runs here, so the call the reply would make is asserted and then done by hand
        // below.
        Assert.Contains("parent.__doPostBack('" + bind + "', '');", b.Html);
        b.Get("z-admin/Default.aspx?m=theme");
        b.Click("btnBindThemes");
    }

    [Fact]
    public void ThemeZipIsAddedAndListedWithItsTemplates()
    {
        // A random suffix keeps theme names apart across runs on the shared site.
        string name = "Zip" + Guid.NewGuid().ToString("N").Substring(0, 6);
        var b = site.NewBrowser();
        UploadTheme(b, name, Zip("Home.template", "Wide.template", "style.css"));
        Assert.Empty(b.Alerts());
        Assert.Contains("theme=", b.Url);
        Assert.Contains((name, name, true), b.Options("ddlThemes"));
        // Only .template entries appear, named without the extension; style.css is not listed.
        Assert.Equal(new[] { "Home", "Wide" }, b.Options("ddlTemplate").Select(o => o.Text));
        Assert.Equal(File.ReadAllText(Path.Combine(site.Root, "Themes/text_templates/zadmin.css")), b["tbCSS"]);
        // The uploaded ZIP itself is not left in Themes/Static.
        Assert.False(File.Exists(Path.Combine(site.Root, "Themes/Static", name + ".zip")));
    }

    [Fact]
    public void ThemeZipWithoutTemplatesIsRefused()
    {
        string name = "Bad" + Guid.NewGuid().ToString("N").Substring(0, 6);
        var b = site.NewBrowser();
        UploadTheme(b, name, Zip("readme.txt"));
        Assert.Contains("does not contain any templates", b.Alerts()[0]);
        Assert.DoesNotContain(b.Options("ddlThemes"), o => o.Value == name);
        Assert.False(Directory.Exists(Path.Combine(site.Root, "Themes/Static", name)));

        // as an update it leaves the theme as it was
        string kept = "Kept" + Guid.NewGuid().ToString("N").Substring(0, 6);
        UploadTheme(b, kept, Zip("Home.template"));
        // An update with no templates is refused and leaves the theme's existing Home.template in
        // place.
        UploadTheme(b, kept, Zip("readme.txt"), "update");
        Assert.Contains("does not contain any templates", b.Alerts()[0]);
        Assert.Contains(b.Options("ddlThemes"), o => o.Value == kept);
        Assert.True(File.Exists(Path.Combine(site.Root, "Themes/Static", kept, "Home.template")));
    }

    [Fact]
    public void ThemeIsRemovedButNotTheLastOne()
    {
        string spare = "Spare" + Guid.NewGuid().ToString("N").Substring(0, 6);
        // Creating the folder on disk with one template makes it appear as a theme without any
        // upload.
        string folder = Path.Combine(site.Root, "Themes/Static", spare);
        Directory.CreateDirectory(folder);
        File.Copy(Path.Combine(site.Root, "Themes/Static/Default/Simple.template"), Path.Combine(folder, "Simple.template"));

        var b = site.NewBrowser();
        b.Get("z-admin/Default.aspx?m=theme");
        Assert.Contains(b.Options("ddlThemes"), o => o.Value == spare);
        // remove every theme but Default, the spare one among them
        for (int i; (i = b.Options("ddlThemes").FindIndex(o => o.Value != "Default")) > -1; )
        {
            string other = b.Options("ddlThemes")[i].Value;
            b.Get("z-admin/Default.aspx?m=theme&theme=" + i);
            b.Click("btnRemove");
            Assert.DoesNotContain(b.Options("ddlThemes"), o => o.Value == other);
        }
        Assert.False(Directory.Exists(folder));

        // With only Default left, removal is refused with an alert and its folder stays.
        b.Click("btnRemove");
        Assert.Equal(new[] { "At least one Theme must exist." }, b.Alerts());
        Assert.True(Directory.Exists(Path.Combine(site.Root, "Themes/Static/Default")));
    }

    // the ID of a template part's AppLayoutModuleManager, found by its title
    static string Part(Browser b, string title) => Regex.Match(b.Html, ">" + title +
        "</legend><table><tr>\\s*<td><select name=\"(?:[^\"]*\\$)?([^\"$]*)\\$lbModules\"").Groups[1].Value;

    // the part's list (Options stops at the '>' its values hold)
    static List<string> Modules(Browser b, string part) => Regex.Matches(Regex.Match(b.Html, "\\$" + part +
        "\\$lbModules\".*?</select>", RegexOptions.Singleline).Value, "<option (?:\\w+=\"[^\"]*\" ?)*>(.*?)</option>",
        RegexOptions.Singleline).Select(m => WebUtility.HtmlDecode(m.Groups[1].Value)).ToList();

    // AddModuleToTemplate (in its iframe) sets the module, the part's js posts back btnAdded; then saved
    static string AddModule(Browser b, string part, string button, Action<Browser> fill)
    {
        // scriptname=added makes the reply call parent["added"](); that call is asserted and
        // replaced by clicking the part's btnAdded.
        b.Get("z-admin/modules/AddModuleToTemplate.aspx?scriptname=added");
        fill(b);
        b.Click(button);
        Assert.Contains("parent[\"added\"]();", b.Html);
        b.Get("z-admin/Default.aspx?m=pagelayout&template=0");
        // Turns the part's legend title into the control ID that prefixes its lbModules and
        // buttons.
        part = Part(b, part);
        b.Click(part + "$btnAdded");
        b.Click("btnSave");
        Assert.Equal(new[] { "Changes saved!" }, b.Alerts());
        return part;
    }

    [Fact]
    public void ModulesAreAddedMovedSavedAndShownAgain()
    {
        string id = Guid.NewGuid().ToString("N").Substring(0, 6);
        var b = site.NewBrowser();
        b.Get("z-admin/Default.aspx?m=dynamictext");
        b["tbName"] = "dt" + id;
        b.Click("btnAdd");
        b.Get("z-admin/Default.aspx?m=userpage");
        b["tboxTitle"] = "Page " + id;
        b["tboxURLName"] = "page" + id;
        b["tbText"] = "<p>Page</p>";
        b.Click("btnAdd");

        AddModule(b, "Content", "btnAddHtml", f => f["tbText"] = "<p>Html " + id + "</p>");
        AddModule(b, "Content", "btnAddEmbed", f =>
        {
            f["ddlEmbedModule"] = "Dynamic Text";
            // Picks the numeric option value whose text is the dynamic text created above.
            f["ddlDT"] = Regex.Match(f.Html, "value=\"(\\d+)\">dt" + id + "<").Groups[1].Value;
        });
        string part = AddModule(b, "Content", "btnAddUserPage", f =>
        {
            f["ddlUserPage"] = "page" + id;
            f["tbUPTitle"] = "Go " + id;
            f["ddlUPRender"] = "List item";
        });
        var mine = Modules(b, part).Where(m => m.Contains(id)).ToList();
        Assert.Equal(3, mine.Count);
        Assert.Equal("<p>Html " + id + "</p>", mine[0]);
        Assert.Equal("{E}Dynamic Text;dt" + id, mine[1]);
        // A user-page link module is stored with {C} and a trailing newline.
        Assert.Matches("^\\{C\\}<li><a href=\"[^\"]+\">Go " + id + "</a></li>\n$", mine[2]);

        // The list box posts nothing when unselected, so ParseFields leaves it out; the name comes
        // from ControlName and the entry is selected by writing the field.
        b.Fields[b.ControlName(part + "$lbModules")] = mine[1];
        b.Click(part + "$btnUp");
        b.Click("btnSave");
        b.Get("z-admin/Default.aspx?m=pagelayout&template=0");
        // The embed now comes first; the last entry is compared trimmed, as it comes back after
        // the reload.
        Assert.Equal(new[] { mine[1], mine[0], mine[2].Trim() }, Modules(b, part).Where(m => m.Contains(id)));
    }

    [Fact]
    public void CopySettingsFillsTheOtherTemplatesMatchingPart()
    {
        // A unique script text identifies this module in the other template's Header part.
        string script = "var copied" + Guid.NewGuid().ToString("N").Substring(0, 6) + " = 1;";
        var b = site.NewBrowser();
        AddModule(b, "Header", "btnAddScript", f => f["tbJavascript"] = script);
        b.Click("btnCopySettings");
        Assert.Equal(new[] { "Settings copied to the other templates!" }, b.Alerts());

        b.Get("z-admin/Default.aspx?m=pagelayout&template=1");
        Assert.DoesNotContain("id='tabs'", b.Html);
        Assert.Contains("{S}" + script, Modules(b, Part(b, "Header")));
    }
}

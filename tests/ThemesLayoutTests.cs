using System;
using System.IO;
using System.Linq;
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
        b["ddlTemplate"] = "Simple";
        b.Click("ddlTemplate");
        Assert.Equal("Simple", b.Options("ddlNews")[0].Text);
        b["ddlNews"] = "Main";
        b.Click("btnSave");
        Assert.Equal(new[] { "Settings saved!" }, b.Alerts());

        b.Get("z-admin/Default.aspx?m=theme");
        Assert.Equal("Simple", b["ddlTemplate"]);
        Assert.Equal("Main", b["ddlNews"]);
        Assert.Equal("Simple", b["ddlSearch"]);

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
        Assert.Equal("body { color: #123456; }", File.ReadAllText(Path.Combine(site.Root, "Themes/Dynamic/Default/zadmin.css")));

        b.Click("btnReset");
        Assert.Contains("set to default", b.Alerts()[0]);
        Assert.Equal(File.ReadAllText(Path.Combine(site.Root, "Themes/text_templates/zadmin.css")), b["tbCSS"]);
        b.Click("btnSave");
    }

    [Fact]
    public void ThemeIsRemovedButNotTheLastOne()
    {
        string spare = "Spare" + Guid.NewGuid().ToString("N").Substring(0, 6);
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

        b.Click("btnRemove");
        Assert.Equal(new[] { "At least one Theme must exist." }, b.Alerts());
        Assert.True(Directory.Exists(Path.Combine(site.Root, "Themes/Static/Default")));
    }
}

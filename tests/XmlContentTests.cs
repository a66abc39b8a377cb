/*
 * Exercises the XML content page through Browser: definitions are added, renamed, deleted and
 * duplicates refused, XML and XSLT are saved from the editors or uploaded, and XML is fetched from
 * a URL served by a local HttpListener. Frames loads the preview and code pages shown in the
 * page's two iframes. Unique gives 8-character hex suffixes so names never clash on the shared
 * site.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

[Collection("site")]
public class XmlContentTests
{
    const string Page = "z-admin/Default.aspx?m=xmlcontent";
    /// <summary>
    /// Turns every note element into a paragraph with class "note".
    /// </summary>
    const string NotesXslt = "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\">" +
        "<xsl:output method=\"html\"/><xsl:template match=\"/\"><xsl:for-each select=\"//note\">" +
        "<p class=\"note\"><xsl:value-of select=\".\"/></p></xsl:for-each></xsl:template></xsl:stylesheet>";
    private readonly Site site;
    public XmlContentTests(Site site) { this.site = site; }

    static string Unique() { return Guid.NewGuid().ToString("N").Substring(0, 8); }

    // the pages the module's iframes show: preview, code
    static string[] Frames(Browser b)
    {
        // Expects exactly two iframes, preview first; their src values are relative to z-admin/.
        // Loading them leaves the browser on the code page, so callers Get the module page again
        // afterwards.
        var src = Regex.Matches(b.Html, "<iframe [^>]*src=\"([^\"]*)\"");
        Assert.Equal(2, src.Count);
        string preview = WebUtility.HtmlDecode(src[0].Groups[1].Value), code = WebUtility.HtmlDecode(src[1].Groups[1].Value);
        return new[] { b.Get("z-admin/" + preview), b.Get("z-admin/" + code) };
    }

    [Fact]
    public void DefinitionIsAddedRenamedAndDeletedAndADuplicateRefused()
    {
        var b = site.NewBrowser();
        string name = "def-" + Unique();
        b.Get(Page);
        b["tbPathName"] = name;
        b.Click("btnAdd");
        Assert.Contains(b.Options("ddlPaths"), o => o.Text == name && o.Selected);

        b["tbPathName"] = name;
        b.Click("btnAdd");
        // The duplicate is refused with a single alert.
        Assert.Equal(new[] { "Name of new XML content must be unique." }, b.Alerts());

        b["tbPathName"] = name + "-renamed";
        b.Click("btnSave");
        Assert.Contains(b.Options("ddlPaths"), o => o.Text == name + "-renamed" && o.Selected);
        Assert.DoesNotContain(b.Options("ddlPaths"), o => o.Text == name);

        b.Click("btnDelete");
        Assert.Equal(new[] { "XML Content deleted!" }, b.Alerts());
        Assert.DoesNotContain(b.Options("ddlPaths"), o => o.Text.StartsWith(name));
    }

    [Fact]
    public void XmlAndXsltSavedFromTheEditorsArePreviewedWithTheirCode()
    {
        var b = site.NewBrowser();
        string file = "ed-" + Unique();
        b.Get(Page);
        b["tbXmlFile"] = file;
        b["tbEditXML"] = "<notes><note>Buy milk</note></notes>";
        b.Click("btnSaveXML");
        Assert.Contains(b.Options("ddlXml"), o => o.Text == file && o.Selected);
        // The page shows the stored file name with its .xml extension.
        Assert.Contains("(" + file + ".xml)", b.Html);

        b["tbXslFile"] = file;
        b["tbEditXsl"] = NotesXslt;
        b.Click("btnSaveXsl");
        Assert.Contains(b.Options("ddlXslt"), o => o.Text == file && o.Selected);
        Assert.Equal(NotesXslt, b["tbEditXsl"]);
        Assert.Equal("<notes><note>Buy milk</note></notes>", b["tbEditXML"]);

        string[] frames = Frames(b);
        Assert.Contains("<p class=\"note\">Buy milk</p>", frames[0]);
        // The code frame shows the transformed markup as highlighted spans.
        Assert.Contains("<span class=\"html\">p</span> <span class=\"attr\">class</span>=<span class=\"str\">&quot;note&quot;</span>",
            frames[1]);
    }

    [Fact]
    public void UploadedXmlFileIsListed()
    {
        var b = site.NewBrowser();
        string file = "up-" + Unique();
        b.Get(Page);
        b.Upload("fuXML", file + ".xml", Encoding.UTF8.GetBytes("<notes><note>Uploaded</note></notes>"), "btnUploadXML");
        Assert.Contains(b.Options("ddlXml"), o => o.Text == file && o.Selected);
        Assert.Equal("<notes><note>Uploaded</note></notes>", b["tbEditXML"]);

        // A fresh load shows the uploaded file persisted.
        b.Get(Page);
        Assert.Contains(b.Options("ddlXml"), o => o.Text == file);
    }

    [Fact]
    public void XmlFromAUrlIsTransformedAndStoredWithTheDefinition()
    {
        // Same free-port trick as Site; HttpListener then serves the fixed XML below for every
        // request.
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
        free.Stop();
        var http = new HttpListener();
        http.Prefixes.Add(url);
        http.Start();
        Task.Run(() =>
        {
            try
            {
                while (true)
                {
                    // GetContext throws once http.Stop runs in the outer finally, which ends the
                    // loop through the empty catch.
                    var ctx = http.GetContext();
                    byte[] data = Encoding.UTF8.GetBytes("<links><link url=\"http://example.org/\">From the URL</link></links>");
                    ctx.Response.ContentType = "text/xml";
                    ctx.Response.OutputStream.Write(data, 0, data.Length);
                    ctx.Response.Close();
                }
            }
            catch (Exception) { } // stopped
        });
        try
        {
            var b = site.NewBrowser();
            string name = "zz-url-" + Unique();
            b.Get(Page);
            b["tbXmlURL"] = "";
            b.Click("btnGetXMLUrl");
            // An empty URL is refused before any request is made.
            Assert.Equal(new[] { "Please enter Web Service URL location" }, b.Alerts());

            // the content of a URL needs no XML file
            string xml = Path.Combine(site.Root, "App_Data/XMLContent/xml");
            // The XML folder is swapped for an empty one, and the finally restores it even when an
            // assertion fails.
            Directory.Move(xml, xml + "-aside");
            Directory.CreateDirectory(xml);
            try
            {
                b.Get(Page);
                b["tbXmlURL"] = url + "feed.xml";
                b["ddlXslt"] = "sample";
                b.Click("btnGetXMLUrl");
                Assert.Empty(b.Alerts());
                b["tbPathName"] = name;
                b.Click("btnAdd");
            }
            finally { Directory.Delete(xml, true); Directory.Move(xml + "-aside", xml); }

            b.Get(Page);
            b["ddlPaths"] = name;
            // Selecting the definition posts an AutoPostBack change, which loads its stored URL
            // back into the form.
            b.Click("ddlPaths");
            Assert.Equal(url + "feed.xml", b["tbXmlURL"]);
            Assert.Contains("active: 3", b.Html);
            Assert.Contains("<a href=\"http://example.org/\">From the URL</a>", Frames(b)[0]);

            // Removes the definition again so later runs start without it.
            b.Get(Page);
            b["ddlPaths"] = name;
            b.Click("btnDelete");
            Assert.DoesNotContain(b.Options("ddlPaths"), o => o.Text == name);
        }
        finally { http.Stop(); }
    }
}

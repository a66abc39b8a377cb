/*
 * Starts a private copy of the web site for the tests and drives its ASP.NET pages over HTTP. The
 * Site constructor copies src/WebRoot to a temp folder and deletes the copied zadmin.db. It then
 * writes an nginx config that passes every request to fastcgi-mono-server4 on a second free port,
 * starts both processes, and polls the admin page until it answers. xUnit builds one Site for
 * every class in the "site" collection, and Dispose stops the servers and removes the folder.
 * Browser keeps cookies across requests. Each Get or Post goes through Read, which asserts success
 * and reparses the form fields that the next Click, Post or Upload sends back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

// The built site (src/WebRoot) copied to a temporary folder and served by fastcgi-mono-server4 behind nginx.
public class Site : IDisposable
{
    /// <summary>
    /// Folder nginx serves as the document root; tests also read the files the site writes here.
    /// </summary>
    public string Root { get; private set; }
    public string BaseUrl { get; private set; }
    /// <summary>
    /// Temp folder holding the site copy, nginx.conf, pid, error log and nginx temp folders;
    /// Dispose deletes it.
    /// </summary>
    private readonly string run;
    private readonly Process fastcgi, nginx;

    public Site()
    {
        // Climbs four levels from the test binaries (e.g. tests/bin/<config>/<framework>/ up to
        // the repository root) to reach src/WebRoot.
        string source = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../src/WebRoot"));
        run = Directory.CreateTempSubdirectory("zadmin-test").FullName;
        File.SetUnixFileMode(run, (UnixFileMode)0x1ED); // 755: nginx workers write request bodies there
        Root = Path.Combine(run, "site");
        Copy(source, Root);
        // Only the copy is deleted, so the tests never start from the database file in the source
        // tree; App_Data must exist in the copy or File.Delete throws.
        File.Delete(Path.Combine(Root, "App_Data/zadmin.db"));

        // The OS picks each port and releases it again, so nginx and the fastcgi server can bind
        // it themselves.
        int port = FreePort(), fcgiPort = FreePort();
        BaseUrl = "http://127.0.0.1:" + port + "/";
        // "daemon off" keeps the started process as the nginx master, and every pid, log and temp
        // path points inside run so no system folder is written. PATH_INFO is sent empty and
        // SCRIPT_FILENAME is built from the document root. The 20m body limit lets theme ZIPs
        // through. In the interpolated verbatim string, {{ }} are literal braces and """" is an
        // empty quoted value.
        File.WriteAllText(Path.Combine(run, "nginx.conf"), $@"daemon off; pid {run}/nginx.pid; error_log {run}/error.log;
events {{ }}
http {{ access_log off; client_max_body_size 20m;
  client_body_temp_path {run}/body; fastcgi_temp_path {run}/fastcgi; proxy_temp_path {run}/proxy; uwsgi_temp_path {run}/uwsgi; scgi_temp_path {run}/scgi;
  server {{ listen 127.0.0.1:{port}; root {Root};
    location / {{ fastcgi_pass 127.0.0.1:{fcgiPort}; include /etc/nginx/fastcgi_params; fastcgi_param PATH_INFO """";
      fastcgi_param SCRIPT_FILENAME $document_root$fastcgi_script_name; }} }} }}");
        fastcgi = Start("fastcgi-mono-server4", $"/applications=/:{Root} /socket=tcp:127.0.0.1:{fcgiPort}");
        nginx = Start("nginx", $"-e {run}/error.log -c {run}/nginx.conf");

        // Connection failures while the servers start surface from .Result as AggregateException
        // and are retried once a second while i < 60; on the next failure the filter is false and
        // the exception escapes, failing the fixture. A non-success answer loops again at once
        // without sleeping.
        using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(120) };
        for (int i = 0; ; i++)
        {
            try { if (client.GetAsync(BaseUrl + "z-admin/Default.aspx").Result.IsSuccessStatusCode) break; }
            catch (AggregateException) when (i < 60) { Thread.Sleep(1000); }
        }
    }

    static Process Start(string file, string args)
    {
        // Both streams are redirected and drained by empty async handlers, so a chatty child never
        // blocks on a full pipe.
        var psi = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
        var p = Process.Start(psi);
        p.OutputDataReceived += (s, e) => { };
        p.ErrorDataReceived += (s, e) => { };
        p.BeginOutputReadLine();
        p.BeginErrorReadLine();
        return p;
    }

    static int FreePort()
    {
        // Port 0 lets the OS choose a free port; Stop releases it before it is returned.
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    static void Copy(string from, string to)
    {
        // Target directories are made by replacing the source prefix in each path; files under any
        // /obj/ folder are skipped.
        foreach (string dir in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
            Directory.CreateDirectory(dir.Replace(from, to));
        // Covers a source with no subdirectories, where the loop above creates nothing.
        Directory.CreateDirectory(to);
        foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            if (!file.Contains("/obj/"))
                File.Copy(file, file.Replace(from, to));
    }

    public Browser NewBrowser() { return new Browser(BaseUrl); }

    public void Dispose()
    {
        // a TERM lets the nginx master stop its workers too; Kill would leave them running
        Process.Start("kill", "-TERM " + nginx.Id).WaitForExit();
        // Waits up to 5 s for the master to exit; whatever still runs is then killed, and an
        // InvalidOperationException from Kill is ignored.
        nginx.WaitForExit(5000);
        foreach (var p in new[] { nginx, fastcgi })
        {
            try { p.Kill(); p.WaitForExit(5000); } catch (InvalidOperationException) { }
        }
        // A folder that cannot be removed is left behind rather than failing teardown.
        try { Directory.Delete(run, true); } catch (IOException) { }
    }
}

/// <summary>
/// xUnit creates one Site for all classes marked [Collection("site")] and disposes it after them;
/// tests in one collection do not run in parallel.
/// </summary>
[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<Site> { }

// A session with the site: GET a page, read its form, change fields, post it back.
public class Browser
{
    /// <summary>
    /// The cookie container carries session cookies between requests, and BaseAddress lets callers
    /// pass paths like "z-admin/Default.aspx".
    /// </summary>
    private readonly HttpClient client;
    public string Html { get; private set; }
    public string Url { get; private set; }
    /// <summary>
    /// Name/value pairs of the last page's form as a browser would submit them; setters and Check
    /// edit it, and Click copies it before posting.
    /// </summary>
    public Dictionary<string, string> Fields { get; private set; }

    public Browser(string baseUrl)
    {
        client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() })
        { BaseAddress = new Uri(baseUrl), Timeout = TimeSpan.FromSeconds(180) };
    }

    public string Get(string url)
    {
        var response = client.GetAsync(url).Result;
        return Read(response);
    }

    string Read(HttpResponseMessage response)
    {
        // Path and query of the final request after redirects, without the leading slash (e.g.
        // "z-admin/Default.aspx?m=theme"); FormUri resolves the form action against it.
        Url = response.RequestMessage.RequestUri.PathAndQuery.TrimStart('/');
        Html = response.Content.ReadAsStringAsync().Result;
        // The page body is the assertion message, and the second check rejects ASP.NET error pages
        // sent with a success status.
        Assert.True(response.IsSuccessStatusCode, Html);
        Assert.DoesNotContain("Server Error in", Html);
        Fields = ParseFields(Html);
        return Html;
    }

    /// <summary>
    /// Needs whitespace before the attribute and a double-quoted value; single-quoted or unquoted
    /// values give null. Entities are decoded, so value="a&amp;amp;b" gives "a&amp;b".
    /// </summary>
    static string Attr(string tag, string name)
    {
        var m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"", RegexOptions.IgnoreCase);
        return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
    }

    /// <summary>
    /// Later controls with the same name overwrite earlier ones; unnamed inputs, buttons, file
    /// inputs and unchecked checkboxes or radios are left out, as a browser leaves them out.
    /// </summary>
    static Dictionary<string, string> ParseFields(string html)
    {
        var fields = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(html, "<input[^>]*>", RegexOptions.IgnoreCase))
        {
            string name = Attr(m.Value, "name"), type = (Attr(m.Value, "type") ?? "text").ToLower();
            if (name == null || type == "submit" || type == "button" || type == "image" || type == "file") continue;
            if ((type == "checkbox" || type == "radio") && !Regex.IsMatch(m.Value, "\\schecked", RegexOptions.IgnoreCase)) continue;
            fields[name] = Attr(m.Value, "value") ?? (type == "checkbox" ? "on" : "");
        }
        foreach (Match m in Regex.Matches(html, "<textarea([^>]*)>(.*?)</textarea>", RegexOptions.Singleline | RegexOptions.IgnoreCase))
            fields[Attr(m.Groups[1].Value, "name")] = WebUtility.HtmlDecode(m.Groups[2].Value.StartsWith("\r\n") ? m.Groups[2].Value.Substring(2) : m.Groups[2].Value.TrimStart('\n'));
        foreach (Match m in Regex.Matches(html, "<select([^>]*)>(.*?)</select>", RegexOptions.Singleline | RegexOptions.IgnoreCase))
        {
            var options = Regex.Matches(m.Groups[2].Value, "<option[^>]*>", RegexOptions.IgnoreCase).Cast<Match>().ToList();
            var selected = options.FirstOrDefault(o => Regex.IsMatch(o.Value, "\\sselected", RegexOptions.IgnoreCase));
            bool multiple = Regex.IsMatch(m.Groups[1].Value, "\\s(multiple|size)=", RegexOptions.IgnoreCase);
            // A list with no selected option posts its first option, unless it is empty or has
            // multiple or size, which makes it a list box that posts nothing.
            if (selected == null && (multiple || options.Count == 0)) continue;
            fields[Attr(m.Groups[1].Value, "name")] = Attr((selected ?? options[0]).Value, "value");
        }
        return fields;
    }

    // the field whose name ends with the control's ID
    public string Name(string id)
    {
        // WebForms names nested controls like "ctl00$body$tbName", so an ID matches exactly or
        // after the last "$"; the first key found wins.
        string key = Fields.Keys.FirstOrDefault(k => k == id || k.EndsWith("$" + id));
        Assert.True(key != null, "no field " + id);
        return key;
    }

    public string this[string id]
    {
        // Only finds names present in Fields; an unchecked checkbox is absent and needs Check
        // instead.
        get { return Fields[Name(id)]; }
        set { Fields[Name(id)] = value; }
    }

    // the name in the page of the control with that ID
    public string ControlName(string id)
    {
        // Searches the raw HTML rather than Fields, so buttons, file inputs, list boxes and
        // unchecked boxes are found too; no match yields "" and fails the assertion.
        string name = Regex.Match(Html, "name=\"((?:[^\"]*\\$)?" + Regex.Escape(id) + ")\"").Groups[1].Value;
        Assert.True(name.Length > 0, "no control " + id);
        return name;
    }

    public void Check(string id, bool on)
    {
        string key = ControlName(id);
        // An unchecked box is removed so it is not posted at all.
        if (on) Fields[key] = "on"; else Fields.Remove(key);
    }

    // posts the form as the named button (its ID), or as a change of the named list (AutoPostBack)
    public string Click(string id, Dictionary<string, string> extra = null)
    {
        // Works on a copy so Fields keeps the page's own values for a retry.
        string name = ControlName(id);
        var fields = new Dictionary<string, string>(Fields);
        // Image buttons post name.x and name.y, submit buttons post their value, and anything else
        // posts as __EVENTTARGET the way __doPostBack does; the pattern needs type before name
        // within the tag.
        bool button = Regex.IsMatch(Html, "<input[^>]*type=\"(submit|image)\"[^>]*name=\"" + Regex.Escape(name) + "\"");
        if (Regex.IsMatch(Html, "<input[^>]*type=\"image\"[^>]*name=\"" + Regex.Escape(name) + "\""))
        { fields[name + ".x"] = "1"; fields[name + ".y"] = "1"; }
        else if (button) fields[name] = Attr(Regex.Match(Html, "<input[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>").Value, "value") ?? "";
        else { fields["__EVENTTARGET"] = name; fields["__EVENTARGUMENT"] = ""; }
        // Extra values go in last and override any field of the same name.
        if (extra != null) foreach (var kv in extra) fields[kv.Key] = kv.Value;
        return Post(fields);
    }

    Uri FormUri()
    {
        // The first form's action is decoded (&amp; to &) and resolved against the current page;
        // an empty action resolves to the page itself.
        string action = WebUtility.HtmlDecode(Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value);
        return new Uri(new Uri(client.BaseAddress, Url), action);
    }

    public string Post(Dictionary<string, string> fields)
    {
        return Read(client.PostAsync(FormUri(), new FormUrlEncodedContent(fields)).Result);
    }

    // posts the form as the named button, with a file in the named file field
    public string Upload(string field, string fileName, byte[] content, string button)
    {
        // Every field becomes a string part; the button is sent with the fixed value "Upload", and
        // the file part carries fileName.
        var form = new MultipartFormDataContent();
        foreach (var kv in Fields) form.Add(new StringContent(kv.Value), kv.Key);
        form.Add(new StringContent("Upload"), ControlName(button));
        form.Add(new ByteArrayContent(content), ControlName(field), fileName);
        return Read(client.PostAsync(FormUri(), form).Result);
    }

    // the messages of the page's alert(...) startup scripts
    public List<string> Alerts()
    {
        // Captures alert('...') text allowing backslash escapes such as \'; Regex.Unescape then
        // turns those escapes back into characters.
        return Regex.Matches(Html, "alert\\('((?:[^'\\\\]|\\\\.)*)'\\)").Cast<Match>()
            .Select(m => Regex.Unescape(m.Groups[1].Value)).ToList();
    }

    // the options of a list: (value, text, selected)
    public List<(string Value, string Text, bool Selected)> Options(string id)
    {
        // The name must contain "$" before the ID, so only nested lists are found; each option
        // gives its value attribute, decoded text and whether it carries selected.
        var m = Regex.Match(Html, "<select[^>]*name=\"[^\"]*\\$" + Regex.Escape(id) + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline);
        Assert.True(m.Success, "no list " + id);
        return Regex.Matches(m.Groups[1].Value, "<option([^>]*)>(.*?)</option>", RegexOptions.Singleline).Cast<Match>()
            .Select(o => (Attr(o.Groups[1].Value, "value"), WebUtility.HtmlDecode(o.Groups[2].Value),
                Regex.IsMatch(o.Groups[1].Value, "\\sselected"))).ToList();
    }
}

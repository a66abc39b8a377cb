using System;
using System.Data;
using System.IO;
using System.Web.Hosting;

namespace ZAdmin
{
    // Text made by code: the code is the body of a user control (markup, <%= %>, <script runat="server">).
    public static class DynamicText
    {
        public static DataTable GetDynamicText()
        {
            return Database.GetTable("SELECT id, name, caching, code FROM dynamic_text ORDER BY name");
        }

        public static void AddDynamicText(string name, int caching, string code)
        {
            Database.Execute("INSERT INTO dynamic_text (name, caching, code) VALUES (@p0, @p1, @p2)", name, caching, code);
        }

        public static void SaveDynamicText(int id, string name, int caching, string code)
        {
            Database.Execute("UPDATE dynamic_text SET name = @p1, caching = @p2, code = @p3 WHERE id = @p0", id, name, caching, code);
        }

        public static void DeleteDynamicText(int id)
        {
            Database.Execute("DELETE FROM dynamic_text WHERE id = @p0", id);
        }

        // writes ~/PreviewDynamicText_<ticks>.ascx, which ~/PreviewDynamicText.aspx shows.
        // A new name each time, so the host compiles it on the first request; the previous preview file is removed.
        public static void SavePreviewControl(string code)
        {
            foreach (string old in Directory.GetFiles(HostingEnvironment.MapPath("~/"), "PreviewDynamicText*.ascx"))
                File.Delete(old);
            File.WriteAllText(HostingEnvironment.MapPath("~/PreviewDynamicText_" + DateTime.Now.Ticks + ".ascx"), "<%@ Control Language=\"C#\" %>\n" + code);
        }
    }
}

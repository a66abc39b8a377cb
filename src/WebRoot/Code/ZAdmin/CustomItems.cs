/*
 * Keeps custom repeater items in custom_items and builds a preview user control from template
 * text. The add, save and delete calls pass values straight to Database. cache is stored in
 * caching and using_clause in the quoted "using" column. SavePreviewControl puts together a
 * Control directive, Import directives, a server script block and an asp:Repeater from the pieces.
 * It then swaps the preview file on disk.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Web.Hosting;

namespace ZAdmin
{
    // Repeater-based items: header, item, alternating item, separator and footer templates, imports and code.
    public static class CustomItems
    {
        public static DataTable GetCustomItems()
        {
            return Database.GetTable("SELECT id, name, caching, header, footer, item, altitem, separator, \"using\", code FROM custom_items ORDER BY name");
        }

        public static void AddCustomItems(string name, int cache, string header, string footer, string item, string altitem, string separator, string using_clause, string code)
        {
            Database.Execute("INSERT INTO custom_items (name, caching, header, footer, item, altitem, separator, \"using\", code) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)",
                name, cache, header, footer, item, altitem, separator, using_clause, code);
        }

        public static void SaveCustomItems(int id, string name, int cache, string header, string footer, string item, string altitem, string separator, string using_clause, string code)
        {
            Database.Execute("UPDATE custom_items SET name = @p1, caching = @p2, header = @p3, footer = @p4, item = @p5, altitem = @p6, separator = @p7, \"using\" = @p8, code = @p9 WHERE id = @p0",
                id, name, cache, header, footer, item, altitem, separator, using_clause, code);
        }

        public static void DeleteCustomItems(int id)
        {
            Database.Execute("DELETE FROM custom_items WHERE id = @p0", id);
        }

        // writes ~/PreviewItems_<ticks>.ascx, which ~/PreviewItems.aspx shows; the code binds the repeater "rptItems".
        // A new name each time, so the host compiles it on the first request; the previous preview file is removed.
        public static void SavePreviewControl(string header, string footer, string item, string altitem, string separator, string using_clause, string code)
        {
            StringBuilder sb = new StringBuilder("<%@ Control Language=\"C#\" %>\n");
            // Semicolons and line breaks both separate entries, so "using System; using
            // System.Linq;" gives one Import for each namespace. using_clause must not be null.
            foreach (string u in using_clause.Split(new char[] { ';', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string ns = u.Trim();
                // A leading "using " is stripped, so "using System.Text" and "System.Text" give
                // the same directive. The test is case-sensitive.
                if (ns.StartsWith("using "))
                    ns = ns.Substring(6).Trim();
                // Pieces that hold only whitespace, such as the gap in "a; " before a line break,
                // trim to nothing and are skipped.
                if (ns.Length > 0)
                    sb.Append("<%@ Import Namespace=\"" + ns + "\" %>\n");
            }
            // code is placed verbatim inside the server script block, so it must be valid member
            // code for the control.
            sb.Append("<script runat=\"server\">\n" + code + "\n</script>\n");
            sb.Append("<asp:Repeater ID=\"rptItems\" runat=\"server\">\n");
            sb.Append("<HeaderTemplate>" + header + "</HeaderTemplate>\n");
            sb.Append("<ItemTemplate>" + item + "</ItemTemplate>\n");
            // The alternating template is written only for a non-empty altitem; otherwise every
            // row uses ItemTemplate. altitem must not be null.
            if (altitem.Length > 0)
                sb.Append("<AlternatingItemTemplate>" + altitem + "</AlternatingItemTemplate>\n");
            // The separator and footer templates are always written, even when empty.
            sb.Append("<SeparatorTemplate>" + separator + "</SeparatorTemplate>\n");
            sb.Append("<FooterTemplate>" + footer + "</FooterTemplate>\n");
            sb.Append("</asp:Repeater>\n");
            // Earlier preview files are deleted before the new one is written, so at most one
            // preview from this method remains.
            foreach (string old in Directory.GetFiles(HostingEnvironment.MapPath("~/"), "PreviewItems*.ascx"))
                File.Delete(old);
            File.WriteAllText(HostingEnvironment.MapPath("~/PreviewItems_" + DateTime.Now.Ticks + ".ascx"), sb.ToString());
        }
    }
}

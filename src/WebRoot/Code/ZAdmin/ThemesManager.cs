/*
 * Reads themes from the file system and keeps their module and override settings in the database.
 * Theme names are the folder names under Themes/Static. Templates are the *.template file names
 * without extension. Template parts are the holder comments parsed out of a template's HTML.
 * Modules are assigned per theme, template and holder in template_part_modules, where row id keeps
 * their order. Template overrides go in template_overrides.
 */
using System;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using System.Web.Hosting;

namespace ZAdmin
{
    // A theme is a folder Themes/Static/<theme>/ of *.template files.
    public static class ThemesManager
    {
        private static string ThemeFolder(string theme)
        {
            return HostingEnvironment.MapPath("~/Themes/Static/" + theme);
        }

        public static DataTable GetAvailableThemes()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("theme_name");
            string[] dirs = Directory.GetDirectories(HostingEnvironment.MapPath("~/Themes/Static"));
            // An ordinal sort is independent of culture and puts uppercase before lowercase, so
            // "Zen" comes before "alpha".
            Array.Sort(dirs, StringComparer.Ordinal);
            foreach (string d in dirs)
                dt.Rows.Add(Path.GetFileName(d));
            return dt;
        }

        public static DataTable GetThemeTemplates(string theme)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("master_name");
            string folder = ThemeFolder(theme);
            // An empty theme name would map to Themes/Static itself, so it is turned away before
            // listing. A missing folder also gives an empty table rather than an exception.
            if (theme.Length == 0 || !Directory.Exists(folder))
                return dt;

            string[] files = Directory.GetFiles(folder, "*.template");
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string f in files)
                dt.Rows.Add(Path.GetFileNameWithoutExtension(f));
            return dt;
        }

        // the template's <!--holder name="..." title="..." group="..."--> marks, in file order
        public static DataTable GetTemplateParts(string theme, string template)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("holder_name");
            dt.Columns.Add("holder_title");
            dt.Columns.Add("holder_group");
            // template is the bare name returned by GetThemeTemplates; the extension is added
            // here.
            string file = Path.Combine(ThemeFolder(theme), template + ".template");
            if (!File.Exists(file))
                return dt;

            string html = File.ReadAllText(file);
            // A mark needs whitespace after "holder". The attribute text runs to the first "-->",
            // and a ">" inside the mark keeps that mark from matching.
            foreach (Match m in Regex.Matches(html, "<!--\\s*holder\\s+([^>]*?)-->"))
            {
                string attrs = m.Groups[1].Value;
                // A missing attribute gives an empty string. For example, <!--holder name="left"
                // title="Left"--> gives the row ("left", "Left", ""), which falls in the "" group.
                dt.Rows.Add(Attribute(attrs, "name"), Attribute(attrs, "title"), Attribute(attrs, "group"));
            }
            return dt;
        }

        private static string Attribute(string attrs, string name)
        {
            // \b keeps name from matching inside username=. Values must use double quotes, and
            // only the first occurrence counts. name goes into the pattern unescaped, so it must
            // be a plain word.
            Match m = Regex.Match(attrs, "\\b" + name + "\\s*=\\s*\"([^\"]*)\"");
            return m.Success ? m.Groups[1].Value : "";
        }

        public static DataTable GetTemplatePartsGroups(string theme, string template)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("holder_group");
            // Collects distinct groups in first-seen order; parts with groups top, "", top, side
            // give top, "", side.
            foreach (DataRow dr in GetTemplateParts(theme, template).Rows)
            {
                string group = dr["holder_group"].ToString();
                // Doubling single quotes escapes the group for the DataTable filter, so a group
                // named O'Neil still matches itself.
                if (dt.Select("holder_group = '" + group.Replace("'", "''") + "'").Length == 0)
                    dt.Rows.Add(group);
            }
            return dt;
        }

        public static DataTable GetModulesForTemplatePart(string theme, string template, string holder)
        {
            // ORDER BY id returns modules in the order they were added since the holder was last
            // cleared.
            return Database.GetTable("SELECT module_name FROM template_part_modules " +
                "WHERE theme = @p0 AND template = @p1 AND holder = @p2 ORDER BY id", theme, template, holder);
        }

        public static void ClearModulesFromTemplatePart(string theme, string template, string holder)
        {
            // Reordering a holder's modules therefore means clearing it and adding them again in
            // the wanted order.
            Database.Execute("DELETE FROM template_part_modules WHERE theme = @p0 AND template = @p1 AND holder = @p2",
                theme, template, holder);
        }

        public static void AddModuleToTemplatePart(string theme, string template, string holder, string module)
        {
            // Nothing checks for duplicates: adding the same module twice gives two rows, and it
            // is listed twice.
            Database.Execute("INSERT INTO template_part_modules (theme, template, holder, module_name) VALUES (@p0, @p1, @p2, @p3)",
                theme, template, holder, module);
        }

        public static DataTable GetTemplateOverrides()
        {
            // theme is not selected, so overrides from every theme come back together with nothing
            // to show which theme each belongs to.
            return Database.GetTable("SELECT template, page FROM template_overrides");
        }

        public static void ClearTemplateOverrides()
        {
            // Removes the overrides of every theme, not just one.
            Database.Execute("DELETE FROM template_overrides");
        }

        public static void AddTemplateOverride(string theme, string template, string page)
        {
            Database.Execute("INSERT INTO template_overrides (theme, template, page) VALUES (@p0, @p1, @p2)",
                theme, template, page);
        }
    }
}

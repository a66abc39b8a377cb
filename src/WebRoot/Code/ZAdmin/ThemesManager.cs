using System;
using System.Data;
using System.IO;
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

        public static DataTable GetThemeTemplates(string theme)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("master_name");
            string folder = ThemeFolder(theme);
            if (theme.Length == 0 || !Directory.Exists(folder))
                return dt;

            string[] files = Directory.GetFiles(folder, "*.template");
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string f in files)
                dt.Rows.Add(Path.GetFileNameWithoutExtension(f));
            return dt;
        }
    }
}

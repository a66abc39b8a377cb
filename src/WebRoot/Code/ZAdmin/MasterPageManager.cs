using System;
using System.IO;
using System.Text;
using System.Web.Hosting;

namespace ZAdmin
{
    // The files of a theme: Themes/Static/<theme>/ (its templates) and Themes/Dynamic/<theme>/zadmin.css.
    public static class MasterPageManager
    {
        // update: the theme keeps the CSS given; a new theme gets Themes/text_templates/zadmin.css
        public static void CreateTheme(string name, bool update, string css)
        {
            string folder = HostingEnvironment.MapPath("~/Themes/Dynamic/" + name);
            Directory.CreateDirectory(folder);
            if (!update)
                css = File.ReadAllText(HostingEnvironment.MapPath("~/Themes/text_templates/zadmin.css"), Encoding.UTF8);
            File.WriteAllText(Path.Combine(folder, "zadmin.css"), css, Encoding.UTF8);
        }

        // removeSettings: also the modules of its template parts and its template overrides
        public static void DeleteTheme(string name, bool removeSettings, ref Exception ex)
        {
            try
            {
                Utils.Misc.DeleteDirectory(HostingEnvironment.MapPath("~/Themes/Static/" + name));
                Utils.Misc.DeleteDirectory(HostingEnvironment.MapPath("~/Themes/Dynamic/" + name));
            }
            catch (Exception e)
            {
                ex = e;
                return;
            }

            if (removeSettings)
            {
                Database.Execute("DELETE FROM template_part_modules WHERE theme = @p0", name);
                Database.Execute("DELETE FROM template_overrides WHERE theme = @p0", name);
            }
        }
    }
}

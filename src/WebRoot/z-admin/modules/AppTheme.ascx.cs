/*
 * Admin control for picking the site theme and its default master template, editing a theme's
 * zadmin.css, mapping special page types to other templates of that theme, and uploading or
 * removing themes. On a first load, BindThemes fills the theme list and the CSS box and calls
 * BindThemeTemplates. Page_Load then calls BindThemeTemplates again and BindPageTemplates, which
 * fills eight override lists from the chosen template. Changing either top dropdown redirects back
 * with list indices in the query string, so the choice is carried as positions, not view state.
 * Saving writes the CSS file, rebuilds the override rows, stores theme and template in
 * configuration and clears the Application cache.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Util;
using ZAdmin;
using Utils;
using Ionic.Zip;

using MethodExtensions;
public partial class z_admin_modules_AppTheme :System.Web.UI.UserControl
{        

    /// <summary>
    /// Rebuilds the theme list and picks the selection. With no "theme" query value it matches the
    /// stored app_theme by trimmed, case-sensitive text. With an integer value it uses that as a
    /// list index. The selected theme's CSS is then loaded into tbCSS, and its templates are bound.
    /// </summary>
    private void BindThemes() {
        ddlThemes.Items.Clear();
        //retrive current theme
        string currentTheme = ZAdmin.Configuration.GetConfigurationValue("app_theme").Rows[0]["value"].ToString();

        DataTable themes = ZAdmin.ThemesManager.GetAvailableThemes();

        // Value and text are both the theme name, so SelectedItem.Text is later used directly as
        // the theme folder name in paths.
        ddlThemes.DataValueField = "theme_name";
        ddlThemes.DataTextField = "theme_name";
        ddlThemes.DataSource = themes;
        ddlThemes.DataBind();

        //if selected index is not supplied on query string
        if (Request.QueryString["theme"] == null) {
            //select previously selected theme (selected_theme)
            for (int i = 0; i < ddlThemes.Items.Count; i++) {
                string current = ddlThemes.Items[i].Text.Trim();
                if (current == currentTheme) {
                    ddlThemes.SelectedIndex = i;
                    break;
                }
            }
        }
        //else check if query string exists
        else if (Request.QueryString["theme"].IsInteger()) {
            //if yes try to get new theme
            int selectedIndex = Request.QueryString["theme"].ToInt32();
            //if id exists
            if (selectedIndex >= 0 && selectedIndex < ddlThemes.Items.Count) {
                ddlThemes.SelectedIndex = selectedIndex;
            }
        }

        //add text to zadmin.css textbox
        if (ddlThemes.SelectedIndex > -1) {
            //check if dynamic zadmin.css exists
            string dynamicCSSPath =
                Server.MapPath("~/Themes/Dynamic/" + ddlThemes.SelectedItem.Text.Trim() + "/zadmin.css");

            //if dynamic zadmin.css exists
            if (System.IO.File.Exists(dynamicCSSPath)) {
                tbCSS.Text = System.IO.File.ReadAllText(dynamicCSSPath, System.Text.Encoding.UTF8);
            }
            else {
                tbCSS.Text =
                    System.IO.File.ReadAllText(
                        Server.MapPath("~/Themes/text_templates/zadmin.css"), System.Text.Encoding.UTF8);
            }
        }

        //bind templates
        BindThemeTemplates();
    }

    /// <summary>
    /// Fills the template list for the selected theme. A valid integer "template" query value picks
    /// by index. With no such value, the stored app_default_template is matched by trimmed text. A
    /// non-integer or out-of-range value leaves the first item selected.
    /// </summary>
    private void BindThemeTemplates() {
        ddlTemplate.Items.Clear();

        //if not selected index
        if (ddlThemes.SelectedIndex == -1) {
            // With no theme selected the template list stays empty.
            return;
        }

        //retrive current template
        string currentTemplate = ZAdmin.Configuration.GetConfigurationValue("app_default_template").Rows[0]["value"].
            ToString();

        DataTable templates = ZAdmin.ThemesManager.GetThemeTemplates(ddlThemes.SelectedItem.Text.Trim());

        ddlTemplate.DataValueField = "master_name";
        ddlTemplate.DataTextField = "master_name";
        ddlTemplate.DataSource = templates;
        ddlTemplate.DataBind();


        //if selected index is supplied on query string
        if (Request.QueryString["template"] != null) {
            // Trimmed before parsing, so " 1 " selects the second template.
            string sel_template = Request.QueryString["template"].Trim();
            if (sel_template.IsInteger()) {
                int selectedTemplatesIndex = sel_template.ToInt32();
                if (selectedTemplatesIndex >= 0 && selectedTemplatesIndex < ddlTemplate.Items.Count) {
                    ddlTemplate.SelectedIndex = selectedTemplatesIndex;
                }
            }
        }
        else {
            //select previously selected template
            for (int i = 0; i < ddlTemplate.Items.Count; i++) {
                string current = ddlTemplate.Items[i].Text.Trim();
                if (current == currentTemplate) {
                    ddlTemplate.SelectedIndex = i;
                    break;
                }
            }
        }
    }
    
    //ADD SPECIAL PAGES STUFF
    private void AddDataTableToDropDownListControl(string defaultTemplate,DropDownList ddl,DataTable data) { 
            //add default template
        ddl.Items.Clear();
        // The current default template goes at index 0 with its name as text and value. Every
        // other template follows once, skipping the default. Index 0 therefore means "no
        // override", which btnSave_Click relies on when it only stores lists whose SelectedIndex
        // is above 0.
        ddl.Items.Add(new ListItem(defaultTemplate) );
        foreach (DataRow row in data.Rows) {
            string aTemplate = row["master_name"].ToString().Trim();
            if (aTemplate != defaultTemplate) {
                ddl.Items.Add(new ListItem(aTemplate,aTemplate));
            }
        }
    }

    /// <summary>
    /// Requires both a selected theme and a selected template, since it reads SelectedItem.Text
    /// from each.
    /// </summary>
    private void BindPageTemplates() {
        string selectedTheme = ddlThemes.SelectedItem.Text.Trim();
        string selectedTemplate = ddlTemplate.SelectedItem.Text.Trim();

        //retrive theme templates
        #region populate dropdown listss
        DataTable templates = ZAdmin.ThemesManager.GetThemeTemplates(selectedTheme);

        // All eight lists get the same items, so the index and text of a template match across
        // them.
        AddDataTableToDropDownListControl(selectedTemplate, ddlColumns, templates);
        AddDataTableToDropDownListControl(selectedTemplate, ddlDetail, templates);
        AddDataTableToDropDownListControl(selectedTemplate, ddlNews, templates);
        AddDataTableToDropDownListControl(selectedTemplate, ddlPages, templates);
        AddDataTableToDropDownListControl(selectedTemplate, ddlSearch, templates);
        AddDataTableToDropDownListControl(selectedTemplate, ddlStartPage, templates);
        AddDataTableToDropDownListControl(selectedTemplate, ddlCustomPage, templates);
        AddDataTableToDropDownListControl(selectedTemplate, ddlErrorPage, templates);
        #endregion

        //hide/display special pages
        fsPages.Visible = ddlStartPage.Items.Count > 1;

        //get templates overrides
        DataTable overrides = ZAdmin.ThemesManager.GetTemplateOverrides();
        // Each override row holds a "template" and a "page" key. The row's template is selected by
        // text in the matching list. Rows whose template is not in this theme's list, or whose
        // page key is unknown, change nothing.
        foreach (DataRow row in overrides.Rows) {
            string template = row["template"].ToString().Trim();
            string page = row["page"].ToString().Trim();

            switch (page) {
                case "start_page":
                    if (ddlStartPage.Items.FindByText(template) != null) {
                        // The selection is cleared before setting Selected on the found item,
                        // because a DropDownList with two selected items throws when it renders.
                        ddlStartPage.SelectedIndex = -1;
                        ddlStartPage.Items.FindByText(template).Selected = true;
                    }
                    break;
                case "detail":
                    if (ddlDetail.Items.FindByText(template) != null) {
                        ddlDetail.SelectedIndex = -1;
                        ddlDetail.Items.FindByText(template).Selected = true;
                    }
                    break;
                case "columns":
                    if (ddlColumns.Items.FindByText(template) != null) {
                        ddlColumns.SelectedIndex = -1;
                        ddlColumns.Items.FindByText(template).Selected = true;
                    }
                    break;
                case "news":
                    if (ddlNews.Items.FindByText(template) != null) {
                        ddlNews.SelectedIndex = -1;
                        ddlNews.Items.FindByText(template).Selected = true;
                    }
                    break;
                case "pages":
                    if (ddlPages.Items.FindByText(template) != null) {
                        ddlPages.SelectedIndex = -1;
                        ddlPages.Items.FindByText(template).Selected = true;
                    }
                    break;
                case "search":
                    if (ddlSearch.Items.FindByText(template) != null) {
                        ddlSearch.SelectedIndex = -1;
                        ddlSearch.Items.FindByText(template).Selected = true;
                    }
                    break;
                case "custom_page":
                    if (ddlCustomPage.Items.FindByText(template) != null) {
                        ddlCustomPage.SelectedIndex = -1;
                        ddlCustomPage.Items.FindByText(template).Selected = true;
                    }
                    break;

                case "error_page":
                    if (ddlErrorPage.Items.FindByText(template) != null) {
                        ddlErrorPage.SelectedIndex = -1;
                        ddlErrorPage.Items.FindByText(template).Selected = true;
                    }
                    break;
            }
        }
        
    }
    
    #region Event Handlers
    /// <summary>
    /// Binding runs only on a first request. The dropdown handlers redirect, so every change of
    /// theme or template arrives here as a fresh request that rebinds from the query string.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {        
        if (IsPostBack) {
            return;
        }

        BindThemes();
        BindThemeTemplates();
        BindPageTemplates();
    }

    protected void ddlThemes_SelectedIndexChanged(object sender, EventArgs e) {
        // The theme is passed as its list index, so the third theme gives theme=2. The template
        // parameter is dropped, so the new theme's template falls back to the stored default.
        string url = "Default.aspx?m=theme&theme=" + ddlThemes.SelectedIndex.ToString();
        Response.Redirect(url);
    }

    protected void ddlTemplate_SelectedIndexChanged(object sender, EventArgs e) {
        // The current theme index is kept so that the template index is read against the same
        // theme's list after the redirect.
        string theme = Request.QueryString["theme"].NullToEmptyString();
        string url = "Default.aspx?m=theme&template=" + ddlTemplate.SelectedIndex.ToString();
        if (theme.Length > 0) {
            url = "Default.aspx?m=theme&theme=" + theme + "&template=" + ddlTemplate.SelectedIndex.ToString();
        }
        Response.Redirect(url);        
    }

    /// <summary>
    /// Persists everything on the form: CSS text, the per-page template overrides, and then,
    /// through btnSetTheme_Click, the chosen theme and default template.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e) {
        //check if theme is selected
        if (ddlThemes.SelectedItem == null){return;}

        //theme
        string theme = ddlThemes.SelectedItem.Text.Trim();
        // Assumes a template is selected; a theme without templates would make SelectedItem null
        // here.
        string template = ddlTemplate.SelectedItem.Text.Trim();

        // Drops the Application entry keyed by the theme and template names joined together, such
        // as "parts_" + "blue" + "main".
        System.Web.HttpContext.Current.Application["parts_" + theme + template] = null;

        //css
        string dynamic_css_content = tbCSS.Text;
        // A blank CSS box writes nothing, so the existing dynamic file is kept. File.WriteAllText
        // needs the theme's Dynamic folder to exist already.
        if (dynamic_css_content.Trim().Length > 0) {
            string dynamicCSSFilePath =
                Server.MapPath("~/Themes/Dynamic/" + ddlThemes.SelectedItem.Text.Trim() + "/zadmin.css");
            System.IO.File.WriteAllText(dynamicCSSFilePath, dynamic_css_content, System.Text.Encoding.UTF8);
        }

        //columns,detail,news,pages,search
        string columns = ddlColumns.SelectedItem.Text.Trim();
        string detail = ddlDetail.SelectedItem.Text.Trim();
        string news = ddlNews.SelectedItem.Text.Trim();
        string pages = ddlPages.SelectedItem.Text.Trim();
        string search = ddlSearch.SelectedItem.Text.Trim();
        string startpage = ddlStartPage.SelectedItem.Text.Trim();
        string custompage = ddlCustomPage.SelectedItem.Text.Trim();
        string errorpage = ddlErrorPage.SelectedItem.Text.Trim();

        //remove all old template overrides
        ZAdmin.ThemesManager.ClearTemplateOverrides();
        
        if (ddlColumns.SelectedIndex > 0) {
            ZAdmin.ThemesManager.AddTemplateOverride(theme, columns, "columns");
        }
        if (ddlDetail.SelectedIndex > 0) {
            ZAdmin.ThemesManager.AddTemplateOverride(theme, detail, "detail");
        }
        if (ddlNews.SelectedIndex > 0) {
            ZAdmin.ThemesManager.AddTemplateOverride(theme, news, "news");
        }
        if (ddlPages.SelectedIndex > 0) {
            ZAdmin.ThemesManager.AddTemplateOverride(theme, pages, "pages");
        }
        if (ddlSearch.SelectedIndex > 0) {
            ZAdmin.ThemesManager.AddTemplateOverride(theme, search, "search");
        }
        if (ddlStartPage.SelectedIndex > 0) {
            ZAdmin.ThemesManager.AddTemplateOverride(theme, startpage, "start_page");
        }
        if (ddlCustomPage.SelectedIndex > 0) {
            ZAdmin.ThemesManager.AddTemplateOverride(theme, custompage, "custom_page");
        }
        if (ddlErrorPage.SelectedIndex > 0) {
            ZAdmin.ThemesManager.AddTemplateOverride(theme, errorpage, "error_page");
        }

        // Clears every Application entry, not just theme keys.
        Application.Clear(); //reset all cache values (including master pages)

        JavaScript.ReloadPage(this.Page); //reload page

        //save settings
        btnSetTheme_Click(sender, e);

        JavaScript.Alert("Settings saved!", this.Page);
    }

    /// <summary>
    /// Writes the selected theme and template to configuration, then empties Application and stores
    /// only these two values in it. Returns without changes when either list has no selection.
    /// </summary>
    protected void btnSetTheme_Click(object sender, EventArgs e) {
        //check if theme is selected
        if (ddlThemes.SelectedItem == null || ddlTemplate.SelectedItem == null){return;}
        string t = ddlThemes.SelectedItem.Text.Trim();
        string tmp = ddlTemplate.SelectedItem.Text.Trim();
                        
        System.Web.HttpContext.Current.Application["parts_"+t+tmp] = null;

        ZAdmin.Configuration.UpdateKey("app_theme", t, false);
        ZAdmin.Configuration.UpdateKey("app_default_template", tmp, false);

        Application.Clear();

        Application["App_Theme"] = t;
        Application["App_Default_Template"] = tmp;
    }

    /// <summary>
    /// Processes an uploaded theme ZIP at Themes/Static/&lt;name&gt;.zip. The theme name and the
    /// "add" or "update" mode come from Session, and both are cleared at once, so one upload is
    /// handled once. On each failure path the ZIP or the extracted folder is deleted and an alert
    /// is shown.
    /// </summary>
    protected void btnBindThemes_Click(object sender, EventArgs e) {
        
        string themeName = Session["upload_theme"].ToString();
        string mode = Session["theme_mode"].ToString();
        Session["upload_theme"] = null;
        Session["theme_mode"] = null;

        //extract uploaded theme 
        string filepath = Server.MapPath("~/Themes/Static/" + themeName + ".zip");

        //if updating theme , first delete theme (once the upload is a ZIP with a template in its root)
        if (mode == "update") {
            // Before an update deletes the existing theme, the ZIP must hold a .template file at
            // its root, meaning an entry name without "/". For example, "main.template" counts and
            // "html/main.template" does not, so a wrong upload stops before the old theme is
            // removed.
            bool hasTemplate = false;
            try {
                using (ZipFile zip = new ZipFile(filepath)) {
                    foreach (ZipEntry entry in zip) {
                        hasTemplate |= !entry.FileName.Contains("/") && System.IO.Path.GetExtension(entry.FileName).ToLower() == ".template";
                    }
                }
            }
            catch {
                // Any exception while opening or reading the archive is reported as "not ZIP".
                Utils.JavaScript.Alert("Selected file is not ZIP!",this.Page);
                try{System.IO.File.Delete(filepath);}catch{}
                return;
            }
            if (!hasTemplate) {
                try{System.IO.File.Delete(filepath);}catch{}
                Utils.JavaScript.Alert("Uploaded theme does not contain any templates. Theme should contain at least one [xxx.template] file (regular html file with '.template' extension)",this.Page);
                return;
            }
            Exception ex=null;
            // Errors from DeleteTheme come back through the ref parameter instead of being thrown.
            MasterPageManager.DeleteTheme(themeName, false, ref ex);
            if (ex != null) {
                Utils.JavaScript.Alert("Error while trying to delete theme (folder probably locked). You will need to manually delete theme (inside folder [themes/static] and [themes/dynamic])",this.Page);            
                return;
            }            
        }

        //extract zip
        try {
            // Every entry is resolved to a full path and must start with the extract root before
            // anything is extracted. The trailing separator keeps a folder such as "abc" from also
            // matching "abcd". An entry like "../x.css" resolves outside, throws, and lands in the
            // catch below.
            using (ZipFile zip = new ZipFile(filepath) ) {
                string extractPath = Server.MapPath("~/Themes/Static/" + themeName);
                string extractRoot = System.IO.Path.GetFullPath(extractPath).TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
                foreach (ZipEntry entry in zip) {
                    string entryPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(extractRoot, entry.FileName));
                    if (!entryPath.StartsWith(extractRoot, StringComparison.OrdinalIgnoreCase)) {
                        throw new InvalidOperationException("Zip entry is outside of the theme folder.");
                    }
                }
                zip.ExtractAll(extractPath);               
            }            
            // Failing to delete the ZIP after extraction is ignored; the theme is still installed.
            try { //delete zip filepath
                System.IO.File.Delete(filepath);
            }
            catch { }
        }
        catch {
            // Any extraction failure, including an entry outside the folder, deletes the upload
            // and reports it as "not ZIP".
            Utils.JavaScript.Alert("Selected file is not ZIP!",this.Page);
            try{System.IO.File.Delete(filepath);}catch{}
            return;
        }


        //check if something was extracted
        string[] dirs = System.IO.Directory.GetFiles(Server.MapPath("~/Themes/Static/" + themeName));
        // GetFiles lists only top-level files. A ZIP that wraps everything in one folder extracts
        // with an empty root, so the folder is removed and the user is told to flatten it.
        if (dirs.Length == 0) {
            try {
                Utils.Misc.DeleteDirectory(Server.MapPath("~/Themes/Static/" + themeName));
            }
            catch { }
            Utils.JavaScript.Alert("Uploaded theme does not contain any files in root of a ZIP. Please move all files and directories in root of a ZIP.", this.Page);
            return;
        }

        //check if .template exists
        bool found = false;
        // Needs at least one root file with a .template extension, compared in lower case.
        foreach(string file in dirs){
            string ext = System.IO.Path.GetExtension(file).ToLower();
            if (ext == ".template") {
                found = true;
                break;
            }
        }
        if (!found) {
            try{Utils.Misc.DeleteDirectory(Server.MapPath("~/Themes/Static/" + themeName));}catch{}
            Utils.JavaScript.Alert("Uploaded theme does not contain any templates. Theme should contain at least one [xxx.template] file (regular html file with '.template' extension)",this.Page);            
            return;
        }

        //Create new theme files
        switch (mode) {
            // The new theme is created without dynamic CSS.
            case "add":
                //create theme
                ZAdmin.MasterPageManager.CreateTheme(themeName, false, "");
                break;
            // An updated theme is rebuilt with the text currently in the CSS box.
            case "update":
                //create theme
                ZAdmin.MasterPageManager.CreateTheme(themeName, true, tbCSS.Text);
                break;
        }

        //bind themes
        BindThemes();

        //Get theme Index
        int themeIndex = 0;
        // Finds the new theme's list position for the redirect, falling back to index 0 if it is
        // not found, so the page reloads with that theme selected.
        for (int i = 0; i < ddlThemes.Items.Count; i++) {
            string current = ddlThemes.Items[i].Text.Trim();
            if (current == themeName) {
                themeIndex = i;
                break;
            }
        }

        // Refresh
        Response.Redirect("Default.aspx?m=theme&theme=" + themeIndex.ToString());
    }

    /// <summary>
    /// Deletes the selected theme, refusing when it is the only one. If the deleted theme was the
    /// active one, configuration is repointed to the first remaining theme and its first template.
    /// </summary>
    protected void btnRemove_Click(object sender, ImageClickEventArgs e) {
        if (ddlThemes.SelectedIndex == -1) {
            return;
        }
        if (ddlThemes.Items.Count == 1) {
            JavaScript.Alert("At least one Theme must exist.", this.Page);
            return;
        }

        string themeToRemove = ddlThemes.SelectedItem.Text.Trim();
        Exception ex = null;
        // Errors come back through the ref parameter instead of being thrown.
        ZAdmin.MasterPageManager.DeleteTheme(themeToRemove, true,ref ex);
        // Even when folder deletion fails, the active theme setting is still moved off the theme
        // being removed, and then the method returns without redirecting.
        if (ex != null) {
            Utils.JavaScript.Alert("Error while deleting folders (folder probably locked by ASPNET service). You will need to manually delete folders by using File Manager.", this.Page);
            //check if default theme
            string currentTheme = ZAdmin.Configuration.GetConfigurationValue("app_theme").Rows[0]["value"].ToString().Trim();
            if (currentTheme == themeToRemove) {
                BindThemes();
                // BindThemes may have selected the stored theme, so index 0 is forced before
                // templates are rebound to the first theme.
                ddlThemes.SelectedIndex = 0;
                BindThemeTemplates();
                string curtheme = ddlThemes.Items[0].Text.Trim();
                // Assumes the first theme has at least one template.
                string curTemplate = ddlTemplate.Items[0].Text.Trim();

                ZAdmin.Configuration.UpdateKey("app_theme", curtheme, false);
                ZAdmin.Configuration.UpdateKey("app_default_template", curTemplate, false);

                // Application entries are set to null, not the new names.
                Application["App_Theme"] = null;
                Application["App_Default_Template"] = null;
            }
            return;
        }

        //check if default theme
        string cT = ZAdmin.Configuration.GetConfigurationValue("app_theme").Rows[0]["value"].ToString().Trim();
        // The deleted theme is no longer listed, so index 0 is a different theme.
        if (cT == themeToRemove) {
            BindThemes();
            ddlThemes.SelectedIndex = 0;
            BindThemeTemplates();
            string curtheme = ddlThemes.Items[0].Text.Trim();
            string curTemplate = ddlTemplate.Items[0].Text.Trim();

            ZAdmin.Configuration.UpdateKey("app_theme", curtheme, false);
            ZAdmin.Configuration.UpdateKey("app_default_template", curTemplate, false);

            Application["App_Theme"] = null;
            Application["App_Default_Template"] = null;
        }

        // The redirect carries no index, so the stored app_theme is selected on reload.
        Response.Redirect("Default.aspx?m=theme");
    }

    protected void btnReset_Click(object sender, EventArgs e) {
        // Only refills the text box; nothing is written until Save is clicked.
        tbCSS.Text = System.IO.File.ReadAllText(Server.MapPath("~/Themes/text_templates/zadmin.css"), System.Text.Encoding.UTF8);                
        Utils.JavaScript.Alert("zadmin.css text has been set to default. Please save your changes.", this.Page);
    }
    #endregion
}

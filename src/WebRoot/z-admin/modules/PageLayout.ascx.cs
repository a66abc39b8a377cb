/*
 * Lets an admin choose which modules fill each placeholder of the active theme's templates.
 * BindThemeTemplates reads the theme from configuration, lists its templates, and selects one from
 * the query string or the configured default. BindTemplateParts then builds a fieldset and a
 * module manager control for each placeholder inside phParts, in tabs when the placeholders are
 * grouped. These dynamic controls are rebuilt on every request so their posted state and events
 * work. Choosing another template reloads the page with its index. Saving rewrites the modules for
 * each placeholder, and copying applies the stored modules to the other templates.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Linq;
using MethodExtensions;

public partial class z_admin_modules_PageLayout : System.Web.UI.UserControl 
{
    private void BindThemeTemplates()
    {
        // Rows[0] expects the app_theme key to exist, and an empty result throws. The name is kept
        // in ViewState for the save, copy and Page_Load code.
        string t_name = ZAdmin.Configuration.GetConfigurationValue("app_theme").Rows[0]["value"].ToString();
        ViewState["theme_name"] = t_name;

        ddlTemplate.Items.Clear();
        if (t_name.Length == 0)
            return;

        string def_templ = ZAdmin.Configuration.GetConfigurationValue("app_default_template").Rows[0]["value"].ToString();

        DataTable dt = ZAdmin.ThemesManager.GetThemeTemplates(t_name);
        ddlTemplate.DataValueField = "master_name";
        ddlTemplate.DataTextField = "master_name";
        ddlTemplate.DataSource = dt;
        ddlTemplate.DataBind();
        // The template chooser is shown only when there is more than one template to choose from.
        fsTemplate.Visible = ddlTemplate.Items.Count > 1;

        // For example, template=2 selects the third template if there are at least three. A
        // non-integer or out-of-range value leaves the list's default selection. The configured
        // default template is used only when the parameter is absent.
        if (Request.QueryString["template"] != null)
        {
            string num_s = Request.QueryString["template"].Trim();
            if (num_s.IsInteger())
            {
                int idx = num_s.ToInt32();
                if (idx >= 0 && idx < ddlTemplate.Items.Count)
                {
                    ddlTemplate.SelectedIndex = idx;
                }
            }
        }
        else
        {
            // default template
            for (int i = 0; i < ddlTemplate.Items.Count; i++)
            {
                string m_name = ddlTemplate.Items[i].Text.Trim();
                if (m_name == def_templ)
                {
                    ddlTemplate.SelectedIndex = i;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Clears phParts first, so calling this twice in one request does not duplicate controls.
    /// Recreating the controls in the same order on each request keeps their automatic IDs stable,
    /// which posted state depends on.
    /// </summary>
    private void BindTemplateParts()
    {
        phParts.Controls.Clear();
        if (ddlTemplate.SelectedIndex == -1)
            return;

        // Falls back to configuration when ViewState holds no theme name yet.
        if (ViewState["theme_name"] == null)
        {
            string t_name = ZAdmin.Configuration.GetConfigurationValue("app_theme").Rows[0]["value"].ToString();
            ViewState["theme_name"] = t_name;
        }

        string theme_name = ViewState["theme_name"].ToString().Trim();
        string template_name = ddlTemplate.SelectedItem.Text.Trim();

        DataTable partTable = ZAdmin.ThemesManager.GetTemplateParts(theme_name, template_name);

        DataTable groups = ZAdmin.ThemesManager.GetTemplatePartsGroups(theme_name, template_name);
        // For example, groups {""} means no tabs, while groups {"", "Header"} gives two tabs, the
        // blank one labelled Ungrouped.
        bool groupedByTabs = groups.Rows.Count > 0;
        if (groupedByTabs && groups.Rows.Count == 1)
        {
            // only one group with no name: it is not grouped
            if (groups.Rows[0][0].ToString().Trim().Length == 0)
                groupedByTabs = false;
        }

        if (groupedByTabs)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            LiteralControl lcTabsStart = new LiteralControl();
            sb.AppendLine("<div id='tabs' style='margin-top:15px'><ul>");
            for (int i = 0; i < groups.Rows.Count; i++)
            {
                // The group name is HTML-encoded. The italic Ungrouped label is assigned after
                // encoding, so its markup renders as written.
                string gname = groups.Rows[i][0].ToString().Trim().HtmlEncode();
                if (gname.Length == 0)
                    gname = "<i>Ungrouped</i>";
                // Tab i links to #dynamictab{i}, which matches the div opened for the same index
                // in the grouped loop below.
                sb.AppendLine(string.Format("<li><a href='#dynamictab{0}'>{1}</a></li>", i, gname));
            }
            sb.AppendLine("</ul>");
            lcTabsStart.Text = sb.ToString();
            phParts.Controls.Add(lcTabsStart);
        }

        if (!groupedByTabs)
        {
            foreach (DataRow dr in partTable.Rows)
            {
                string holder_title = Server.HtmlEncode(dr["holder_title"].ToString().Trim());
                string holder_name = dr["holder_name"].ToString().Trim();
                string holder_group = dr["holder_group"].ToString().Trim();

                phParts.Controls.Add(new LiteralControl(
                    string.Format("<fieldset><legend style='font-size:11px'>{0}</legend>",
                        holder_title)));


                var c = (z_admin_modules_AppLayoutModuleManager)LoadControl("~/z-admin/modules/AppLayoutModuleManager.ascx");
                c.HolderName = holder_name;

                // Modules are loaded from the store only on the first request. On postbacks the
                // manager gets no ItemsSource here, so changes made in it are not overwritten.
                if (!IsPostBack)
                {
                    DataTable modulesOnTemplatePart = 
                        ZAdmin.ThemesManager.GetModulesForTemplatePart(theme_name, template_name, holder_name);
                    c.ItemsSource = modulesOnTemplatePart;
                }
                phParts.Controls.Add(c);

                phParts.Controls.Add(new LiteralControl("</fieldset>"));
            }
        }
        else
        {
            for(int i = 0; i < groups.Rows.Count; i ++)
            {
                string gname = groups.Rows[i][0].ToString().Trim();
                phParts.Controls.Add(new LiteralControl("<div id='dynamictab" + i.ToString() + "'>"));
                foreach (DataRow dr in partTable.Rows)
                {
                    string holder_title = Server.HtmlEncode(dr["holder_title"].ToString().Trim());
                    string holder_name = dr["holder_name"].ToString().Trim();
                    string holder_group = dr["holder_group"].ToString().Trim();

                    // A part is shown only in the tab whose trimmed group name equals its own. A
                    // part whose group is not in the groups table appears in no tab.
                    if (holder_group != gname)
                        continue;

                    phParts.Controls.Add(new LiteralControl(
                        string.Format("<fieldset><legend style='font-size:11px'>{0}</legend>",
                            holder_title)));


                    var c = (z_admin_modules_AppLayoutModuleManager)LoadControl("~/z-admin/modules/AppLayoutModuleManager.ascx");
                    c.HolderName = holder_name;

                    if (!IsPostBack)
                    {
                        DataTable modulesOnTemplatePart = 
                            ZAdmin.ThemesManager.GetModulesForTemplatePart(theme_name, template_name, holder_name);
                        c.ItemsSource = modulesOnTemplatePart;
                    }
                    phParts.Controls.Add(c);

                    phParts.Controls.Add(new LiteralControl("</fieldset>"));
                }
                phParts.Controls.Add(new LiteralControl("</div>"));
            }

        }
        // Closes the outer tabs div opened with the tab list.
        if (groupedByTabs)
        {
            phParts.Controls.Add(new LiteralControl("</div>"));
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Calling GetPostBackEventReference makes the page render the __doPostBack script, even
        // without a server control that would otherwise need it.
        Page.ClientScript.GetPostBackEventReference(this.Page, "");
        // On the first request this can run before any template is bound, so the call after
        // BindThemeTemplates builds the parts for the chosen template.
        BindTemplateParts();
        if (IsPostBack)
            return;      

        BindThemeTemplates();
        BindTemplateParts();
        btnCopySettings.Visible = (ddlTemplate.Items.Count > 1);
        // Set by BindThemeTemplates just above.
        litThemeName.Text = ViewState["theme_name"].ToString();
    }

    protected void ddlTemplate_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The new index goes to the template query parameter, so the redirected request rebinds
        // everything as a first load.
        string url = "Default.aspx?m=pagelayout&template=" + ddlTemplate.SelectedIndex.ToString();
        Response.Redirect(url);
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Module managers are direct children of phParts in both layouts, because the tab and
        // fieldset markup are separate literal controls. Looping over this collection therefore
        // finds every manager.
        ControlCollection cc = phParts.Controls;

        string theme_name = ViewState["theme_name"].ToString().Trim();
        string template_name = ddlTemplate.SelectedItem.Text.Trim();

        // clear the cached part
        Context.Application["parts_" + theme_name + template_name] = null;

        foreach (Control c in cc)
        {
            if (!(c is z_admin_modules_AppLayoutModuleManager))
                continue;

            z_admin_modules_AppLayoutModuleManager c_alm = c as z_admin_modules_AppLayoutModuleManager;

            string holder_name = c_alm.HolderName;

            // remove existing
            ZAdmin.ThemesManager.ClearModulesFromTemplatePart(
                theme_name,
                template_name,
                holder_name);

            // Each item's text is a module name. Modules are added in list order after the
            // placeholder was emptied, so the stored set is exactly the manager's list.
            foreach (ListItem li in c_alm.Items)
            {
                string module_name = li.Text.Trim();

                ZAdmin.ThemesManager.AddModuleToTemplatePart(
                    theme_name,
                    template_name,
                    holder_name,
                    module_name);
            }
        }

        // Clears all application state, not just the one cached parts key, so cached layouts are
        // rebuilt from the store.
        Application.Clear();
        Utils.JavaScript.ReloadPage(this.Page);
        Utils.JavaScript.Alert("Changes saved!", this.Page);
    }

    // copies this template's part modules to the part of the same name in each other template
    protected void btnCopySettings_ServerClick(object sender, EventArgs e)
    {
        string theme_name = ViewState["theme_name"].ToString().Trim();
        string template_name = ddlTemplate.SelectedItem.Text.Trim();
        // The source is the stored configuration for the selected template, so edits not yet saved
        // in the managers are not copied.
        DataTable parts = ZAdmin.ThemesManager.GetTemplateParts(theme_name, template_name);

        foreach (ListItem t in ddlTemplate.Items)
        {
            string other = t.Text.Trim();
            if (other == template_name)
                continue;

            foreach (DataRow dr in ZAdmin.ThemesManager.GetTemplateParts(theme_name, other).Rows)
            {
                string holder_name = dr["holder_name"].ToString().Trim();
                // Only placeholders that also exist in the source template are overwritten. Single
                // quotes are doubled for the DataTable filter literal, so a holder named top's
                // becomes 'top''s'.
                if (parts.Select("holder_name = '" + holder_name.Replace("'", "''") + "'").Length == 0)
                    continue;

                ZAdmin.ThemesManager.ClearModulesFromTemplatePart(theme_name, other, holder_name);
                foreach (DataRow m in ZAdmin.ThemesManager.GetModulesForTemplatePart(theme_name, template_name, holder_name).Rows)
                    ZAdmin.ThemesManager.AddModuleToTemplatePart(theme_name, other, holder_name, m["module_name"].ToString());
            }
        }

        Application.Clear();
        Utils.JavaScript.Alert("Settings copied to the other templates!", this.Page);
    }

}

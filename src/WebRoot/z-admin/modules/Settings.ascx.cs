/*
 * Loads site-wide page settings from key/value configuration rows into the form on the first
 * request and writes them back on save. Page_Load reads every row once, keeps the values of known
 * keys, and fills the text boxes, refresh list, checkboxes, hidden fields and list boxes.
 * btnSave_Click reads the same controls and stores each value under its key. It then reloads the
 * whole table into Application["app_config"] and clears the session's title prefix.
 */
using System;
using System.Data;

public partial class z_admin_modules_Settings : System.Web.UI.UserControl
{
	protected void Page_Load(object sender, EventArgs e)
	{
		// Stored values are loaded only on the first request; on a postback they would overwrite
		// what the user submitted before btnSave_Click reads it.
		if (IsPostBack)
			return;		

		string author = string.Empty;
		string kw = string.Empty;
		string desc = string.Empty;
        string refresh = string.Empty;
        string minVs = string.Empty;
        string friendlyUrl = string.Empty;
        string scripts = string.Empty;
        string styles = string.Empty;
        string disableScriptCaching = string.Empty;
        string disableStyleCaching = string.Empty;
        string embedScript = string.Empty;
        string titlePrefix = string.Empty;

		DataTable dt = ZAdmin.Configuration.GetConfiguration();

        foreach (DataRow row in dt.Rows) {
            string key = row["key"].ToString().Trim();
            // The key is fully trimmed but the value loses only trailing whitespace, so leading
            // indentation in values such as the embedded script survives.
            string val = row["value"].ToString().TrimEnd(null);
			// Unknown keys are ignored, and if a key appears in more than one row the last row
			// wins.
			switch (key)
			{
				case "meta_author":
					author = val;
					break;
				case "meta_keywords":
					kw = val;
					break;
				case "meta_desc":
					desc = val;
					break;
				case "meta_refresh":
					refresh = val;
					break;
                case "minimize_viewstate":
                    minVs = val;
                    break;
                case "include_scripts":
                    scripts = val;
                    break;
                case "include_styles":
                    styles = val;
                    break;
                case "disable_script_cache":
                    disableScriptCaching = val;
                    break;
                case "disable_style_cache":
                    disableStyleCaching = val;
                    break;
                case "embed_script":
                    embedScript = val;
                    break;
                case "title_prefix":
                    titlePrefix = val;
                    break;
                case "friendly_url":
                    friendlyUrl = val;
                    break;
			}
		}

        tbTitle.Text = titlePrefix;
		tbAuthor.Text = author;
		tbKeywords.Text = kw;
		tbDescription.Text = desc;

		if (ddlRefresh.Items.FindByValue(refresh) != null) {
			// Clearing the current selection first keeps a single item selected; a stored value
			// with no matching item leaves the default selection in place.
			ddlRefresh.SelectedIndex = -1;
			ddlRefresh.Items.FindByValue(refresh).Selected = true;
		}

        hfScripts.Value = scripts;
        hfStyles.Value = styles;

        // The lowercase comparison accepts the "True"/"False" strings written on save; a missing
        // or empty key leaves the box unchecked.
        cbDisableScriptCaching.Checked = disableScriptCaching.ToLower().Trim() == "true";
        cbDisableStyleCaching.Checked = disableStyleCaching.ToLower().Trim() == "true";
        cbMinimizeViewState.Checked = minVs.ToLower().Trim() == "true";
        cbFriendlyUrl.Checked = friendlyUrl.ToLower().Trim() == "true";
        tbEmbededScripts.Text = embedScript;
		
        // Includes
        string[] s = scripts.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
        // Empty entries are dropped, so "a.js;;b.js;" gives two list items, a.js and b.js, each
        // using the path as both text and value.
        string[] t = styles.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

        foreach (string x in s)
            lbScripts.Items.Add(new System.Web.UI.WebControls.ListItem(x, x));

        foreach (string x in t)
            lbStyles.Items.Add(new System.Web.UI.WebControls.ListItem(x, x));

	}
	protected void btnSave_Click(object sender, EventArgs e)
	{

        // Save
		string titlePrefix = tbTitle.Text.Trim();
		string author = tbAuthor.Text.Trim();
		string kw = tbKeywords.Text.Trim();
		string desc = tbDescription.Text.Trim();
		string refresh = ddlRefresh.SelectedValue;
        string minVs = string.Empty;
        string friendlyUrl = string.Empty;
        string scripts = string.Empty;
        string styles = string.Empty;
        string disableScriptCaching = string.Empty;
        string disableStyleCaching = string.Empty;
        string embedScript = string.Empty;

        minVs = cbMinimizeViewState.Checked.ToString();
        friendlyUrl = cbFriendlyUrl.Checked.ToString();
        // The list boxes are not read on save; only the hidden fields' strings are stored.
        scripts = hfScripts.Value.Trim();
        styles = hfStyles.Value.Trim();
        disableScriptCaching = cbDisableScriptCaching.Checked.ToString();
        disableStyleCaching = cbDisableStyleCaching.Checked.ToString();
        // Unlike the other text inputs, the embedded script is stored untrimmed.
        embedScript = tbEmbededScripts.Text;

        ZAdmin.Configuration.UpdateKey("meta_author", author, false);
        ZAdmin.Configuration.UpdateKey("meta_keywords", kw, false);
        ZAdmin.Configuration.UpdateKey("meta_desc", desc, false);
        ZAdmin.Configuration.UpdateKey("meta_refresh", refresh, false);
        ZAdmin.Configuration.UpdateKey("include_scripts", scripts, false);
        ZAdmin.Configuration.UpdateKey("include_styles", styles, false);
        ZAdmin.Configuration.UpdateKey("disable_script_cache", disableScriptCaching, false);
        ZAdmin.Configuration.UpdateKey("disable_style_cache", disableStyleCaching, false);
        ZAdmin.Configuration.UpdateKey("embed_script", embedScript, false);
        ZAdmin.Configuration.UpdateKey("title_prefix", titlePrefix, false);
        ZAdmin.Configuration.UpdateKey("minimize_viewstate", minVs, false);
        // Only this last update passes true.
        ZAdmin.Configuration.UpdateKey("friendly_url", friendlyUrl, true);

		// Update cache
        DataTable dt = ZAdmin.Configuration.GetConfiguration();
        // Reloaded after all updates so the cached table matches what was stored; the title prefix
        // is cleared only in the current session.
        Application["app_config"] = dt;
        Session["PageTitlePrefix"] = null;

        Utils.JavaScript.Alert("Changed saved!", this.Page);
		
	}
}

/*
 * Edits the start page's title, text and show-title flag, which are stored as configuration keys.
 * It loads them into the form on the first request and writes them back on save.
 */
using System;
using System.Data;
using System.Web.UI;
using Utils;
using ZAdmin;

public partial class z_admin_modules_StartPage : UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (IsPostBack)
            return;

        DataTable dtConfiguration = Configuration.GetConfiguration();

        string title = string.Empty;
        string text = string.Empty;
        bool show_title = true;

        foreach (DataRow dr in dtConfiguration.Rows)
        {
            string key = dr["key"].ToString().Trim();
            string val = dr["value"].ToString().Trim();

            if (key == "startpage_title")
            {
                title = val;
            }

            if (key == "startpage_text")
            {
                text = val;
            }

            if (key == "startpage_showtitle")
            {
                // The flag stays true when the key is absent. When the key exists, only the value
                // "1" ticks the box.
                show_title = (val == "1");
            }

            if (key == "app_theme")
            {
                ViewState["app_theme"] = val;

                // The theme name is kept in ViewState, and the returned template table is not
                // used.
                ThemesManager.GetThemeTemplates(val);
            }
        }

        tboxTitle.Text = title;
        tboxText.Text = text;
        cbShowTitle.Checked = show_title;
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        string title = tboxTitle.Text.Trim();
        string text = tboxText.Text.Trim();
        string show_title = cbShowTitle.Checked ? "1" : "0";

        Configuration.UpdateKey("startpage_title", title, false);
        Configuration.UpdateKey("startpage_text", text, false);
        Configuration.UpdateKey("startpage_showtitle", show_title, false);

        JavaScript.Alert("Changes saved!", this.Page);
        // After the save postback the browser runs initCkEditor, which sets the rich text editor
        // up again on the returned form.
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "refreshCK", "initCkEditor();", true);
    }
}

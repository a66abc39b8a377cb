/*
 * Edits one stored stylesheet value: the first load shows the first row returned for user_css, and
 * save trims and stores the text, then caches that same string in Application["user_css"].
 */
using System;
using System.Data;

public partial class z_admin_modules_UserCSS : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (IsPostBack)
            return;

        DataTable dt = ZAdmin.Configuration.GetConfigurationValue("user_css");

        // With no row the box stays empty.
        if (dt.Rows.Count > 0)
        {
            string css = dt.Rows[0]["value"].ToString().Trim();
            tbCSS.Text = css;
            
        }
    }
	protected void btnSave_Click(object sender, EventArgs e)
	{

        // Save
        string css = tbCSS.Text.Trim();

         ZAdmin.Configuration.UpdateKey("user_css", css, false);

        // Update cache
         Application["user_css"] = css;

         Utils.JavaScript.Alert("Changed saved!", this.Page);

	}
}

/*
 * Admin control for editing the content tied to each HTTP status code and for switching custom
 * errors on or off. bindData loads the code list from App_Data/HTTPCodes.xml and the site
 * configuration, and keeps the descriptions and the config table in ViewState.
 * ddlCode_SelectedIndexChanged and Page_PreRender read only those ViewState copies. Saving writes
 * two configuration keys, flips the customErrors mode in web.config when the checkbox disagrees
 * with it, then rebinds and reselects the code being edited.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Configuration;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml;

public partial class z_admin_modules_ErrorPages : System.Web.UI.UserControl
{
    /// <summary>
    /// Each status element needs code and title attributes and a description child, or a null
    /// reference is thrown; a repeated code makes Dictionary.Add throw.
    /// </summary>
    private void bindData()
    {
        ddlCode.Items.Clear();

        #region get codes defaults 
        XmlDocument doc = new XmlDocument();
        doc.Load(Server.MapPath("~/App_Data/HTTPCodes.xml"));
        XmlNodeList statuses = doc.DocumentElement.SelectNodes("status");

        Dictionary<string, string> descriptions = new Dictionary<string, string>();

        foreach (XmlNode status in statuses)
        {
            string num = status.Attributes["code"].Value.Trim();
            string title = status.Attributes["title"].Value.Trim();
            string description = status.SelectSingleNode("description").InnerText.Trim();

            descriptions.Add(num, description);

            ListItem code = new ListItem(num + " " + title, num);

            ddlCode.Items.Add(code);

        }// rof	
        #endregion

        // Kept in ViewState so postbacks can show descriptions and saved content without reloading
        // the file or the database; ViewState accepts these because Dictionary and DataTable are
        // serializable.
        this.ViewState["values"] = descriptions;

        System.Data.DataTable dtConfig = ZAdmin.Configuration.GetConfiguration();
        this.ViewState["settings"] = dtConfig;

        // If custom_error_enable is absent, the checkbox keeps its current state.
        foreach (System.Data.DataRow drow in dtConfig.Rows)
            if (drow["key"].ToString().Trim() == "custom_error_enable")
            {
                string value = drow["value"].ToString().Trim().ToLower();
                this.cbEnable.Checked = (value == "true");
            }// fi
        // Fills tbContent for whichever code is selected after the rebuild, which is the first one
        // on a fresh load.
        ddlCode_SelectedIndexChanged(null, null);
    }// eof

    protected void Page_Load(object sender, EventArgs e)
    {
        if (this.IsPostBack)
            return;

        bindData();
    }
    protected void Page_PreRender(object sender, EventArgs e)
    {
        var dtConfig = ViewState["settings"] as DataTable;
        if (dtConfig == null)
            return;

        foreach (DataRow drow in dtConfig.Rows)
        {
            string key = drow["key"].ToString().Trim();
            string text = drow["value"].ToString().Trim();

            if (key.StartsWith("http_status_code_") && text.Length > 0)
            {
                // 17 is the length of "http_status_code_", so "http_status_code_404" yields "404";
                // only codes with non-empty saved content get coloured.
                string code = key.Substring(17);

                if (this.ddlCode.Items.FindByValue(code) != null)
                    this.ddlCode.Items.FindByValue(code).Attributes["style"] = "color:#1b5a9e";
            }
        }// rof

        this.litDescription.Text = "";
        var statuses = ViewState["values"] as Dictionary<string, string>;
        if (statuses != null)
        {
            string selected = this.ddlCode.SelectedValue.Trim();
            if (statuses.ContainsKey(selected))
            {
                string status = statuses[selected];
                if (status.Length > 0)
                    this.litDescription.Text = string.Format(
                        "<div class='info-area'><strong>Code info:</strong> {0}</div>",
                        MethodExtensions.StringMethods.HtmlEncode(status));
            }
        }// fi        
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        bool enable = cbEnable.Checked;
        string key = "http_status_code_" + this.ddlCode.SelectedValue.Trim();
        string text = this.tbContent.Text.Trim();
        string selected = this.ddlCode.SelectedValue.Trim();

        // adjust web.config
        Configuration config = WebConfigurationManager.OpenWebConfiguration("~");
        CustomErrorsSection section = config.GetSection("system.web/customErrors") as CustomErrorsSection;

        // update
        ZAdmin.Configuration.UpdateKey("custom_error_enable", enable.ToString(), true);

        // insert/update type
        ZAdmin.Configuration.UpdateKey(key, text, true);

        #region adjust web.config depending on enable/disable custom errors
        bool restart = false;
        // Only the On and Off modes are handled, so a RemoteOnly mode is left unchanged. Saving
        // web.config restarts the application, which is why restart leads to the relogin redirect
        // below.
        if (section != null)
        {
            if (section.Mode == CustomErrorsMode.On && !enable)
            {
                restart = true;
                section.Mode = CustomErrorsMode.Off;
                config.Save();
            }// fi
            else if (section.Mode == CustomErrorsMode.Off)
            {
                if (enable)
                {
                    restart = true;
                    section.Mode = CustomErrorsMode.On;
                    config.Save();
                }// fi
            }
        }// fi
        #endregion

        // bindData clears ddlCode, so the previous selection is found again by value and its saved
        // content is reloaded.
        bindData();

        for (int i = 0; i < ddlCode.Items.Count; i++)
            if (ddlCode.Items[i].Value.Trim() == selected)
            {
                ddlCode.SelectedIndex = i;
                this.ddlCode_SelectedIndexChanged(null, null);
                break;
            }// fi     

        // application restarts after the configuration change
        if (restart)
            Utils.JavaScript.AlertAndRedirect("Error page saved!\nASP.NET Configuration changed, relogin to z-admin is needed.",
                "Default.aspx", this.Page);
        else
            Utils.JavaScript.Alert("Error page saved!", this.Page);
    }

    /// <summary>
    /// The key match ignores case. It reads the table cached at the last bindData, so a save shows
    /// up here only after a rebind.
    /// </summary>
    protected void ddlCode_SelectedIndexChanged(object sender, EventArgs e)
    {
        var dtConfig = ViewState["settings"] as DataTable;

        this.tbContent.Text = "";

        string key = "http_status_code_" + ddlCode.SelectedValue.Trim();

        foreach (DataRow drow in dtConfig.Rows)
            if (drow["key"].ToString().Trim().ToLower() == key.ToLower())
            {
                this.tbContent.Text = drow["value"].ToString().Trim();
                break;
            }// fi
    }
}

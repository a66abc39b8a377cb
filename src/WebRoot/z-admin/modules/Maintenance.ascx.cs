/*
 * Edits the maintenance settings. On a first load it reads the enable flag, content and CSS from
 * configuration rows. On save it writes them back and mirrors the flag into
 * Application["MaintenanceMode"], so the change applies without rereading configuration.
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
using ZAdmin;
using Utils;

public partial class z_admin_modules_Maintenance :System.Web.UI.UserControl
{        
    private void bindData() {
        DataTable config = ZAdmin.Configuration.GetConfiguration();
        
        foreach (DataRow row in config.Rows) {
            string key = row["key"].ToString().Trim();
            string val = row["value"].ToString().Trim();

            if (key == "maintenance_enable") {
                // Matches case-insensitively, because the save below stores bool.ToString(), which
                // gives "True" or "False".
                cbEnable.Checked = val.ToLower() == "true";
            }
            if (key == "maintenance_content") {
                tbContent.Text = val;
            }
            if (key == "maintenance_css") {
                tbCss.Text = val;
            }
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (IsPostBack) {
            return;
        }
        bindData();
    }
    protected void btnSave_Click(object sender, EventArgs e) {
        bool enabled = cbEnable.Checked;
        string content = tbContent.Text.Trim();
        string css = tbCss.Text.Trim();
        ZAdmin.Configuration.UpdateKey("maintenance_enable", enabled.ToString(), true);
        ZAdmin.Configuration.UpdateKey("maintenance_content", content, true);
        ZAdmin.Configuration.UpdateKey("maintenance_css", css, true);

        // Stores a boxed bool, not the string saved in configuration.
        Application["MaintenanceMode"] = enabled;
        

        Utils.JavaScript.Alert("Changes saved!", this.Page);
    }
}

/*
 * Admin editor for content pages. The page table is cached in ViewState. Selecting a page fills
 * the form from that cache, and Save, Add and Delete call ZAdmin.Pages and then rebind. The up and
 * down buttons reorder the list and write every page's position. Each change clears the cached
 * alias_pages and templates_pages Application entries.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZAdmin;
using Utils;

public partial class z_admin_modules_Pages :System.Web.UI.UserControl
{        
    private void bindData() {
        DataTable pages = ZAdmin.Pages.GetPages();
        // Kept in ViewState so that changing the selected page on a postback needs no new database
        // read.
        this.ViewState["pages"] = pages;

        ddlPages.DataSource = pages;
        ddlPages.DataTextField = "title";
        ddlPages.DataValueField = "page_id";
        ddlPages.DataBind();

        //bind templates
        string theme = Application["App_Theme"].ToString().Trim();
        DataTable templates = ZAdmin.ThemesManager.GetThemeTemplates(theme);
        ddlTemplate.DataSource = templates;
        ddlTemplate.DataTextField = "master_name";
        ddlTemplate.DataValueField = "master_name";
        ddlTemplate.DataBind();
        // The empty value marks "no page-specific template". A page whose template column is empty
        // matches this entry.
        ddlTemplate.Items.Insert(0, new ListItem("Theme Default", ""));

        // Called directly with null arguments to fill the form for the page selected after
        // binding.
        ddlPages_SelectedIndexChanged(null, null);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (IsPostBack) {
            return;
        }
        bindData();
    }

    protected void Page_PreRender(object sender, EventArgs e) {
        btnUp.Visible = true;
        btnDown.Visible = true;
        // The up button is hidden on the first page and the down button on the last, so a single
        // page hides both.
        if (ddlPages.SelectedIndex == 0) {
            btnUp.Visible = false;
        }
        if (ddlPages.SelectedIndex >= ddlPages.Items.Count - 1) {
            btnDown.Visible = false;
        }
    }
    #region Event Handlers

    protected void ddlPages_SelectedIndexChanged(object sender, EventArgs e) {
        status_message.Visible = false;
        tbLongTitle.Text = "";
        tboxText.Text = "";
        tboxTitle.Text = "";
        tboxURLName.Text = "";
        // Resets to Theme Default first, so a page whose template is not in the list shows the
        // default.
        ddlTemplate.SelectedIndex = 0;
        DataTable pages = this.ViewState["pages"] as DataTable;
        string val = ddlPages.SelectedValue.Trim();
        foreach (DataRow page in pages.Rows) {
            string page_id = page["page_id"].ToString().Trim();
            string title = page["title"].ToString().Trim();
            string text = page["text"].ToString().Trim();
            string long_title = page["long_title"].ToString().Trim();
            string template = page["template"].ToString().Trim();
            if (page_id == val) {
                tboxText.Text = text;
                tboxTitle.Text = title;
                tboxURLName.Text = page_id;
                tbLongTitle.Text = long_title;
                //set template
                for (int i = 0; i < ddlTemplate.Items.Count; i++) {
                    if (ddlTemplate.Items[i].Value.Trim() == template) {
                        ddlTemplate.SelectedIndex = i;
                        break;
                    }
                }
                break;
            }
        }
    }

    protected void btnSave_Click(object sender, EventArgs e) {
        status_message.Visible = false;
        // The old index is reapplied after rebinding, so the same list position stays selected.
        int oldIndex = ddlPages.SelectedIndex;
        string old_alias = ddlPages.SelectedValue.Trim();
        string title = tboxTitle.Text.Trim();
        // Aliases are stored in lower case.
        string alias = tboxURLName.Text.Trim().ToLower();
        string content = tboxText.Text.Trim();
        string long_title = tbLongTitle.Text.Trim();
        string template = ddlTemplate.SelectedValue.Trim();

        if (alias.Length == 0 || title.Length == 0 || content.Length == 0) {
            JavaScript.Alert("Please enter Title, URL name and Page content.", this.Page);
            return;
        }

        if (alias.Contains("/")) {
            JavaScript.Alert("Only one level of URL Alias is supported.", this.Page);
            return;
        }

        //if alias changed check if alias exists
        if (alias.ToLower() != old_alias.ToLower()) {
            foreach (ListItem item in ddlPages.Items) {
                string current_alias = item.Value.Trim();
                if (current_alias.ToLower() == alias.ToLower()) {
                    JavaScript.Alert("This URL name already exists!", this.Page);
                    return;
                }
            }
        }

        //update existing record
        ZAdmin.Pages.UpdatePage(old_alias, alias, title, content,long_title,template);

        //bind data
        bindData();
        ddlPages.SelectedIndex = oldIndex;
        ddlPages_SelectedIndexChanged(null, null);

        //reset alias and templates
        Application["alias_pages"] = null;
        Application["templates_pages"] = null;

        JavaScript.Alert("Existing Page has been saved!", this.Page);
    }

    protected void btnAdd_Click(object sender, EventArgs e) {
        status_message.Visible = false;
        string title = tboxTitle.Text.Trim();
        string alias = tboxURLName.Text.Trim().ToLower();
        string content = tboxText.Text.Trim();
        string long_title = tbLongTitle.Text.Trim();
        string template = ddlTemplate.SelectedValue.Trim();

        if (alias.Length == 0 || title.Length == 0 || content.Length == 0) {
            JavaScript.Alert("Please enter Title, URL name and Page content.", this.Page);
            return;
        }

        if (alias.Contains("/")) {
            JavaScript.Alert("Only one level of URL Alias is supported.", this.Page);
            return;
        }


        //check if alias exists
        foreach (ListItem item in ddlPages.Items) {
            string current_alias = item.Value.Trim();
            if (current_alias.ToLower() == alias.ToLower()) {
                JavaScript.Alert("This URL name already exists!", this.Page);
                return;
            }
        }

        //calculate new order index
        int orderID = 0;
        DataTable pages = this.ViewState["pages"] as DataTable;
        int tmp;
        // The new page goes last. Orders 0, 1 and 4 give 5, and an empty table gives 1.
        foreach (DataRow page in pages.Rows) {
            tmp = Convert.ToInt32(page["order_id"]);
            if (tmp > orderID) {
                orderID = tmp;
            }
        }

        //add new record
        ZAdmin.Pages.AddPage(alias, title, content, orderID+1,long_title,template);

        //bind data
        bindData();
        ddlPages_SelectedIndexChanged(null, null);

        //reset alias and templates
        Application["alias_pages"] = null;
        Application["templates_pages"] = null;

        JavaScript.Alert("New Page has been added!", this.Page);
    }

    protected void btnDelete_Click(object sender, EventArgs e) {
        tboxText.Text = String.Empty;
        tboxTitle.Text = String.Empty;
        tboxURLName.Text = String.Empty;
        status_message.Visible = false;
        string alias = ddlPages.SelectedValue.Trim();

        //delete record
        ZAdmin.Pages.DeletePage(alias);

        //bind data
        bindData();
        ddlPages_SelectedIndexChanged(null, null);

        //reset alias and templates
        Application["alias_pages"] = null;
        Application["templates_pages"] = null;

        JavaScript.Alert("Page deleted!", this.Page);
    }

    protected void btnUp_Click(object sender, ImageClickEventArgs e) {
        status_message.Visible = false;
        if (ddlPages.SelectedIndex == 0) {
            return;
        }



        // Moves the item up by inserting a copy one place higher, then removing the original,
        // which has shifted down by one. With A,B,C and C selected: insert at 1 gives A,C,B,C, and
        // RemoveAt(3) gives A,C,B.
        ListItem li = new ListItem(ddlPages.SelectedItem.Text, ddlPages.SelectedItem.Value);
        int index = ddlPages.SelectedIndex;
        ddlPages.Items.Insert(index - 1, li);
        ddlPages.Items.RemoveAt(index + 1);

        ddlPages.SelectedIndex = -1;
        // The selection is cleared before Selected is set, so only the moved item is selected.
        ddlPages.Items.FindByValue(li.Value).Selected = true;
        //apply changes
        for (int i = 0; i < ddlPages.Items.Count; i++) {
            string alias = ddlPages.Items[i].Value.Trim();
            ZAdmin.Pages.ChangePageOrder(alias, i);
        }

        status_message.Visible = true;
        // The status message is shown, and client script hides it after 4000 ms.
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "hide_status", "setTimeout(function(){document.getElementById('" + status_message.ClientID + "').style.display='none';}, 4000);", true);        
    }

    protected void btnDown_Click(object sender, ImageClickEventArgs e) {
        status_message.Visible = false;

        if (ddlPages.SelectedIndex >= ddlPages.Items.Count - 1) {
            return;
        }

        ListItem li = new ListItem(ddlPages.SelectedItem.Text, ddlPages.SelectedItem.Value);
        // Inserts a copy two places below the original, then removes the original. With A,B,C and
        // A selected: insert at 2 gives A,B,A,C, and RemoveAt(0) gives B,A,C.
        int index = ddlPages.SelectedIndex + 1;
        ddlPages.Items.Insert(index + 1, li);
        ddlPages.Items.RemoveAt(index - 1);

        ddlPages.SelectedIndex = -1;
        ddlPages.Items.FindByValue(li.Value).Selected = true;
        //apply changes
        for (int i = 0; i < ddlPages.Items.Count; i++) {
            string alias = ddlPages.Items[i].Value.Trim();
            ZAdmin.Pages.ChangePageOrder(alias, i);
        }

        status_message.Visible = true;
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "hide_status", "setTimeout(function(){document.getElementById('" + status_message.ClientID + "').style.display='none';}, 4000);", true);
    }
    #endregion
}

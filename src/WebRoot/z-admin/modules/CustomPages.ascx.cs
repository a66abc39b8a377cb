/*
 * An admin control for custom content pages. It lists the pages, the master templates of the
 * current theme and the web user groups used for permissions. The "pid" query value chooses the
 * mode: without it the form is blank for adding a page; with it that page is selected and Save and
 * Delete are shown. Each change goes through ZAdmin.CustomPages. It then clears the same cached
 * Session and Application entries and redirects, so the page reloads through its first-load path.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MethodExtensions;



public partial class z_admin_modules_CustomPages : System.Web.UI.UserControl
{
    /// <summary>
    /// Loads pages, templates and permission groups, selects the page named by pid, and fills the
    /// form from it. The page table is kept in ViewState for the selection handler.
    /// </summary>
    private void bindData()
    {
       
        DataTable custom_pages = ZAdmin.CustomPages.GetPages();
        DataTable groups = ZAdmin.WebUsersGroups.GetAllGroups();
        ViewState["pages"] = custom_pages;

        this.ddlPages.DataSource = custom_pages;
        this.ddlPages.DataTextField = "title";
        this.ddlPages.DataValueField = "id";
        this.ddlPages.DataBind();

        string theme_name = Application["App_Theme"].ToString().Trim();
        DataTable dt = ZAdmin.ThemesManager.GetThemeTemplates(theme_name);

        this.ddlTemplate.DataSource = dt;
        this.ddlTemplate.DataTextField = "master_name";
        this.ddlTemplate.DataValueField = "master_name";
        this.ddlTemplate.DataBind();

        // The empty value at index 0 stands for the theme default. A page whose template column is
        // empty matches this entry in the selection loop.
        ddlTemplate.Items.Insert(0, new ListItem("Theme Default", ""));

        // web users/groups
        this.ddlPermissions.Items.Clear();
        // The list is cleared first because bindData runs again after changes and Add appends. "0"
        // is the permission sent when this entry is chosen.
        ddlPermissions.Items.Add(new ListItem("Any Web User/Group", "0"));
        foreach (DataRow dr in groups.Rows)
        {
            this.ddlPermissions.Items.Add( new ListItem(dr["name"].ToString().Trim(), dr["id"].ToString().Trim()));
        }


        // The pid is compared with trimmed option values. If none matches, the dropdown keeps the
        // selection it got from data binding.
        if (!string.IsNullOrEmpty(Request.QueryString["pid"]))
        {
            string pid = Request.QueryString["pid"].Trim();
            foreach ( ListItem li in ddlPages.Items )
            {
                string val = li.Value;
                if (val.Trim() == pid)
                {
                    // Clears the existing selection first, because a DropDownList with two
                    // selected items throws when it renders.
                    this.ddlPages.SelectedIndex = -1;
                    this.ddlPages.Items.FindByValue(val).Selected = true;
                }
            } 
        }

        // Fills the form from whichever page is now selected.
        ddlPages_SelectedIndexChanged(null, null);
       
    }

    #region Event Handlers



    protected void Page_Load(object sender, EventArgs e)
    {
        if (IsPostBack) return;

        // With no pid only Add shows. Save and Delete appear together, only when editing.
        this.btnAdd.Visible = string.IsNullOrEmpty(Request.QueryString["pid"]);
        this.btnSave.Visible = !this.btnAdd.Visible;
        this.btnDelete.Visible = this.btnSave.Visible;

        // bindData fills the form from the first page, so add mode blanks it again afterwards. It
        // also checks Show title and picks the theme default template.
        if (this.btnAdd.Visible)
        {
            bindData();
            this.tboxTitle.Text = string.Empty;
            this.tboxText.Text = string.Empty;
            this.tboxURLName.Text = string.Empty;
            this.tbGroupName.Text = string.Empty;
            this.tbOrderID.Text = string.Empty;
            this.cbShowTitle.Checked = true;
            ddlTemplate.SelectedIndex = 0;
        }
        else
        {
            bindData();
        }
        
    }

    protected void Page_PreRender(object sender, EventArgs e)
    {
       

    }

    /// <summary>
    /// Finds the selected page in the cached table by trimmed id. If no row matches, the fields
    /// keep their current values.
    /// </summary>
    protected void ddlPages_SelectedIndexChanged(object sender, EventArgs e)
    {
        DataTable pages = this.ViewState["pages"] as DataTable;
        string select_id = this.ddlPages.SelectedValue.Trim();
        foreach (DataRow dr in pages.Rows)
        {
            string alias = dr["alias"].ToString().Trim();
            string title = dr["title"].ToString().Trim();
            string text = dr["text"].ToString().Trim();
            string order_id = dr["order_id"].ToString().Trim();
            string group = dr["group_name"].ToString().Trim();
            string id = dr["id"].ToString().Trim();
            string template = dr["template"].ToString().Trim();
            bool show_title = dr["show_title"].NullToTrueValue();
            string permission = dr["permission"].ToString().Trim();

            if (id == select_id)
            {
                this.tboxText.Text = text;
                this.tboxTitle.Text = title;
                this.tboxURLName.Text = alias;
                this.tbOrderID.Text = order_id;
                this.tbGroupName.Text = group;
                this.cbShowTitle.Checked = show_title;
                // Permission is reset to "Any" first. If the stored value is missing from the
                // list, the loop breaks below and "Any" stays selected.
                ddlPermissions.SelectedIndex = 0;

                // set tempalte
                for (int i = 0; i < ddlTemplate.Items.Count; i++)
                    if (ddlTemplate.Items[i].Value.Trim() == template)
                    {
                        // If no template value matches, the previous template selection stays.
                        ddlTemplate.SelectedIndex = i;
                        break;
                    }

                // set permission
                if (ddlPermissions.Items.FindByValue(permission) == null)
                    break;

                ddlPermissions.SelectedIndex = -1;
                ddlPermissions.Items.FindByValue(permission).Selected = true;
                break;

            }

        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        // The index is saved before rebinding so the same position can be selected again
        // afterwards.
        int index = ddlPages.SelectedIndex;
        int id = ddlPages.SelectedValue.Trim().ToInt32();
        string title = this.tboxTitle.Text.Trim();
        // The alias is lowercased before it is checked and stored.
        string url = this.tboxURLName.Text.Trim().ToLower();
        string text = tboxText.Text.Trim();
        string template = ddlTemplate.SelectedValue.Trim();
        bool show_title = this.cbShowTitle.Checked;
        int permission = ddlPermissions.SelectedValue.Trim().ToInt32();

        // perform Alias check
        if (url.Length == 0 || title.Length == 0 || text.Length == 0)
        {
            Utils.JavaScript.Alert("Plese enter Title, URL Alias & Page Content.", this.Page); 
            return;
        }
        // A nested alias such as "about/team" is rejected.
        if (url.Contains("/"))
        {
            Utils.JavaScript.Alert("Only one level of URL Alias is supported.", this.Page);
            return;
        }

        // A blank order number is stored as 0; text that is not an integer stops the save.
        int order = 0;
        if (this.tbOrderID.Text.Trim().Length > 0)
        {
            if (this.tbOrderID.Text.Trim().IsInteger())
                order = this.tbOrderID.Text.Trim().ToInt32();
            else
            {
                Utils.JavaScript.Alert("Please enter valid integer for property [order number].", this.Page); return;
            }
        }

        string group_name = this.tbGroupName.Text.Trim();


        ZAdmin.CustomPages.UpdatePage(id, url, title, text, order, group_name, show_title, template, permission);
        

        bindData();


        // select page name after update
        ddlPages.SelectedIndex = index;

        // Refreshes the form for the selected page.
        ddlPages_SelectedIndexChanged(null, null);

        // Clears these Session and Application entries after the change. Add and delete clear the
        // same three.
        Session["user-pages"] = null;
        Application["alias_user_pages"] = null;
        Application["templates_custom"] = null;
        // Keeps pid, so the reloaded page opens in edit mode on the same page.
        Response.Redirect("Default.aspx?m=userpage&pid=" + Request.QueryString["pid"]);
    }

    protected void btnAdd_Click(object sender, EventArgs e)
    {
        string title = this.tboxTitle.Text.Trim();
        string url = this.tboxURLName.Text.Trim().ToLower();
        string text = tboxText.Text.Trim();
        string template = ddlTemplate.SelectedValue.Trim();
        bool show_title = this.cbShowTitle.Checked;
        int permission = ddlPermissions.SelectedValue.Trim().ToInt32(); 

        // perform Alias check
        if (url.Length == 0 || title.Length == 0 || text.Length == 0)
        {
            Utils.JavaScript.Alert("Plese enter Title, URL Alias & Page Content.", this.Page);
            return;
        }
        if (url.Contains("/"))
        {
            Utils.JavaScript.Alert("Only one level of URL Alias is supported.", this.Page);
            return;
        }

        int order = 0;
        if (this.tbOrderID.Text.Trim().Length > 0  )
        {
            if (this.tbOrderID.Text.Trim().IsInteger())
                order = this.tbOrderID.Text.Trim().ToInt32();
            else
            {
                Utils.JavaScript.Alert("Please enter valid integer for property [order number].", this.Page); return;
            }
        }

        string group_name = this.tbGroupName.Text.Trim();


        // Same validation as save. The new page is then reselected by its exact title, taking the
        // first match.
        ZAdmin.CustomPages.AddPage(url, title, text, order, group_name, show_title, template, permission);
        bindData();
        

        // select page name after update
        for (int i = 0; i < ddlPages.Items.Count; i++)
        {
            string val = ddlPages.Items[i].Text.Trim();
            if (val == title)
            {
                ddlPages.SelectedIndex = i;
                break;
            }
        }


        Application["alias_user_pages"] = null;
        Application["templates_custom"] = null;
        ddlPages_SelectedIndexChanged(null, null);
        Session["user-pages"] = null;


        // Looks up the new page's id by its alias. A result of 0 sends the user back to add mode;
        // otherwise the page opens in edit mode for the new page.
        int new_id = ZAdmin.CustomPages.GetPageID(url);
        if ( new_id == 0)
            Response.Redirect("Default.aspx?m=userpage");
        else
            Response.Redirect("Default.aspx?m=userpage&pid=" + new_id.ToString());
    }

    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // Deletes whichever page is selected. The redirect without pid returns to add mode.
        int selId = this.ddlPages.SelectedValue.Trim().ToInt32();

        ZAdmin.CustomPages.DeletePage(selId);
        bindData();

        ddlPages_SelectedIndexChanged(null,null);

        Session["user-pages"] = null;
        Application["alias_user_pages"] = null;
        Application["templates_custom"] = null;
        Response.Redirect("Default.aspx?m=userpage");
    }

    #endregion
}

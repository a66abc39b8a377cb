/*
 * An admin control for stored item templates. Each item has a name, a caching option and header,
 * footer, item, alternating item, separator, using and code text. On first load it reads default
 * template texts from files into ViewState, then fills the item dropdown and caches the item table
 * in ViewState. The selection handler fills the text boxes from that cached table, or from the
 * defaults when nothing is selected. Save, add and delete go through ZAdmin.CustomItems and then
 * rebind. Preview stores the unsaved text and opens a preview page in a new window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using MethodExtensions;

public partial class z_admin_modules_CustomItems : System.Web.UI.UserControl
{
    

    /// <summary>
    /// Reloads all items and keeps the DataTable in ViewState, so the selection handler can find a
    /// row by id on later postbacks without another query.
    /// </summary>
    private void bindData()
    {
        DataTable custom_items = ZAdmin.CustomItems.GetCustomItems();
        ViewState["custom_items"] = custom_items;

        ddlCustomItems.DataTextField = "name";
        ddlCustomItems.DataValueField = "id";
        ddlCustomItems.DataSource = custom_items;
        ddlCustomItems.DataBind();
        // Called with null arguments, which the handler ignores; this refreshes the form for
        // whatever item the rebound list has selected, or shows the defaults if the list is empty.
        ddlCustomItems_SelectedIndexChanged(null, null);
    }

    /// <summary>
    /// Each missing file yields an empty string rather than null. The texts live in ViewState
    /// because this runs only on the first request and later postbacks still need them.
    /// </summary>
    protected void readDefaultValues()
    {
        // The trailing slash lets each file name be appended directly to the folder path.
        string path = Server.MapPath("~/z-admin/modules/CustomItems_Def/");

        if (System.IO.File.Exists(path + "Using.txt"))
            ViewState["using_clause_txt"] = File.ReadAllText(path + "Using.txt");
        else
            ViewState["using_clause_txt"] = string.Empty;

        if (System.IO.File.Exists(path + "Code.txt"))
            ViewState["code_txt"] = File.ReadAllText(path + "Code.txt");
        else
            ViewState["code_txt"] = string.Empty;

        if (System.IO.File.Exists(path + "Header.txt"))
            ViewState["header_txt"] = File.ReadAllText(path + "Header.txt");
        else
            ViewState["header_txt"] = string.Empty;

        if (System.IO.File.Exists(path + "Footer.txt"))
            ViewState["footer_txt"] = File.ReadAllText(path + "Footer.txt");
        else
            ViewState["footer_txt"] = string.Empty;

        if (System.IO.File.Exists(path + "Item.txt"))
            ViewState["item_txt"] = File.ReadAllText(path + "Item.txt");
        else
            ViewState["item_txt"] = string.Empty;

        if (System.IO.File.Exists(path + "AltItem.txt"))
            ViewState["altitem_txt"] = File.ReadAllText(path + "AltItem.txt");
        else
            ViewState["altitem_txt"] = string.Empty;

        if (System.IO.File.Exists(path + "Separator.txt"))
            ViewState["separator_txt"] = File.ReadAllText(path + "Separator.txt");
        else
            ViewState["separator_txt"] = string.Empty;

    }



    #region Event Handlers

    protected void Page_Load(object sender, EventArgs e)
    {
        // On postback the list and defaults come from ViewState; rebinding here would reset the
        // selection before the button handler reads it.
        if (IsPostBack) return;

        // Must run before bindData, because bindData ends in the selection handler, and that
        // handler reads these defaults from ViewState.
        readDefaultValues();
        bindData();
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        if (ddlCustomItems.SelectedIndex == -1)
        {
            Utils.JavaScript.Alert("Please select Items you wish to save.", this.Page);
            return;
        }

        int id = ddlCustomItems.SelectedValue.Trim().ToInt32();
        string name = this.tbName.Text.Trim();
        string altitem = this.tbAltItem.Text.Trim();
        string code = this.tbCode.Text.Trim();
        string footer = this.tbFooter.Text.Trim();
        string header = this.tbHeader.Text.Trim();
        string item_templ = this.tbItem.Text.Trim();
        string separator = this.tbSeparator.Text.Trim();
        string using_clause = this.tbUsing.Text.Trim();
        int cache = ddlCache.SelectedValue.Trim().ToInt32();

        // perform Alias check
        if (name.ToLower()!=ddlCustomItems.SelectedItem.Text.Trim().ToLower())
        {
            // The selected item is also in this loop, but it cannot match because its name differs
            // from the new one.
            foreach (ListItem li in ddlCustomItems.Items)
                if (li.Text.Trim().ToLower() == name.ToLower())
                {
                    Utils.JavaScript.Alert("Items name must be unique!", this.Page);
                    return;
                }
        }


        ZAdmin.CustomItems.SaveCustomItems(id, name, cache, header, footer,item_templ,altitem,separator,using_clause,code);
        // Rebinding reloads the list so a renamed entry shows its new text.
        bindData();

        // select page name after update
        for (int i = 0; i < ddlCustomItems.Items.Count; i++)
            if (ddlCustomItems.Items[i].Text.Trim() == name)
            {
                // Reselects by exact trimmed text, case-sensitive, and stops at the first match.
                // If nothing matches, the selection that rebinding left stays in place.
                ddlCustomItems.SelectedIndex = i;
                // Refills the text boxes from the row as it was read back after the save.
                ddlCustomItems_SelectedIndexChanged(null, null);
                break;
            }
        Utils.JavaScript.Alert("Items saved!", this.Page);
       
    }

    /// <summary>
    /// Uses the same inputs as save but has no id. The new name must differ, case-insensitively and
    /// after trimming, from every existing entry.
    /// </summary>
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        string name = this.tbName.Text.Trim();
        string altitem = this.tbAltItem.Text.Trim();
        string code = this.tbCode.Text.Trim();
        string footer = this.tbFooter.Text.Trim();
        string header = this.tbHeader.Text.Trim();
        string item_templ = this.tbItem.Text.Trim();
        string separator = this.tbSeparator.Text.Trim();
        string using_clause = this.tbUsing.Text.Trim();
        int cache = ddlCache.SelectedValue.Trim().ToInt32();

        // perform Alias check
        foreach (ListItem li in ddlCustomItems.Items)
            if (li.Text.Trim().ToLower() == name.ToLower())
            {
                Utils.JavaScript.Alert("Items name must be unique!", this.Page);
                return;
            }


        // After adding, the list is rebound and the new entry is selected by its name.
        ZAdmin.CustomItems.AddCustomItems(name, cache, header, footer, item_templ,altitem, separator, using_clause, code);
        bindData();

        // select page name after update
        for (int i = 0; i < ddlCustomItems.Items.Count; i++)
            if (ddlCustomItems.Items[i].Text.Trim() == name)
            {
                ddlCustomItems.SelectedIndex = i;
                ddlCustomItems_SelectedIndexChanged(null, null);
                break;
            }

        Utils.JavaScript.Alert("Items added!", this.Page);

    }

    protected void btnDelete_Click(object sender, EventArgs e)
    {
        if (ddlCustomItems.SelectedIndex == -1)
        {
            Utils.JavaScript.Alert("Please select Items you wish to delete.", this.Page);
            return;
        }

        int id = ddlCustomItems.SelectedValue.Trim().ToInt32();
        // Removes the selected item by id. The rebind then drops it from both the list and the
        // cached table.
        ZAdmin.CustomItems.DeleteCustomItems(id);
        bindData();

        ddlCustomItems_SelectedIndexChanged(null, null);
        Utils.JavaScript.Alert("Items deleted!", this.Page);
    }

    /// <summary>
    /// Every field is first reset to the defaults, so no text from the previous item is left behind
    /// when nothing is selected. A matching row then overwrites the fields.
    /// </summary>
    protected void ddlCustomItems_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.tbAltItem.Text = ViewState["altitem_txt"].NullToEmptyString();
        this.tbCode.Text = ViewState["code_txt"].NullToEmptyString(); 
        this.tbFooter.Text = ViewState["footer_txt"].NullToEmptyString(); 
        this.tbHeader.Text = ViewState["header_txt"].NullToEmptyString();
        this.tbItem.Text = ViewState["item_txt"].NullToEmptyString(); 
        this.tbName.Text = ""; 
        this.tbSeparator.Text = ViewState["separator_txt"].NullToEmptyString(); 
        this.tbUsing.Text = ViewState["using_clause_txt"].NullToEmptyString();

        // The first cache option is the default when no item is selected.
        this.ddlCache.SelectedIndex = 0;

        // SelectedIndex is -1 when the list has no entries, so the form keeps the defaults.
        if (ddlCustomItems.SelectedIndex == -1)
            return;

        //  populate values for selected Items
        DataTable dt = ViewState["custom_items"] as DataTable;
        string id = ddlCustomItems.SelectedValue.Trim();
        // Scans the cached table and compares trimmed id strings; a row whose id is 7 matches the
        // selected value "7".
        foreach (DataRow dr in dt.Rows)
        {
            string id_temp = dr["id"].ToString().Trim();
            string name = dr["name"].ToString().Trim();
            string cache = dr["caching"].ToString().Trim();
            string header = dr["header"].ToString().Trim();
            string footer = dr["footer"].ToString().Trim();
            string item = dr["item"].ToString().Trim();
            string altitem = dr["altitem"].ToString().Trim();
            string separator = dr["separator"].ToString().Trim();
            string usings = dr["using"].ToString().Trim();
            string code = dr["code"].ToString().Trim();
         
            if (id_temp == id)
            {
                this.tbName.Text = name;
                // Clears the current choice first, because a DropDownList with two selected items
                // throws when it renders.
                this.ddlCache.SelectedIndex = -1;
                // The stored caching value must equal the value of one of the cache options.
                this.ddlCache.Items.FindByValue(cache).Selected = true;
                this.tbHeader.Text = header;
                this.tbFooter.Text = footer;
                this.tbItem.Text = item;
                this.tbAltItem.Text = altitem;
                this.tbSeparator.Text = separator;
                this.tbUsing.Text = usings;
                this.tbCode.Text = code;
                
                break;

            }


        }
    }

    /// <summary>
    /// Preview uses the current, possibly unsaved text in the boxes. It does not use the name or
    /// the cache option.
    /// </summary>
    protected void btnPreview_Click(object sender, EventArgs e)
    {
        string altitem = this.tbAltItem.Text.Trim();
        string code = this.tbCode.Text.Trim();
        string footer = this.tbFooter.Text.Trim();
        string header = this.tbHeader.Text.Trim();
        string item_templ = this.tbItem.Text.Trim();
        string separator = this.tbSeparator.Text.Trim();
        string using_clause = this.tbUsing.Text.Trim();

        ZAdmin.CustomItems.SavePreviewControl(header, footer,item_templ, altitem, separator, using_clause, code);
        // Registered through ScriptManager under the key "preview", so the window opens after this
        // postback's response loads.
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "preview", "window.open('../PreviewItems.aspx', '_blank');", true);
    }

    #endregion



}

/*
 * Admin editor for dynamic text entries: a drop-down lists the entries, and selecting one fills
 * the name, caching and code boxes. Buttons add, save, delete or preview an entry. bindData keeps
 * the entry table and a default code template in ViewState, so later postbacks can refill the form
 * without reloading. Every change calls bindData again and then reselects the affected entry by
 * name.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using ZAdmin;
using MethodExtensions;
using Utils;

public partial class z_admin_modules_DynamicText : System.Web.UI.UserControl
{

#region Init

  /// <summary>
  /// Reloads the template and the entry list and rebinds the drop-down; the final call refreshes
  /// the form for whatever item the rebind left selected.
  /// </summary>
  protected void bindData()
  {
    this.ViewState["dynamictext_code"] = File.ReadAllText(Server.MapPath("~/z-admin/modules/DynamicText_Def/Code.txt"));

    DataTable t = DynamicText.GetDynamicText();

    this.ViewState["dynamic_text"] = t;

    this.ddlText.DataSource = t;
    this.ddlText.DataTextField = "name";
    this.ddlText.DataValueField = "id";
    this.ddlText.DataBind();

    ddlText_SelectedIndexChanged(null, null);
  }

#endregion Init


  protected void Page_Load(object sender, EventArgs e)
  {
    if (IsPostBack)
      return;
 
    bindData();
  }

  protected void ddlText_SelectedIndexChanged(object sender, EventArgs e)
  {
    // The form is reset to the template code first, so an empty list or no selection still leaves
    // the code box showing the template.
    tbName.Text = "";
    ddlCache.SelectedIndex = 0;
    tbCode.Text = this.ViewState["dynamictext_code"].ToString();

    if (ddlText.SelectedIndex == -1)
      return;

    DataTable t = this.ViewState["dynamic_text"] as DataTable;

    string sel_id = this.ddlText.SelectedValue.Trim();

    // Rows are matched by trimmed id string against the selected value, and the first matching row
    // wins.
    foreach (DataRow r in t.Rows)
    {
      string id = r["id"].ToString().Trim();
      string name = r["name"].ToString().Trim();
      string cache = r["caching"].ToString().Trim();
      string code = r["code"].ToString().Trim();

      if (id == sel_id)
      {
        tbName.Text = name;
        ddlCache.SelectedIndex = -1;
        ddlCache.Items.FindByValue(cache).Selected = true;
        tbCode.Text = code;
        break;
      }

    } // end foreach
  }

  protected void btnPreview_Click(Object sender, EventArgs e)
  {
    string code = tbCode.Text.Trim();
    // The code is saved as the preview first; the startup script then opens the preview page in a
    // new window on the next render.
    DynamicText.SavePreviewControl(code);
    ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "preview", "window.open('../PreviewDynamicText.aspx', '_blank');", true);
  }

  protected void btnSave_Click(Object sender, EventArgs e)
  {
    if (ddlText.SelectedIndex == -1)
    {
      JavaScript.Alert("Please select Dynamic Text you wish to save.", this.Page);
      return;
    }

    int id = ddlText.SelectedValue.Trim().ToInt32();
    string name = tbName.Text.Trim();
    string code = tbCode.Text.Trim();
    int caching = ddlCache.SelectedValue.Trim().ToInt32();

    // This if controls the whole foreach, so the uniqueness scan runs only when the name was
    // changed, compared case-insensitively; keeping the current name in different casing therefore
    // does not collide with its own entry.
    if (name.ToLower() != ddlText.SelectedItem.Text.Trim().ToLower())
    foreach (ListItem li in ddlText.Items)
    {
      if (li.Text.Trim().ToLower() == name.ToLower())
      {
        JavaScript.Alert("Dynamic Text name must be unique!", this.Page);
        return;
      }
    } // endforeach

    DynamicText.SaveDynamicText(id, name, caching, code);

    bindData();
    // Reselection compares trimmed item text with the saved name case-sensitively; if nothing
    // matches, the selection stays where bindData put it.
    for (int i = 0; i < this.ddlText.Items.Count; i++)
    {
      if (ddlText.Items[i].Text.Trim() == name)
      {
        ddlText.SelectedIndex = i;
        ddlText_SelectedIndexChanged(null, null);
        break;
      }
    }
    JavaScript.Alert("Dynamic Text saved!", this.Page);

  }

  protected void btnAdd_Click(Object sender, EventArgs e)
  {
    string name = tbName.Text.Trim();
    string code = tbCode.Text.Trim();
    int caching = ddlCache.SelectedValue.Trim().ToInt32();

    // Unlike save, every existing name is checked, case-insensitively, with no exception for a
    // selected entry.
    foreach (ListItem li in ddlText.Items)
    {
      if (li.Text.Trim().ToLower() == name.ToLower())
      {
        JavaScript.Alert("Dynamic Text name must be unique!", this.Page);
        return;
      }
    } // endforeach

    DynamicText.AddDynamicText(name, caching, code);

    bindData();
    for (int i = 0; i < this.ddlText.Items.Count; i++)
    {
      if (ddlText.Items[i].Text.Trim() == name)
      {
        ddlText.SelectedIndex = i;
        ddlText_SelectedIndexChanged(null, null);
        break;
      }
    }
    JavaScript.Alert("Dynamic Text added!", this.Page);
  }

  protected void btnDelete_Click(Object sender, EventArgs e)
  {
    if (ddlText.SelectedIndex == -1)
    {
      JavaScript.Alert("Please select Dynamic Text you wish to delete.", this.Page);
      return;
    }

    int id = ddlText.SelectedValue.Trim().ToInt32();

    DynamicText.DeleteDynamicText(id);

    bindData();
    ddlText_SelectedIndexChanged(null, null);
    JavaScript.Alert("Dynamic Text deleted!", this.Page);

  }



}

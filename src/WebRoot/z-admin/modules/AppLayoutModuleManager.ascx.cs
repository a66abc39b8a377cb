/*
 * Keeps one holder's module list in a ListBox whose items persist through view state, so
 * ItemsSource only seeds it on the first load. Items exposes the list in its current order, and
 * HolderName also survives postbacks in ViewState.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

// The modules of one template part: a list with Add (AddModuleToTemplate.aspx in an iframe), Remove, Up and Down.
public partial class z_admin_modules_AppLayoutModuleManager : UserControl
{
    public string HolderName
    {
        get { return (string)ViewState["HolderName"]; }
        set { ViewState["HolderName"] = value; }
    }

    // module_name rows, bound on the first load
    public DataTable ItemsSource { get; set; }

    public ListItemCollection Items
    {
        get { return lbModules.Items; }
    }

    // the js function AddModuleToTemplate calls on its parent
    protected string ScriptName
    {
        // ClientID makes the name unique per instance, so several managers on one page each get
        // their own callback.
        get { return "moduleAdded_" + ClientID; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (IsPostBack || ItemsSource == null)
            return;

        foreach (DataRow dr in ItemsSource.Rows)
            lbModules.Items.Add(dr["module_name"].ToString());
    }

    protected void btnAdded_Click(object sender, EventArgs e)
    {
        // The picked name is taken from the session and cleared, so a repeated click adds nothing
        // until another module is picked.
        if (Session["module-to-add"] == null)
            return;

        lbModules.Items.Add(Session["module-to-add"].ToString());
        Session["module-to-add"] = null;
    }

    protected void btnRemove_Click(object sender, EventArgs e)
    {
        if (lbModules.SelectedIndex > -1)
            lbModules.Items.RemoveAt(lbModules.SelectedIndex);
    }

    private void Move(int by)
    {
        int i = lbModules.SelectedIndex;
        // For example, with items a, b, c, c selected and by -1, c is removed and reinserted at 1,
        // giving a, c, b. Moves past either end do nothing.
        if (i == -1 || i + by < 0 || i + by >= lbModules.Items.Count)
            return;

        ListItem li = lbModules.Items[i];
        lbModules.Items.RemoveAt(i);
        lbModules.Items.Insert(i + by, li);
    }

    protected void btnUp_Click(object sender, EventArgs e)
    {
        Move(-1);
    }

    protected void btnDown_Click(object sender, EventArgs e)
    {
        Move(1);
    }
}

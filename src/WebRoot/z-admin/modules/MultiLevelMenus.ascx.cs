/*
 * Admin editor for a page hierarchy shown as a drag-and-drop tree. bindData loads the pages table
 * into ViewState, fills the template and permission drop-downs, and builds the tree from each
 * row's parent id; selecting a node copies that row's fields into the form. Add, save and delete
 * each write a single page and then rebuild everything. A completed drag posts back through
 * btnDragDrop, which deletes all pages and re-adds them in the tree's current shape and sibling
 * order. Field values for re-added pages come from the ViewState rows; the tree supplies only
 * parent and position.
 */
using System;
using System.Data;
using System.Linq;
using System.Web.UI.WebControls;
using Geekees.Common.Controls;
using ZAdmin;
using MethodExtensions;
using Utils;

public partial class z_admin_modules_MultiLevelMenus : System.Web.UI.UserControl
{

#region Init

  /// <summary>
  /// The template list comes from the theme named in Application["App_Theme"], with an empty-value
  /// "Theme Default" entry at index 0; permission values are group ids, with "0" meaning any web
  /// user or group.
  /// </summary>
  public void bindData()
  {
    DataTable pages = Pages.GetPages();
    DataTable ug = WebUsersGroups.GetAllGroups();
    
    ViewState["pages"] = pages;

    string theme = Application["App_Theme"].ToString().Trim();

    DataTable templates = ThemesManager.GetThemeTemplates(theme);

    this.ddlTemplate.DataSource = templates;
    this.ddlTemplate.DataTextField = "master_name";
    this.ddlTemplate.DataValueField = "master_name";
    this.ddlTemplate.DataBind();
    this.ddlTemplate.Items.Insert(0, new ListItem("Theme Default", ""));


    this.ddlPermissions.Items.Clear();
    this.ddlPermissions.Items.Add(new ListItem("Any Web User/Group", "0"));

    foreach (DataRow ugRow in ug.Rows)
     ddlPermissions.Items.Add(new ListItem(ugRow["name"].ToString().Trim(), ugRow["id"].ToString().Trim()));

    
    populateTreeView(pages);
    MainMenu_OnSelectedNodeChanged(null, null);
  }



  /// <summary>
  /// Root-level pages, those with an empty parent, are appended first; the added "inserted" column
  /// lives on the same table kept in ViewState and marks child rows already placed in the tree.
  /// </summary>
  private void populateTreeView(DataTable pages)
  {
    pages.Columns.Add("inserted");

    MainMenu.RootNode.ChildNodes.Clear();
    MainMenu.RootNodeValue = "__root";

    foreach (DataRow p in pages.Rows)
    {
      string title = p["title"].ToString().Trim();
      string page_id = p["page_id"].ToString().Trim();
      string parent = p["parent"].ToString().Trim();

      if (parent.Length == 0)
      {
        ASTreeViewNode nn = new ASTreeViewNode(title, page_id, "~/z-admin/images/web_page.png");
        MainMenu.RootNode.AppendChild(nn);
      }

    }

    // populate children
    while (true)
    {
      // Each pass places every child whose parent node already exists, and passes repeat until one
      // adds nothing. Example: with a at root and rows c (parent b) then b (parent a), pass one
      // skips c and places b, pass two places c, and pass three places nothing and stops. Rows
      // whose parent never appears are left out of the tree.
      bool anyInserted = false;
      foreach (DataRow p in pages.Rows)
      {
        string title = p["title"].ToString().Trim();
        string page_id = p["page_id"].ToString().Trim();
        string parent = p["parent"].ToString().Trim();

        if (parent.Length > 0 && p["inserted"].ToString().Trim() == "")
        {
          // find parent and add this page as child
          ASTreeViewNode n = new ASTreeViewNode(title, page_id, "~/z-admin/images/web_page.png");

          ASTreeViewNode n2 = null;
          getNodeByID(MainMenu.RootNode, parent, ref n2);

          if (null != n2)
          {
            // append child to parent
            n2.AppendChild(n);
            p["inserted"] = "1";
            anyInserted = true;
          }

        }
      }
      if (!anyInserted)
        break;


    }


  }

  /// <summary>
  /// Depth-first search over all descendants comparing trimmed node values; it does not stop at a
  /// hit, so if several nodes match, the last one visited is returned, and returnValue is left
  /// unchanged when none matches.
  /// </summary>
  private void getNodeByID(ASTreeViewNode parentNode, string parent, ref ASTreeViewNode returnValue)
  {

    foreach (ASTreeViewNode n in parentNode.ChildNodes)
    {
      if (n.NodeValue.Trim() == parent.Trim())
      {
        returnValue = n;
      }

      getNodeByID(n, parent, ref returnValue);
    }

  }



#endregion Init



  protected void Page_Load(object sender, EventArgs e)
  {
    // Set on every request so that a finished drag posts back as a click of btnDragDrop.
    this.MainMenu.OnNodeDragAndDropCompletedScript = "__doPostBack('" + btnDragDrop.UniqueID + "', '');";

    if (IsPostBack)
      return;
 
    bindData();
  }

  protected void MainMenu_OnSelectedNodeChanged(Object src, ASTreeViewNodeSelectedEventArgs e)
  {
    DataTable pages = this.ViewState["pages"] as DataTable;

    // The form is cleared first, so a missing selection leaves it blank with the first template
    // and "Any Web User/Group" selected.
    this.tbLongTitle.Text = "";
    tboxText.Text = ""; tboxTitle.Text = ""; tboxURLName.Text = "";
    this.ddlTemplate.SelectedIndex = 0;
    this.ddlPermissions.SelectedIndex = 0;
    this.cbRedirect.Checked = false;
    this.tbRedirect.Text = "";

    if (null == this.MainMenu.GetSelectedNode())
      return;



    string nodeValue = this.MainMenu.GetSelectedNode().NodeValue.Trim();

    foreach (DataRow p in pages.Rows)
    {
      string page_id = p["page_id"].ToString().Trim();
      string title = p["title"].ToString().Trim();
      string text = p["text"].ToString().Trim();
      string longtitle = p["long_title"].ToString().Trim();
      bool EnableClick = ObjectMethods.NullToTrueValue(p["enable_click"]);
      string template = p["template"].ToString().Trim();
      string permissions = p["permission"].ToString().Trim();
      bool redirect = ObjectMethods.NullToFalseValue(p["enable_redirect"]);
      string redirect_url = p["redirect_url"].ToString().Trim();

      if (page_id == nodeValue)
      {
        tboxText.Text = text;
        tboxTitle.Text = title;
        tboxURLName.Text = page_id;
        this.tbLongTitle.Text = longtitle;
        this.cbEnableClick.Checked = EnableClick;
        this.cbRedirect.Checked = redirect;
        this.tbRedirect.Text = redirect_url;

        for (int i = 0; i < this.ddlTemplate.Items.Count; i++)
        {
          if (this.ddlTemplate.Items[i].Value.Trim() == template)
          {
            this.ddlTemplate.SelectedIndex = i;
            break;
          }
        }

        // An unknown permission id keeps the default first entry, set above, instead of leaving
        // nothing selected.
        if (this.ddlPermissions.Items.FindByValue(permissions) == null)
          break;

        this.ddlPermissions.SelectedIndex = -1;
        this.ddlPermissions.Items.FindByValue(permissions).Selected = true;


        break;
      }
    }


  }

  /// <summary>
  /// Persists the tree after a drag: every stored page is deleted, then the tree is walked top-down
  /// so each page is re-added before its children, with oindex set to its position among siblings,
  /// the parent taken from the tree, and "__root" stored as empty.
  /// </summary>
  protected void btnDragDrop_Click(Object sender, EventArgs e)
  {
    // save nodes positions
    Pages.DeleteAllPages();

    foreach (ASTreeViewNode n in MainMenu.RootNode.ChildNodes)
    {
      string page_id = n.NodeValue.Trim();
      DataRow p = GetPage(page_id);
      string title = p["title"].ToString().Trim();
      string text = p["text"].ToString().Trim();
      int oindex = this.MainMenu.RootNode.IndexOf(n);
      string template = p["template"].ToString().Trim();
      string long_title = p["long_title"].ToString().Trim();
      bool enable_click = ObjectMethods.NullToTrueValue(p["enable_click"]);
      string parent = n.ParentNode.NodeValue.Trim();
      int permission = ObjectMethods.NullToZero(p["permission"]);
      bool enable_redirect = ObjectMethods.NullToFalseValue(p["enable_redirect"]);
      string redirect_url = p["redirect_url"].ToString().Trim();

      if (parent == "__root")
        parent = "";

      Pages.AddPage(page_id, title, text, oindex, long_title, template, parent, enable_click, permission, enable_redirect, redirect_url);


      // if node has children - continue
      if (n.ChildNodes.Count > 0)
      {
        processChildNodes(n);
      }


    } // end foreach


  }

  /// <summary>
  /// Recursive pre-order step: each child is stored with its index under node and with node's value
  /// as parent, and then its own children follow.
  /// </summary>
  private void processChildNodes(ASTreeViewNode node)
  {
    foreach (ASTreeViewNode n in node.ChildNodes)
    {
      string page_id = n.NodeValue.Trim();
      DataRow p = GetPage(page_id);
      string title = p["title"].ToString().Trim();
      string text = p["text"].ToString().Trim();
      int oindex = node.IndexOf(n);
      string template = p["template"].ToString().Trim();
      string long_title = p["long_title"].ToString().Trim();
      bool enable_click = ObjectMethods.NullToTrueValue(p["enable_click"]);
      string parent = node.NodeValue.Trim();
      int permission = ObjectMethods.NullToZero(p["permission"]);
      bool enable_redirect = ObjectMethods.NullToFalseValue(p["enable_redirect"]);
      string redirect_url = p["redirect_url"].ToString().Trim();


      if (parent == "__root")
        parent = "";

      Pages.AddPage(page_id, title, text, oindex, long_title, template, parent, enable_click, permission, enable_redirect, redirect_url);

      if (n.ChildNodes.Count > 0)
      {
        processChildNodes(n);
      }

    }
  }

  /// <summary>
  /// Linear lookup in the ViewState rows by trimmed page id; it returns null when no row matches.
  /// </summary>
  private DataRow GetPage(string page_id)
  {
    DataTable pages = this.ViewState["pages"] as DataTable;

    foreach (DataRow p in pages.Rows)
    {
      if (p["page_id"].ToString().Trim() == page_id)
        return p;
    }

    return null;
  }

  protected void btnSave_Click(Object sender, EventArgs e)
  {
    if (null == MainMenu.GetSelectedNode())
    {
      JavaScript.Alert("Please select page you wish to change.", this.Page);
      return;
    }
     
    ASTreeViewNode n = MainMenu.GetSelectedNode();
    DataTable pages = this.ViewState["pages"] as DataTable;

    string page_id = n.NodeValue.Trim();
    string title = tboxTitle.Text.Trim();
    // The URL name is lowercased and becomes the new page id; a rename is checked against every
    // other id case-insensitively, while an unchanged id skips the check.
    string new_page_id = tboxURLName.Text.Trim().ToLower();
    string text = tboxText.Text.Trim();
    string long_title = this.tbLongTitle.Text.Trim();
    bool enable_click = this.cbEnableClick.Checked;
    string template = this.ddlTemplate.SelectedValue.Trim();
    int permission = this.ddlPermissions.SelectedValue.Trim().ToInt32();
    bool enable_redirect = this.cbRedirect.Checked;
    string redirect_url = this.tbRedirect.Text.Trim();


    if (new_page_id.Length == 0 || title.Length == 0)
    {
      JavaScript.Alert("Please enter Title, URL name and Page content.", this.Page);
      return;
    }

    if (new_page_id.Contains("/"))
    {
      JavaScript.Alert("Only one level of URL Alias is supported.", this.Page);
      return;
    }

    if (new_page_id.ToLower() != page_id.ToLower())
    {
      foreach (DataRow p in pages.Rows)
      {
        string np = p["page_id"].ToString().Trim();

        if (np.ToLower() == new_page_id.ToLower())
        {
          JavaScript.Alert("This URL name already exists!", this.Page);
          return;
        }
      } // end foreach
    } // end if


    // The parent comes from the node's current place in the tree, so saving does not move the
    // page.
    string parent = n.ParentNode.NodeValue.Trim();
    if (parent == "__root")
      parent = "";

    Pages.UpdatePage(page_id, new_page_id, title, text, long_title, template, parent, enable_click, permission, enable_redirect, redirect_url);

    bindData();
    // After rebinding, the node is reselected by its possibly new id and the form is refilled; the
    // two Application entries are then reset to null after the page change.
    MainMenu.SelectNode(new_page_id);
    MainMenu_OnSelectedNodeChanged(null, null);
    Application["alias_pages"] = null;
    Application["templates_pages"] = null;

    JavaScript.Alert("Existing Page has been saved!", this.Page);

  }

  protected void btnAdd_Click(Object sender, EventArgs e)
  {
    // A new page goes last among the selected node's children, or last at root level when nothing
    // is selected; for example, a selected node with 3 children gives oindex 3 and that node's id
    // as parent.
    int oindex = MainMenu.RootNode.ChildNodes.Count;

    ASTreeViewNode n = this.MainMenu.GetSelectedNode();
    if (null != n)
      oindex = n.ChildNodes.Count;


    string title = tboxTitle.Text.Trim();
    string page_id = tboxURLName.Text.Trim().ToLower();
    string text = tboxText.Text.Trim();
    string long_title = this.tbLongTitle.Text.Trim();
    bool enable_click = this.cbEnableClick.Checked;
    string template = this.ddlTemplate.SelectedValue.Trim();
    int permission = this.ddlPermissions.SelectedValue.Trim().ToInt32();
    bool enable_redirect = this.cbRedirect.Checked;
    string redirect_url = this.tbRedirect.Text.Trim();


    if (page_id.Length == 0 || title.Length == 0)
    {
      JavaScript.Alert("Please enter Title, URL name and Page content.", this.Page);
      return;
    }


    if (page_id.Contains("/"))
    {
      JavaScript.Alert("Only one level of URL Alias is supported.", this.Page);
      return;
    }

    DataTable pages = this.ViewState["pages"] as DataTable;

    // Every existing id is checked against the new one, case-insensitively.
    foreach (DataRow p in pages.Rows)
    {
      string np = p["page_id"].ToString().Trim();

      if (np.ToLower() == page_id.ToLower())
      {
        JavaScript.Alert("This URL name already exists!", this.Page);
        return;
      }

    } // endforeach


    string parent = "";
    if (null != n)
      parent = n.NodeValue.Trim();

    if (parent == "__root")
      parent = "";

    Pages.AddPage(page_id, title, text, oindex, long_title, template, parent, enable_click, permission, enable_redirect, redirect_url);

    bindData();
    MainMenu.SelectNode(page_id);
    MainMenu_OnSelectedNodeChanged(null, null);
    Application["alias_pages"] = null;
    Application["templates_pages"] = null;

    JavaScript.Alert("New Page has been added!", this.Page);

  }

  protected void btnDelete_Click(Object sender, EventArgs e)
  {
    if (null == MainMenu.GetSelectedNode())
    {
      JavaScript.Alert("Please select page you wish to delete.", this.Page);
      return;
    }

    ASTreeViewNode n = MainMenu.GetSelectedNode();

    string page_id = n.NodeValue.Trim();
    moveChildNodesToRoot(n);

    Pages.DeletePage(page_id);

    bindData();
    Application["alias_pages"] = null;
    Application["templates_pages"] = null;

    JavaScript.Alert("Page deleted!", this.Page);

  }

  /// <summary>
  /// The recursion clears the parent of every descendant, not only direct children, so the whole
  /// subtree becomes root-level pages: for A with child B and grandchild C, deleting A leaves B and
  /// C both at root.
  /// </summary>
  private void moveChildNodesToRoot(ASTreeViewNode node)
  {
    foreach (ASTreeViewNode n in node.ChildNodes)
    {
      string page_id = n.NodeValue.Trim();
      Pages.SetParentToEmpty(page_id);

      // if node has children - continue
      moveChildNodesToRoot(n);

    } // end foreach

  }

}

public partial class z_admin_modules_MultiLevelMenus {
    protected global::Geekees.Common.Controls.ASTreeView MainMenu;
    protected global::System.Web.UI.WebControls.Button btnDragDrop;
    protected global::System.Web.UI.WebControls.TextBox tboxTitle;
    protected global::System.Web.UI.WebControls.TextBox tbLongTitle;
    protected global::System.Web.UI.WebControls.TextBox tboxURLName;
    protected global::System.Web.UI.WebControls.DropDownList ddlTemplate;
    protected global::System.Web.UI.WebControls.DropDownList ddlPermissions;
    protected global::System.Web.UI.WebControls.CheckBox cbEnableClick;
    protected global::System.Web.UI.WebControls.CheckBox cbRedirect;
    protected global::System.Web.UI.WebControls.TextBox tbRedirect;
    protected global::z_admin_modules_RichTextBox tboxText;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnAdd;
    protected global::System.Web.UI.WebControls.Button btnDelete;
}

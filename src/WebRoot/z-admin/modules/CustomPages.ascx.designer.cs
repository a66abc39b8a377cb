public partial class z_admin_modules_CustomPages {
    protected global::System.Web.UI.WebControls.DropDownList ddlPages;
    protected global::System.Web.UI.WebControls.TextBox tboxTitle;
    protected global::System.Web.UI.WebControls.CheckBox cbShowTitle;
    protected global::System.Web.UI.WebControls.TextBox tboxURLName;
    protected global::System.Web.UI.WebControls.TextBox tbGroupName;
    protected global::System.Web.UI.WebControls.TextBox tbOrderID;
    protected global::System.Web.UI.WebControls.DropDownList ddlTemplate;
    protected global::System.Web.UI.WebControls.DropDownList ddlPermissions;
    protected global::z_admin_modules_RichTextBox tboxText;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnAdd;
    protected global::System.Web.UI.WebControls.Button btnDelete;
}

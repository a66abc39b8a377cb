public partial class z_admin_modules_CustomItems {
    protected global::System.Web.UI.WebControls.DropDownList ddlCustomItems;
    protected global::System.Web.UI.WebControls.TextBox tbName;
    protected global::System.Web.UI.WebControls.DropDownList ddlCache;
    protected global::System.Web.UI.WebControls.TextBox tbUsing;
    protected global::System.Web.UI.WebControls.TextBox tbCode;
    protected global::System.Web.UI.WebControls.TextBox tbHeader;
    protected global::System.Web.UI.WebControls.TextBox tbItem;
    protected global::System.Web.UI.WebControls.TextBox tbAltItem;
    protected global::System.Web.UI.WebControls.TextBox tbSeparator;
    protected global::System.Web.UI.WebControls.TextBox tbFooter;
    protected global::System.Web.UI.WebControls.Button btnAdd;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnDelete;
    protected global::System.Web.UI.WebControls.Button btnPreview;
}

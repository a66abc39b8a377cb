public partial class z_admin_modules_DynamicText {
    protected global::System.Web.UI.WebControls.DropDownList ddlText;
    protected global::System.Web.UI.WebControls.TextBox tbName;
    protected global::System.Web.UI.WebControls.DropDownList ddlCache;
    protected global::System.Web.UI.WebControls.TextBox tbCode;
    protected global::System.Web.UI.WebControls.Button btnAdd;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnDelete;
    protected global::System.Web.UI.WebControls.Button btnPreview;
}

public partial class z_admin_modules_UserCSS {
    protected global::System.Web.UI.WebControls.TextBox tbCSS;
    protected global::System.Web.UI.WebControls.Button btnSave;
}

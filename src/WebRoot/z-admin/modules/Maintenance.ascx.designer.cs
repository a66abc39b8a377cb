public partial class z_admin_modules_Maintenance {
    protected global::System.Web.UI.WebControls.CheckBox cbEnable;
    protected global::z_admin_modules_RichTextBox tbContent;
    protected global::System.Web.UI.WebControls.TextBox tbCss;
    protected global::System.Web.UI.WebControls.Button btnSave;
}

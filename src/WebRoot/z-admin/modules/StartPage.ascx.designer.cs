public partial class z_admin_modules_StartPage {
    protected global::System.Web.UI.WebControls.TextBox tboxTitle;
    protected global::System.Web.UI.WebControls.CheckBox cbShowTitle;
    protected global::z_admin_modules_RichTextBox tboxText;
    protected global::System.Web.UI.WebControls.Button btnSave;
}

public partial class z_admin_modules_RichTextBox {
    protected global::System.Web.UI.WebControls.TextBox tbText;
}

public partial class z_admin_modules_News {
    protected global::System.Web.UI.WebControls.DropDownList ddlNews;
    protected global::System.Web.UI.WebControls.TextBox tboxTitle;
    protected global::System.Web.UI.WebControls.TextBox tboxDate;
    protected global::z_admin_modules_RichTextBox tboxText;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnAdd;
    protected global::System.Web.UI.WebControls.Button btnDelete;
}

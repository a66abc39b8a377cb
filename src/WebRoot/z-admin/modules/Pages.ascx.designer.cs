public partial class z_admin_modules_Pages {
    protected global::System.Web.UI.WebControls.DropDownList ddlPages;
    protected global::System.Web.UI.WebControls.ImageButton btnUp;
    protected global::System.Web.UI.WebControls.ImageButton btnDown;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl status_message;
    protected global::System.Web.UI.WebControls.TextBox tboxTitle;
    protected global::System.Web.UI.WebControls.TextBox tbLongTitle;
    protected global::System.Web.UI.WebControls.TextBox tboxURLName;
    protected global::System.Web.UI.WebControls.DropDownList ddlTemplate;
    protected global::z_admin_modules_RichTextBox tboxText;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnAdd;
    protected global::System.Web.UI.WebControls.Button btnDelete;
}

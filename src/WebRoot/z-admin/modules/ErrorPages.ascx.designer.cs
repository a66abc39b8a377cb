public partial class z_admin_modules_ErrorPages {
    protected global::System.Web.UI.WebControls.CheckBox cbEnable;
    protected global::System.Web.UI.WebControls.DropDownList ddlCode;
    protected global::System.Web.UI.WebControls.Literal litDescription;
    protected global::z_admin_modules_RichTextBox tbContent;
    protected global::System.Web.UI.WebControls.Button btnSave;
}

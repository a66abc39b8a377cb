public partial class z_admin_modules_PageLayout {
    protected global::System.Web.UI.WebControls.Literal litThemeName;
    protected global::System.Web.UI.WebControls.DropDownList ddlTemplate;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton btnCopySettings;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fsTemplate;
    protected global::System.Web.UI.WebControls.PlaceHolder phParts;
    protected global::System.Web.UI.WebControls.Button btnSave;
}

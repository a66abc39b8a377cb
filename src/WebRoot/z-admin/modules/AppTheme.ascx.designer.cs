public partial class z_admin_modules_AppTheme {
    protected global::System.Web.UI.WebControls.DropDownList ddlThemes;
    protected global::System.Web.UI.WebControls.ImageButton btnRemove;
    protected global::System.Web.UI.WebControls.Button btnBindThemes;
    protected global::System.Web.UI.WebControls.DropDownList ddlTemplate;
    protected global::System.Web.UI.WebControls.Button btnSetTheme;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fsPages;
    protected global::System.Web.UI.WebControls.DropDownList ddlStartPage;
    protected global::System.Web.UI.WebControls.DropDownList ddlPages;
    protected global::System.Web.UI.WebControls.DropDownList ddlCustomPage;
    protected global::System.Web.UI.WebControls.DropDownList ddlColumns;
    protected global::System.Web.UI.WebControls.DropDownList ddlDetail;
    protected global::System.Web.UI.WebControls.DropDownList ddlNews;
    protected global::System.Web.UI.WebControls.DropDownList ddlSearch;
    protected global::System.Web.UI.WebControls.DropDownList ddlErrorPage;
    protected global::System.Web.UI.WebControls.TextBox tbCSS;
    protected global::System.Web.UI.WebControls.Button btnReset;
    protected global::System.Web.UI.WebControls.Button btnSave;
}

public partial class z_admin_modules_Settings {
    protected global::System.Web.UI.WebControls.TextBox tbTitle;
    protected global::System.Web.UI.WebControls.TextBox tbAuthor;
    protected global::System.Web.UI.WebControls.TextBox tbKeywords;
    protected global::System.Web.UI.WebControls.TextBox tbDescription;
    protected global::System.Web.UI.WebControls.DropDownList ddlRefresh;
    protected global::System.Web.UI.WebControls.ListBox lbScripts;
    protected global::System.Web.UI.WebControls.HiddenField hfScripts;
    protected global::System.Web.UI.WebControls.CheckBox cbDisableScriptCaching;
    protected global::System.Web.UI.WebControls.ListBox lbStyles;
    protected global::System.Web.UI.WebControls.HiddenField hfStyles;
    protected global::System.Web.UI.WebControls.CheckBox cbDisableStyleCaching;
    protected global::System.Web.UI.WebControls.CheckBox cbMinimizeViewState;
    protected global::System.Web.UI.WebControls.CheckBox cbFriendlyUrl;
    protected global::System.Web.UI.WebControls.TextBox tbEmbededScripts;
    protected global::System.Web.UI.WebControls.Button btnSave;
}

public partial class z_admin_modules_AppLayoutModuleManager {
    protected global::System.Web.UI.WebControls.ListBox lbModules;
    protected global::System.Web.UI.WebControls.Button btnRemove;
    protected global::System.Web.UI.WebControls.Button btnUp;
    protected global::System.Web.UI.WebControls.Button btnDown;
    protected global::System.Web.UI.WebControls.Button btnAdded;
}
